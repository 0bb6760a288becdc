/*
 * Serializable settings that hold a single base URL string.
 */
using System;

namespace ColorGarden.Communication
{
    [Serializable]
    public class CommunicationSettings
    {
        public string BaseUrl;
    }
}
