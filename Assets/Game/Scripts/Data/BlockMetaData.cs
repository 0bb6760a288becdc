/*
 * Metadata record for one block type, serialized opt-in so only members marked JsonProperty are
 * written. Empty is a single shared instance with id 0.
 */
using System.Collections.Generic;
using Assets.Game.BELBEREL_Engine.LevelEditor2.Scripts.Types;
using Newtonsoft.Json;

namespace Assets.Game.Scripts.Data
{
    /// <summary>
    /// Block
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class BlockMetaData
    {
        [JsonProperty]
        public int Id { get; }

        [JsonProperty]
        public string Name;

        [JsonProperty]
        public BlockCategoryType Category;

        [JsonProperty]
        public BlockSizeType Size;

        [JsonProperty]
        public List<string> ImageFileNames { get; }

        [JsonProperty]
        public bool IsVIP;

        /// <summary>
        /// Id and ImageFileNames are get-only, so Id is set only here, and the list always starts
        /// empty rather than null.
        /// </summary>
        public BlockMetaData(int id)
        {
            ImageFileNames = new List<string>();
            Id = id;
        }

        public static readonly BlockMetaData Empty = new BlockMetaData(0);
    }
}
