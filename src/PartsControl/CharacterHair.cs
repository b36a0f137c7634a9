/*
 * Hair part holding a normal mesh and a front mesh, with one enabled at a time; Awake selects the
 * normal one.
 */
using UnityEngine;

namespace PartsControl
{
    /// <summary>
    /// 髪パーツ
    /// </summary>
    public class CharacterHair : CharacterPartsBase
    {
        public const int HAIR_TYPE_NORMAL = 0;
        public const int HAIR_TYPE_FRONT = 1;

        public SkinnedMeshRenderer _normal_hair_renderer;
        public SkinnedMeshRenderer _front_hair_renderer;

        public CharacterHair()
        {
        }

        private void Awake()
        {
            ChangeHairType(HAIR_TYPE_NORMAL);
        }

        /// <summary>
        /// 表示する髪のメッシュを切り替える
        /// </summary>
        public void ChangeHairType(int hair_type)
        {
            // Any value other than HAIR_TYPE_NORMAL selects the front mesh. _mesh_renderer is
            // assigned before init(), so the base initialisation runs against the chosen renderer.
            if (hair_type == HAIR_TYPE_NORMAL)
            {
                _mesh_renderer = _normal_hair_renderer;
                _normal_hair_renderer.enabled = true;
                _front_hair_renderer.enabled = false;
                init();
            }
            else
            {
                _mesh_renderer = _front_hair_renderer;
                _normal_hair_renderer.enabled = false;
                _front_hair_renderer.enabled = true;
                init();
            }
        }

        public override void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }
    }
}
