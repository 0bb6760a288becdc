/*
 * Byte-backed block footprint: one by one or two by two.
 */
namespace Game.BELBEREL_Engine.Scripts.Data.Types
{
    public enum BlockSizeType : byte
    {
        OneByOne = 0,
        TwoByTwo = 1
    }
}
