/*
 * Body part that carries the joints other parts attach to. It ray-tests its breast and body
 * colliders, sets a breast blend shape, and scales the body while keeping the head at its original
 * size.
 */
using UnityEngine;

namespace PartsControl
{
    /// <summary>
    /// 身体パーツ
    /// </summary>
    public class CharacterBody : CharacterPartsBase
    {
        public Transform _head_joint;
        public Transform _back_joint;
        public Transform _skirt_joint;
        public Transform _body_scale_bone;
        public Collider _breast_collider;
        public Collider _body_collider;

        private Vector3 _head_joint_original_scale;

        public CharacterBody()
        {
        }

        private void Awake()
        {
            init();
            // Captured once in Awake, before any SetScale call, as the reference that SetScale
            // divides.
            _head_joint_original_scale = _head_joint.localScale;
        }

        /// <summary>
        /// 胸のブレンドシェイプのウェイトを設定する
        /// </summary>
        public void setBreastWeight(float weight)
        {
            if (_mesh_renderer == null || _mesh_renderer.sharedMesh == null)
            {
                return;
            }
            // The weight is applied unscaled, unlike CharacterFace, which multiplies by 100. A
            // mesh without the shape is left untouched.
            int blend_shape_index = _mesh_renderer.sharedMesh.GetBlendShapeIndex("mune");
            if (blend_shape_index >= 0)
            {
                _mesh_renderer.SetBlendShapeWeight(blend_shape_index, weight);
            }
        }

        public bool BreastRayCast(Ray ray)
        {
            if (_breast_collider == null)
            {
                return false;
            }
            RaycastHit hit;
            // Tests this collider alone, up to 100 units along the ray, so other colliders in the
            // way do not block it.
            return _breast_collider.Raycast(ray, out hit, 100.0f);
        }

        public bool BodyRayCast(Ray ray)
        {
            if (_body_collider == null)
            {
                return false;
            }
            RaycastHit hit;
            return _body_collider.Raycast(ray, out hit, 100.0f);
        }

        /// <summary>
        /// 身体のスケールを設定し、頭のスケールは元の大きさを保つ
        /// </summary>
        public override void SetScale(Vector3 scale)
        {
            _body_scale_bone.localScale = scale;
            // Dividing by the body scale cancels it for the head when the head joint sits under
            // _body_scale_bone. For example, a scale of 1.25 with an original head scale of 1
            // gives 0.8, and 1.25 × 0.8 = 1. Each component must be non-zero.
            _head_joint.localScale = new Vector3(_head_joint_original_scale.x * (1.0f / scale.x),
                                                 _head_joint_original_scale.y * (1.0f / scale.y),
                                                 _head_joint_original_scale.z * (1.0f / scale.z));
        }
    }
}
