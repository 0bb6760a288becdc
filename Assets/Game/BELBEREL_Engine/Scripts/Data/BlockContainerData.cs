using System.Collections.Generic;

namespace Game.BELBEREL_Engine.Scripts.Data
{
   //maps block IDs to their data.
    [System.Serializable]
    public class BlockContainerData
    {
        /// <summary>
        /// Unity's built-in serializer skips Dictionary fields even on a [Serializable] class.
        /// </summary>
        public Dictionary<int, BlockData> _blocks;
    }
}
