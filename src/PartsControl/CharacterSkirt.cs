/*
 * Skirt part whose only behaviour is running the base init() in Awake.
 */
namespace PartsControl
{
    /// <summary>
    /// スカートパーツ
    /// </summary>
    public class CharacterSkirt : CharacterPartsBase
    {
        public CharacterSkirt()
        {
        }

        private void Awake()
        {
            init();
        }
    }
}
