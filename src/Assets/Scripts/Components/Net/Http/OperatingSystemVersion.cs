/*
 * Finds a numeric version inside Unity's operating-system description, keeping the full
 * description when no word looks like a version.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using Alsanor.Lambda.Control.Concurrent;
using Alsanor.Lambda.Extensions;
using Alsanor.ThreadSafe.Async;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class OperatingSystemVersion : IOperatingSystemVersion
    {
        public string Version { get; private set; }
        
        [PostConstruct]
        public void PostConstruct()
        {
            // SystemInfo is read through the Async wrapper on the main thread, and this call waits
            // for the value.
            var asyncOperatingSystemVersion = new Async<string>(() => SystemInfo.operatingSystem);
            var version = asyncOperatingSystemVersion.OnMainThread().RunSynchronously();
            var versionSplitters = new [] {' ', '_'};
            var words = version.Split(versionSplitters);
            
            Version = version;
            
            // The first word made only of digits and punctuation wins. "Android OS 8.1.0 / API-27"
            // gives "8.1.0", while "iPhone OS 10_3_1", which is also split at underscores, gives
            // just "10".
            foreach (var word in words)
            {
                if (word.Length <= 0) continue;
                var isVersion = true;
                foreach (var version_char in word)
                {
                    if (char.IsDigit(version_char) || char.IsPunctuation(version_char)) continue;
                    isVersion = false;
                    break;
                }
                if (isVersion)
                {
                    Version = word;
                    break;
                }
            }
        }
    }
}
