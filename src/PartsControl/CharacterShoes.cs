/*
 * Shoes part whose only behaviour is running the base init() in Awake.
 */
namespace PartsControl
{
    /// <summary>
    /// 靴パーツ
    /// </summary>
    public class CharacterShoes : CharacterPartsBase
    {
        public CharacterShoes()
        {
        }

        private void Awake()
        {
            init();
        }
    }
}
