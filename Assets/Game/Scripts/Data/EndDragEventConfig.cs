/*
 * Inspector-editable asset holding a duration, an offset multiplier and a speed value.
 */
using UnityEngine;

namespace Game.Scripts.Data
{
    [CreateAssetMenu(fileName = "End Drag Event Config")]
    public class EndDragEventConfig : ScriptableObject
    {
        public float Duration = 2f;

        public int OffsetMultiplier = 20;

        public int Speed = 5;
    }
}
