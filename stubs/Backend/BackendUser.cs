// Part of the stand-in for the game's backend server: one registered player.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public class BackendUser
    {
        public string Id;
        public string DeviceId;
        public string LoginToken;
        public string RefreshToken;
        public JToken UserData;
    }
}
