namespace Alsanor.RoadToGlory.View
{
	using UI;
	using RoadToGlory.Mediators;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// This view holds the league and cup competition views.
	/// </summary>
	public class CompetitionsView : MediatorView
	{
		public Button LeagueTiersInfoButton;
		public LeagueTierProgressView LeagueTierProgressView;

		public LeagueView LeagueView;
		public CupView CupView;
		public TextMeshProUGUI LeagueHeaderLabel;
		public TextMeshProUGUI CupHeaderLabel;

		public void OnValidate()
		{
		}

	}
}
