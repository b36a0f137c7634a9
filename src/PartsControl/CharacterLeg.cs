/*
 * Leg part whose only behaviour is running the base init() in Awake.
 */
namespace PartsControl
{
    /// <summary>
    /// 脚パーツ
    /// </summary>
    public class CharacterLeg : CharacterPartsBase
    {
        public CharacterLeg()
        {
        }

        private void Awake()
        {
            init();
        }
    }
}
