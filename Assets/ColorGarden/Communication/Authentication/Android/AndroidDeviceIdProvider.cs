/*
 * Supplies the Android id by returning Unity's unique identifier for the running device.
 */
using UnityEngine;

namespace ColorGarden.Communication.Authentication.Android
{
    public class AndroidDeviceIdProvider : IAndroidDeviceIdProvider
    {
        public string GetAndroidId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }
}
