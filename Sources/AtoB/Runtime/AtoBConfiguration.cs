/*
 * ScriptableObject asset that bundles the A-to-B settings, a motion preset and the moving-object
 * prefabs, all exposed read-only.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Infra.AtoB
{
    [CreateAssetMenu(fileName = "AtoBConfiguration", menuName = "Configurations/A to B Configuration")]
    public class AtoBConfiguration : ScriptableObject
    {
        [SerializeField, Header("Settings:")]
        private AtoBSettings _settings;

        [Header("Moutions presets:"), SerializeField]
        private MotionPresetScriptable _motionPreset;

        [Header("Prefabs:"), SerializeField]
        private AtoBPrefabs _prefabs;

        /// <summary>
        /// AtoBController reads Settings.MovingObjectContainer as the prefab for every item it
        /// creates.
        /// </summary>
        public AtoBSettings Settings => _settings;
        public MotionPresetScriptable MotionPreset => _motionPreset;
        public AtoBPrefabs Prefabs => _prefabs;
    }
}
