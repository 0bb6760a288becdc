using System;
using System.Collections.Generic;

namespace Game.BELBEREL_Engine.Scripts.Data
{
    public class GameData
    {
        /// <summary>
        /// The list is null until assigned, since nothing here creates it.
        /// </summary>
        public List<MapDescription> maps; // All map descriptions
    }

    [Serializable]
    public class MapDescription
    {
        public string id; // Map id
        public string name; // Map name used for file addressing AND Map UI name
    }
}
