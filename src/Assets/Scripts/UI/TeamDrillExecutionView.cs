/*
 * Holds the references that TeamDrillExecutionMediator fills and animates. A click on
 * ClickForeground fast-forwards its stopwatch.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
	public class TeamDrillExecutionView : MediatorView
	{
		public TextMeshProUGUI         DrillTypeLabel;
		public HorizontalLayoutGroup   AffectedPlayerPositionsHorizontalList;
		public Image                   DrillTypeIcon;
		public StopWatchView           StopWatchView;
		public RectTransform           ExecutionMessagesContainer;
		public Button                  ClickForeground;
	}
}
