using System.Net;
using LitJson;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class BackendResponse : IBackendResponse
    {
        string _body;
        JsonData _json;

        public string Body
        {
            get { return _body; }
            set
            {
                _body = value;
                _json = null;
            }
        }

        public HttpStatusCode StatusCode { get; set; }
        public string Signature { get; set; }
        public string Timestamp { get; set; }

        public JsonData AsJson
        {
            get
            {
                if (_json == null && !string.IsNullOrEmpty(_body))
                {
                    _json = JsonMapper.ToObject(_body);
                }
                return _json;
            }
        }
    }
}
