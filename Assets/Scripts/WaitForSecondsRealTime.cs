using UnityEngine;

namespace Assets.Scripts
{
    public class WaitForSecondsRealTime : WaitForSecondsRealtime
    {
        public WaitForSecondsRealTime(float time) : base(time)
        {
        }
    }
}
