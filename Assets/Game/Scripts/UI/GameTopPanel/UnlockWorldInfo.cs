/*
 * Plain holder of a map id and its display name, as returned by TopPanelView.NextUnlockWorld.
 */
namespace Game.Scripts.UI.GameTopPanel
{
    public class UnlockWorldInfo
    {
        public string MapId;

        public string MapName;
    }
}
