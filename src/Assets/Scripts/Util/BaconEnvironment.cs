/*
 * Answers platform questions through Unity's Application class and opens URLs with it, while the
 * environment type is fixed at Production.
 */
using UnityEngine;

namespace Alsanor.RoadToGlory.Util
{
    public class BaconEnvironment : IBaconEnvironment
    {
        /// <summary>
        /// Static and constant; the instance method GetEnvironmentType simply forwards to it.
        /// </summary>
        public static EnvironmentType EnvironmentType
        {
            get
            {
                return EnvironmentType.Production;
            }
        }

        public bool IsOnNativePlatform()
        {
            // Native here means an Android or iPhone player build, so the Unity editor counts as
            // neither.
            return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        }

        public void OpenURL(string url)
        {
            Application.OpenURL(url);
        }

        public EnvironmentType GetEnvironmentType()
        {
            return EnvironmentType;
        }

        public bool IsAndroid()
        {
            return Application.platform == RuntimePlatform.Android;
        }

        public bool IsEditor()
        {
            return Application.isEditor;
        }

        public bool IsIOS()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }
}
