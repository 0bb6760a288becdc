/*
 * Event with no data; only its type carries meaning.
 */
namespace ColorGarden.Lobby.Event
{
    public class ShowPaymentPageEvent
    {
        public ShowPaymentPageEvent() { }
    }
}
