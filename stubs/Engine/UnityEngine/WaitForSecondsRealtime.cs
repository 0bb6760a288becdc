// Stand-in for UnityEngine.WaitForSecondsRealtime (unscaled time).
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float _waitUntil;

        public WaitForSecondsRealtime(float time)
        {
            // The wait counts from construction here; Unity counts from the first keepWaiting
            // check.
            _waitUntil = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting => Time.realtimeSinceStartup < _waitUntil;
    }
}
