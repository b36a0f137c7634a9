/*
 * Stores a sphere radius for a sway collider and draws it green when selected.
 */
using UnityEngine;

// 揺れ物コライダー
public class PhysicsBoneCollider : MonoBehaviour {

    public float radius = 0.5f;

    // Gizmo表示
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, radius);
    }

}
