/*
 * Head part that runs init() in Awake and scales by setting its own local scale directly.
 */
using UnityEngine;

namespace PartsControl
{
    /// <summary>
    /// 頭パーツ
    /// </summary>
    public class CharacterHead : CharacterPartsBase
    {
        public CharacterHead()
        {
        }

        private void Awake()
        {
            init();
        }

        public override void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }
    }
}
