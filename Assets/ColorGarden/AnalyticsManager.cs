/*
 * Formats store and tile events as an event name plus a JSON body and writes them to the Unity
 * log. Each public method passes a fixed event name and its payload to one private sender. The
 * store popup event also includes the current price map, which is serialized as null when nothing
 * has set it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace ColorGarden
{
    public static class AnalyticsManager
    {
        /// <summary>
        /// This class never assigns it. The popup event reads it at send time, so any later change
        /// appears in later events.
        /// </summary>
        public static Dictionary<string, string> CurrentProductPrices { get; set; }

        public static void SendPurchaseStorePopupEvent(AnalyticsPurchaseStorePopupAction action, PurchaseStoreType storeType, string triggeredBy)
        {
            Send("purchase_store_popup", new { action, storeType, triggeredBy, prices = CurrentProductPrices });
        }

        public static void SendTileStartedEvent(TileStartedEventData data)
        {
            Send("tile_started", data);
        }

        public static void SendTilePlayedEvent(TilePlayedAnalytics data)
        {
            Send("tile_played", data);
        }

        private static void Send(string eventName, object data)
        {
            Debug.Log($"[Analytics] {eventName} {JsonConvert.SerializeObject(data)}");
        }
    }
}
