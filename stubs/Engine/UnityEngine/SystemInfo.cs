// Stand-in for UnityEngine.SystemInfo: a device id derived from the machine and user.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static readonly byte[] _hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));

        public static string deviceUniqueIdentifier => Convert.ToHexString(_hash).ToLowerInvariant();

        internal static string DeviceGuid => new Guid(_hash.AsSpan(0, 16)).ToString();
    }
}
