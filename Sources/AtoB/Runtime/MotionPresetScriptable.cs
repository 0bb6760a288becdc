/*
 * ScriptableObject asset that wraps one MotionData so motion settings can be shared as a preset.
 */
using UnityEngine; 

namespace Infra.AtoB
{
    [CreateAssetMenu(fileName = "MotionPreset", menuName = "A to B/Create Motion Preset", order = 1)]
    public class MotionPresetScriptable : ScriptableObject
    {
        public MotionData Data;
    }
}
