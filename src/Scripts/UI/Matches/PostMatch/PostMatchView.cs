/*
 * Holds the post-match popup's scene references along with small display helpers for game-stat
 * rows, the minute label and resetting the tabs. Each stat row is created from a prefab the first
 * time its key appears and is reused from a cache on later calls, so showing stats again updates
 * the existing rows instead of adding new ones.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.UI.Simulation;

namespace Alsanor.RoadToGlory.UI
{
	public class PostMatchView : Mediators.MediatorView
	{
		[Header("GameObjects")]
		public MatchListTableCell MatchListTableCell;
		public RatingQualityView homeRating;
		public RatingQualityView awayRating;
		public GameObject PrefabForGameStat;
		public HorizontalScrollButtonBar ButtonBar;
		public HorizontalScrollSnap ScrollSnap;
		public RadialProgressBar TimeProgressBar;

		[Header("Buttons")]
		public Button homeProfileButton;
		public Button awayProfileButton;
		public Button closeButton;

		[Header("Labels")]
		public TextMeshProUGUI quoteHeader;
		public TextMeshProUGUI quoteDetail;
		public TextMeshProUGUI Time;

		[Header("Transforms")]
		public RectTransform quoteContainer;
		public RectTransform homePlayerContainer;
		public RectTransform awayPlayerContainer;
		public RectTransform gameStatsContainer;
		public ScrollRect playerStatsContainer;

		[Header("Sub-Mediators")]
		public MatchTimelineView MatchTimelineView;
		public SimulationView SimulationView;
		public Matches.PostMatch.MatchReplayControlsView MatchReplayControlsView;
		public Simulation.Score.ScoreView CurrentScoreView;

		[Header("Images")]
		public Image HomeTeamIcon;
		public Image AwayTeamIcon;

		/// <summary>
		/// The cache lives as long as the view, so rows from earlier matches are reused.
		/// </summary>
		private readonly Dictionary<GameStatEnum, GameStat> _cached = new Dictionary<GameStatEnum, GameStat>();


		public void OnValidate()
		{

		}

		public void ShowStats(Dictionary<GameStatEnum, int> homeGameStats, Dictionary<GameStatEnum, int> awayGameStats, Localization.ILocalizationService localization)
		{
			foreach (KeyValuePair<GameStatEnum, int> kvp in homeGameStats)
			{
				// Blocks are never shown as a stat row.
				if (kvp.Key == GameStatEnum.blocks)
				{
					continue;
				}

				GameStat gameStat = _cached.ContainsKey(kvp.Key) ? _cached[kvp.Key] : Instantiate(PrefabForGameStat).GetComponent<GameStat>();
				_cached[kvp.Key] = gameStat;

				string statText = localization.GetText(kvp.Key.ToString());
				// The away dictionary is indexed with home keys, so a key that exists only in the
				// home stats throws KeyNotFoundException.
				gameStat.Setup(statText, kvp.Value, awayGameStats[kvp.Key]);
				// Rows are re-parented on every call and keep their world position, so their scale
				// is reset to one.
				gameStat.transform.SetParent(gameStatsContainer.transform);
				gameStat.transform.localScale = Vector3.one;
			}
		}

		public void ResetScroll()
		{
			// The scroll snap and the button-bar highlight are both moved to index 0 so they stay
			// in step.
			ScrollSnap.AnimateToIndex(0);
			ButtonBar.MoveHighlightToButtonIndex(0);
		}

		public void SetTime(int minute)
		{
			// Minute 37 is shown as "37'".
			Time.text = $"{minute}'";
		}
	}
}
