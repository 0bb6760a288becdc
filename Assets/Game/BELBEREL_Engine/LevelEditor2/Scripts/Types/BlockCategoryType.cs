/*
 * Block categories used by the level editor: base or decoration.
 */
namespace Assets.Game.BELBEREL_Engine.LevelEditor2.Scripts.Types
{
    public enum BlockCategoryType
    {
        Base,
        Decoration
    }
}
