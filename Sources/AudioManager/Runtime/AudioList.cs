/*
 * An asset listing the sound names that AudioManager accepts; the initializer gives defaults,
 * which a saved asset's serialized list replaces when loaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Infra.AudioManager
{
    public class AudioList : ScriptableObject
    {
        /// <summary>
        /// Lookups use exact, case-sensitive matching, so a requested name must equal an entry
        /// character for character.
        /// </summary>
        public List<string> Sounds = new List<string>
        {
            "ButtonClicked", "PopupOpen", "PopupClose", "Background", "TileCompleted", "FlyingStar",
            "Coloring_0", "Coloring_1", "Coloring_2", "Coloring_3", "Coloring_4",
            "Coloring_5", "Coloring_6", "Coloring_7", "Coloring_8",
            "NewTileSelectPopup_0", "NewTileSelectPopup_1", "NewBoardUnlock_0"
        };
    }
}
