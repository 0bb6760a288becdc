// Stand-in for UnityEngine.MonoBehaviour: messages (Awake, Start, Update...) are found by reflection, not declared here.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
        public void StopAllCoroutines() => Coroutine.StopAll(this);
    }
}
