using System;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class BackendHost : IBackendHost
    {
        public const string UrlSetting = "ROADTOGLORY_BACKEND_URL";
        public const string DefaultUrl = "http://127.0.0.1:5080";

        public string Url
        {
            get
            {
                var url = Environment.GetEnvironmentVariable(UrlSetting);
                return (string.IsNullOrEmpty(url) ? DefaultUrl : url).TrimEnd('/');
            }
        }

        public string ConfigUrl
        {
            get { return Url; }
        }

        public string GetProductionEndpoint()
        {
            return Url;
        }
    }
}
