/*
 * Event with no data; its type alone is the message.
 */
using UnityEngine;

namespace ColorGarden.Lobby.Event
{
    public class CollectHarvestEvent
    {
        public CollectHarvestEvent() { }
    }
}
