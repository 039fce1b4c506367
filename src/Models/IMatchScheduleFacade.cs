/*
 * Exposes the current IMatchProvider together with an UpdateMatchProvider call and an
 * OnProviderChanged event.
 */
using System;

namespace Alsanor.RoadToGlory.Models
{
	public interface IMatchScheduleFacade
	{
		event Action OnProviderChanged;
		void UpdateMatchProvider();

		IMatchProvider MatchProvider { get; }
	}
}
