/*
 * Moving item whose RotationOffset and BodyHolder transforms AnimationProcess animates separately;
 * BodyHolder holds the visual body.
 */
using UnityEngine;

namespace Infra.AtoB
{
    public class AtoBItem : MonoBehaviour
    {
        public Transform RotationOffset;
        public Transform BodyHolder;

        /// <summary>
        /// Destroys any existing BodyHolder children, then adds one active copy of the given
        /// prefab.
        /// </summary>
        public void InitBody(GameObject prefab)
        {
            ClearHolder();
            Instantiate(prefab, BodyHolder.position, BodyHolder.rotation, BodyHolder).SetActive(true);
        }

        void ClearHolder()
        {
            for (int i = BodyHolder.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(BodyHolder.GetChild(i).gameObject);
            }
        }
    }
}
