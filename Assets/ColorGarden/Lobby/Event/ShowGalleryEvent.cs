/*
 * Event carrying a Visible flag that is set once in the constructor.
 */
namespace ColorGarden.Lobby.Event
{
    public class ShowGalleryEvent
    {
        public bool Visible { get; private set; }

        public ShowGalleryEvent(bool value)
        {
            Visible = value;
        }
    }
}
