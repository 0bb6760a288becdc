/*
 * Carries two map navigation flags, reload world and check new world, both set by the constructor.
 */
namespace ColorGarden.Lobby
{   
    public class MapNavigatorData
    {
        public bool ReloadWorld { get; set; }
        public bool CheckNewWorld { get; set; }

        public MapNavigatorData(bool reloadWorld, bool checkNewWorld)
		{
			ReloadWorld = reloadWorld;
			CheckNewWorld = checkNewWorld;
		}
    }
}
