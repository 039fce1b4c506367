/*
 * Carries the active-team flag and coin amount shown by the release popup.
 */
namespace Alsanor.RoadToGlory.Mediators
{
	public class ReleasePlayerConfirmPayload
	{
		public bool IsInActiveTeam;
		public int CoinCost;
	}
}
