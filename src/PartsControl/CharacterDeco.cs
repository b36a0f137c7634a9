/*
 * Decoration part that runs init() in Awake and scales by setting its own local scale directly.
 */
using UnityEngine;

namespace PartsControl
{
    /// <summary>
    /// デコレーションパーツ
    /// </summary>
    public class CharacterDeco : CharacterPartsBase
    {
        public CharacterDeco()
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
