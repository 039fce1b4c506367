// Stand-in for the maker's analytics service (Alsanor.Tracking): writes each event to the console and keeps it.
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.Foundation.Tools;
using Alsanor.Tracking.Parameters;
using UnityEngine;

namespace Alsanor.Tracking.Parameters
{
    public interface IParameterProvider
    {
        void AddParametersTo(Dictionary<string, object> data);
    }
}

namespace Alsanor.Tracking
{
    public class TrackedEvent
    {
        public string Name;
        public Dictionary<string, object> Parameters;
    }

    public static class Tracking
    {
        public static readonly List<TrackedEvent> Events = new List<TrackedEvent>();

        public static Func<Dictionary<string, object>, bool> onSessionStart;
        public static Action<Dictionary<string, object>> onSessionEnd;

        static readonly List<IParameterProvider> Providers = new List<IParameterProvider>();
        static bool _inSession;

        public static string Endpoint { get; private set; }

        public static void Init(string endpoint, bool enabled)
        {
            Endpoint = endpoint;
            if (enabled)
            {
                new GameObject("TrackingSession").AddComponent<TrackingSession>();
            }
        }

        public static void AddParameterProvider(IParameterProvider provider)
        {
            Providers.Add(provider);
        }

        public static void Track(string name, Dictionary<string, object> parameters)
        {
            if (Endpoint == null)
            {
                Log.Write(SeverityId.Warning, "Tracking.Track before Tracking.Init: " + name);
                return;
            }
            StartSession();
            Record(name, parameters);
        }

        static void Record(string name, Dictionary<string, object> parameters)
        {
            var data = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters);
            foreach (var provider in Providers)
            {
                provider.AddParametersTo(data);
            }
            Events.Add(new TrackedEvent { Name = name, Parameters = data });
            Console.WriteLine("[Tracking] " + name + " " + string.Join(", ", data.Select(pair => pair.Key + "=" + pair.Value)));
        }

        public static void StartSession()
        {
            if (_inSession)
            {
                return;
            }
            _inSession = true;
            var data = new Dictionary<string, object>();
            if (onSessionStart == null || onSessionStart(data))
            {
                Record("session_start", data);
            }
        }

        public static void EndSession()
        {
            if (!_inSession)
            {
                return;
            }
            _inSession = false;
            var data = new Dictionary<string, object>();
            if (onSessionEnd != null)
            {
                onSessionEnd(data);
            }
            Record("session_end", data);
        }

        class TrackingSession : MonoBehaviour
        {
            void OnApplicationPause(bool paused)
            {
                if (paused)
                {
                    EndSession();
                }
                else
                {
                    StartSession();
                }
            }
        }
    }
}
