/*
 * Immutable event carrying a gallery flag and a navigation direction, both fixed at construction.
 */
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden.Lobby.Event
{
    public class SelectMapEvent
    {
        public bool IsGallery { get; }
        
        public NavigationButtonSign Direction { get; }

        public SelectMapEvent(bool isGallery, NavigationButtonSign direction)
        {
            IsGallery = isGallery;
            Direction = direction;
        }
    }
}
