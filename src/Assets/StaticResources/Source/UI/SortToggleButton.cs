/*
 * A toggle that also switches sort direction. Each call to Set that leaves it on flips the
 * direction and reports (isOn, isDescending) to OnSortToggleChanged. After that, only the graphic
 * for the current direction is shown, and both are hidden while the toggle is off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
	public class SortToggleButton : TwoStateToggle
	{
		public delegate void SortToggleHandler(bool isSelected, bool isDescending);

		public Graphic ascendingGraphic;

		public Graphic descendingGraphic;

		public SortToggleHandler OnSortToggleChanged;

		private bool isDescending;

		protected override void Set(bool value, bool sendCallback = true)
		{
			base.Set(value, sendCallback);
			if (base.m_IsOn)
			{
				// The field starts false, so the first call that leaves the toggle on gives
				// descending, the next gives ascending, and so on.
				isDescending = !isDescending;
				if (OnSortToggleChanged != null)
				{
					OnSortToggleChanged(base.m_IsOn, isDescending);
				}
			}
			TweenSortIconAlpha();
		}

		/// <summary>
		/// The two checks are separate, so either graphic may be left unassigned.
		/// </summary>
		private void TweenSortIconAlpha()
		{
			if (ascendingGraphic != null)
			{
				bool active = base.m_IsOn && !isDescending;
				ascendingGraphic.gameObject.SetActive(active);
			}
			if (descendingGraphic != null)
			{
				bool active2 = base.m_IsOn && isDescending;
				descendingGraphic.gameObject.SetActive(active2);
			}
		}
	}
}
