/*
 * Holds the label and icon for a toggle that selects one drill type.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI
{
	public class DrillOptionToggleCell : MonoBehaviour
	{
		public DrillType DrillType;
		[SerializeField] public TextMeshProUGUI DrillTypeLabel;
		[SerializeField] public Image DrillTypeIcon;


		/// <summary>
		/// Looks up the component on each read and gives null if the GameObject has no
		/// TwoStateToggle.
		/// </summary>
		public TwoStateToggle Toggle {get { return GetComponent<TwoStateToggle>(); }}

	}
}
