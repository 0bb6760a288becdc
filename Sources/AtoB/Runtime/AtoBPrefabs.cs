/*
 * ScriptableObject asset that holds three moving-object prefabs (star, coin, pack), exposed
 * read-only and referenced from AtoBConfiguration.Prefabs.
 */
using UnityEngine;

namespace Infra.AtoB
{
    [CreateAssetMenu(fileName = "AtoBPrefabs", menuName = "A to B/Create Prefabs", order = 2)]
    public class AtoBPrefabs : ScriptableObject
    {
        /// <summary>
        /// Each field is assigned in the inspector; an unassigned one reads as null through its
        /// property.
        /// </summary>
        [SerializeField, Header("Moving objects:")]
        private GameObject _starMovingObject;
        [SerializeField]
        private GameObject _coinMovingObject;
        [SerializeField]
        private GameObject _packMovingObject;

        public GameObject StarMovingObject => _starMovingObject;
        public GameObject CoinMovingObject => _coinMovingObject;
        public GameObject PackMovingObject => _packMovingObject;
    }
}
