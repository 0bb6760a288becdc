/*
 * Spaces request starts at least a minimum interval apart by reserving the next free slot on each
 * call.
 */
using System;
using System.Threading.Tasks;

namespace ApiCommunication.Http
{
    public class HttpThrottler
    {
        public static readonly HttpThrottler NullThrottler = new HttpThrottler(TimeSpan.Zero);

        private readonly TimeSpan _minInterval;
        private DateTime _nextRequestTime = DateTime.MinValue;

        public HttpThrottler(TimeSpan minInterval)
        {
            _minInterval = minInterval;
        }

        /// <summary>
        /// With a 1 s interval, a call at 0 s starts immediately, a call at 0.2 s waits 0.8 s, and
        /// a call at 0.3 s waits 1.7 s; a zero interval, as in NullThrottler, never delays.
        /// </summary>
        public Task WaitTurn()
        {
            var now = DateTime.UtcNow;
            var start = _nextRequestTime > now ? _nextRequestTime : now;
            _nextRequestTime = start + _minInterval;
            return start > now ? Task.Delay(start - now) : Task.CompletedTask;
        }
    }
}
