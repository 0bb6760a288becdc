/*
 * Wraps Unity's callback-based advertising id request in a task. The task completes with the id
 * from the callback, or with null when Unity returns false because the request cannot be made.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace ColorGarden.Communication.Authentication.Standalone
{
    public class AdvertisingIdProvider : IAdvertisingIdProvider
    {
        public Task<string> GetAdvertisingId()
        {
            var completion = new TaskCompletionSource<string>();

            if (!Application.RequestAdvertisingIdentifierAsync(
                    (advertisingId, trackingEnabled, error) => completion.TrySetResult(advertisingId)))
            {
                completion.TrySetResult(null);
            }

            return completion.Task;
        }
    }
}
