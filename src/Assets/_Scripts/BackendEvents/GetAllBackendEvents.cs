using LitJson;
using System.Linq;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Net.Http;

namespace Alsanor.RoadToGlory.BackendEvents
{
    public class GetAllBackendEvents : PostCommand
    {
        [Inject]
        public IBackendEventService BackendEventService { get; set; }

        [Inject]
        public IBackendEventParser BackendEventParser { get; set; }

        public override void Execute()
        {
            Retain();

            BackendRequest request = RequestFactory.GetEvents();

            Service.SendRequest(request,
                delegate(IBackendResponse response)
                {
                    var events = BackendEventParser.ParseEvents(response.AsJson).ToArray();
                    BackendEventService.HandleEvents(events);
                    Release();
                },
                delegate(BackendException error)
                {
                    Fail();
                });
        }
    }
}
