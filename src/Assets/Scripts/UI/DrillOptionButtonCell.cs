/*
 * Holds inspector references for a table cell that offers one drill type, with its label, icon and
 * the list of affected positions.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI
{
	public class DrillOptionButtonCell : TableViewCell
	{
		public DrillType                    DrillType;
		[SerializeField] public TextMeshProUGUI       DrillTypeLabel;
		[SerializeField] public HorizontalLayoutGroup AffectedPlayerPositionsHorizontalList;
		[SerializeField] public Image                 DrillTypeIcon;

		/// <summary>
		/// Always returns true, turning on the base cell's animation.
		/// </summary>
		protected override bool DoAnimate { get { return true; }}
	}
}
