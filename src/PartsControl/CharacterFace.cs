/*
 * Face part that resets and sets facial blend shapes, taking weights from 0 to 1 and applying them
 * on the mesh's 0 to 100 range, and ray-tests its head collider.
 */
using UnityEngine;

namespace PartsControl
{
    /// <summary>
    /// 顔パーツ
    /// </summary>
    public class CharacterFace : CharacterPartsBase
    {
        public Collider _head_collider;

        // 口の形のブレンドシェイプ名
        private readonly string[] MOUTH_SHAPE_NAME = new string[] {
            "Morph.A_01", "Morph.A_02", "Morph.I_01", "Morph.I_02", "Morph.U_01", "Morph.E_01", "Morph.O_01",
            "Morph.Niya", "Morph.Shout", "Morph.Lambda", "Morph.Hawa", "Morph.Mugu", "Morph.Angry"
        };

        public CharacterFace()
        {
        }

        private void Awake()
        {
            init();
        }

        /// <summary>
        /// Returns -1 when the mesh has no shape of that name.
        /// </summary>
        public int getBlendShapeIndex(string blendshape_name)
        {
            return _mesh_renderer.sharedMesh.GetBlendShapeIndex(blendshape_name);
        }

        /// <summary>
        /// 口の形をすべてリセットする
        /// </summary>
        public void InitFaceAnimation()
        {
            // Zeroes only the listed mouth shapes, without weakening any others; names the mesh
            // lacks are skipped.
            for (int shape_num = 0; shape_num < MOUTH_SHAPE_NAME.Length; shape_num++)
            {
                setFaceAnimation(MOUTH_SHAPE_NAME[shape_num], 0.0f, false);
            }
        }

        /// <summary>
        /// 表情のブレンドシェイプを設定する
        /// </summary>
        /// <param name="blend_shape_name">ブレンドシェイプ名</param>
        /// <param name="weight">ウェイト(0～1)</param>
        /// <param name="comp_flag">他のブレンドシェイプをウェイトに合わせて弱めるか</param>
        public void setFaceAnimation(string blend_shape_name, float weight, bool comp_flag)
        {
            SkinnedMeshRenderer mesh_renderer = _mesh_renderer;
            // With comp_flag, every shape, the target included, is first scaled by 1 − weight. For
            // example, with weight 0.25, a shape at 80 drops to 60, and then the target is set to
            // 25.
            if (comp_flag)
            {
                for (int shape_num = 0; shape_num < mesh_renderer.sharedMesh.blendShapeCount; shape_num++)
                {
                    mesh_renderer.SetBlendShapeWeight(shape_num, mesh_renderer.GetBlendShapeWeight(shape_num) * (1.0f - weight));
                }
            }
            int blend_shape_index = mesh_renderer.sharedMesh.GetBlendShapeIndex(blend_shape_name);
            if (blend_shape_index >= 0)
            {
                mesh_renderer.SetBlendShapeWeight(blend_shape_index, 100.0f * weight);
            }
        }

        public bool HeadRayCast(Ray ray)
        {
            if (_head_collider == null)
            {
                return false;
            }
            RaycastHit hit;
            return _head_collider.Raycast(ray, out hit, 100.0f);
        }

        /// <summary>
        /// すべてのブレンドシェイプのウェイトを0にする
        /// </summary>
        public void InitBlendShape()
        {
            SkinnedMeshRenderer mesh_renderer = _mesh_renderer;
            // Zeroes every shape on the mesh, not just the mouth shapes that InitFaceAnimation
            // covers.
            for (int shape_num = 0; shape_num < mesh_renderer.sharedMesh.blendShapeCount; shape_num++)
            {
                mesh_renderer.SetBlendShapeWeight(shape_num, 0.0f);
            }
        }

        public override void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }
    }
}
