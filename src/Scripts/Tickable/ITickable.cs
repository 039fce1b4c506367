namespace Alsanor.RoadToGlory
{
    public interface ITickable
    {
        void Tick(float delta, float totalDuration);
    }
}
