/*
 * Byte-backed block footprint: one by one or two by two.
 */
namespace Assets.Game.BELBEREL_Engine.LevelEditor2.Scripts.Types
{
    public enum BlockSizeType : byte
    {
        OneByOne = 0,
        TwoByTwo = 1
    }
}
