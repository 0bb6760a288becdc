/*
 * Three energy kinds: normal, free and paid.
 */
namespace Assets.Core.HyperEngine.Scripts.Meta
{
    public enum BlockEnergyType
    {
        Normal,
        Free,
        Paid
    }
}
