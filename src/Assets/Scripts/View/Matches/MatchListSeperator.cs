using TMPro;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    /// <summary>
    /// Seperator GameObject which divides the the cells of the MatchListView by their respective dates.
    /// </summary>
	public class MatchListSeperator : TableViewCell
	{
		public Image background;
		public TextMeshProUGUI seperatorLabel;
		public bool          isToday;
	}
}
