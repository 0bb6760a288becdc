// Stand-in for UnityEngine.WaitForSecondsRealtime (unscaled time).
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float _waitUntil = -1;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (_waitUntil < 0)
                {
                    _waitUntil = Time.realtimeSinceStartup + waitTime;
                }
                if (Time.realtimeSinceStartup < _waitUntil)
                {
                    return true;
                }
                _waitUntil = -1;
                return false;
            }
        }
    }
}
