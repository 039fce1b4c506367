namespace Alsanor.RoadToGlory.Commands
{
    public class ShutdownPayload
    {
        public bool CanContinue { get; set; }
    }
}
