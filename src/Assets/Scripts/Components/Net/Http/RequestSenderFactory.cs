/*
 * Creates a fresh RequestSender, with its own converter and in-flight list, on each call.
 */
namespace Alsanor.RoadToGlory.Net.Http
{
    public class RequestSenderFactory : IRequestSenderFactory
    {
        public IRequestSender CreateRequestSender()
        {
            return new RequestSender();
        }
    }
}
