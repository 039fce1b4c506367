/*
 * Holds references for the drill detail popup, with toggles to pick a drill type, a player scroll
 * list split by lineup and bench separators, and cancel and drill buttons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
	public class TeamDrillDetailView : Mediators.MediatorView
	{
		public   TextMeshProUGUI         TopDrillNameLabel;
		public   Button                  CancelButton;
		public   Button                  DrillButton;
		public   HorizontalLayoutGroup   DrillTypeTogglesHorizontalList;
		public   TwoStateToggleGroup     DrillTypeToggleGroup;
		public   Transform               LineupSeperator;
		public   ScrollRect              PlayerScrollList;
		public   Transform               BenchSeperator;

		/// <summary>
		/// Groups the label fields under a heading in the Unity inspector.
		/// </summary>
		[Header("labels")]
		public   TextMeshProUGUI         LineupLabel;
		public   TextMeshProUGUI         BenchLabel;
		public   TextMeshProUGUI         TeamDrillsLabel;
	}
}
