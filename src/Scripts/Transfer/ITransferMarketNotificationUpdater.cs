/*
 * Declares only a parameterless Initialize call that returns nothing.
 */
namespace Alsanor.RoadToGlory.Transfer
{
    public interface ITransferMarketNotificationUpdater
    {
        void Initialize();
    }
}
