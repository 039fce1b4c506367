/*
 * Registers and removes ITickable objects; tickLength defaults to 0 and firstTickRightAtStart to
 * false.
 */
namespace Alsanor.RoadToGlory.Tickable
{
	public interface ITickEngine
	{
		void	Add(ITickable tickable, float tickLength = 0f, bool firstTickRightAtStart = false);
		void 	RemoveAll(ITickable tickable);
		void 	Remove(ITickable tickable);
	}
}
