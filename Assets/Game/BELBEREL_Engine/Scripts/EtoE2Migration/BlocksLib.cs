/*
 * Editor asset holding a list of block data. Its Deserialize context-menu command replaces
 * BlockList with the values read from the FromJson text asset.
 */
using System.Collections.Generic;
using Game.BELBEREL_Engine.Scripts.Common;
using JellyTools.Utils;
using UnityEngine;

namespace Game.BELBEREL_Engine.Scripts.EtoE2Migration
{
    [CreateAssetMenu]
    public class BlocksLib : ScriptableObject
    {
        [SerializeField] public List<BlockData> BlockList;
        public TextAsset FromJson;

        [ContextMenu("Deserialize")]
        public void DeserializeFromJson()
        {
            BlockList = new List<BlockData>();
            var wrapper = JsonUtil.Deserialize<FromJsonTransition>(FromJson.text);
            // The JSON keys are string ids and are discarded. Only the BlockData values are kept,
            // in the dictionary's enumeration order.
            foreach (var item in wrapper._blocks)
            {
                BlockList.Add(item.Value);
            }
        }

        public class FromJsonTransition
        {
            public Dictionary<string, BlockData> _blocks;
        }
    }
}
