// Stand-in for Unity's SystemInfo (UnityEngine): the device id, a stable hash of this machine.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static partial class SystemInfo
    {
        static string deviceId;

        // A hash of /etc/machine-id, or of the machine name and user where that file is absent: the same each run
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName + "/" + Environment.UserName;
                    deviceId = Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(seed)));
                }
                return deviceId;
            }
        }
    }
}
