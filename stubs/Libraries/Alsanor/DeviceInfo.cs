// Stand-in for the maker's Alsanor.DeviceInfo plug-in: the installation's device id and the app bundle's version.
using System;
using UnityEngine;

namespace Alsanor.DeviceInfo
{
    public static class DeviceId
    {
        const string Key = "ALSANOR_DEVICE_ID";

        public static string uniqueIdentifier
        {
            get
            {
                if (!PlayerPrefs.HasKey(Key))
                {
                    PlayerPrefs.SetString(Key, Guid.NewGuid().ToString("N"));
                    PlayerPrefs.Save();
                }
                return PlayerPrefs.GetString(Key);
            }
        }
    }

    public static class Bundle
    {
        public static string version = "1.0.0";
        public static string build = "1";
    }
}
