// Stand-in for UnityEngine.Animator: records the triggers set; the harness fires animation events itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public List<string> Triggers { get; } = new List<string>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }
    }
}
