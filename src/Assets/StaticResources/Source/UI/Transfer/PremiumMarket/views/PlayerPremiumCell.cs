/*
 * Holds the inspector-assigned labels, images and containers of one premium-market player row,
 * grouped by Header, together with the player it stands for. The text and visibility are filled in
 * by PlayerPremiumCellRenderer.
 */
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.UI
{
	public class PlayerPremiumCell : BasePlayerCell
	{
		[Header("labels")]
		public TMPro.TextMeshProUGUI PlayerName;

		public TMPro.TextMeshProUGUI Age;

		public TMPro.TextMeshProUGUI Price;

		public TMPro.TextMeshProUGUI Position;

		public TMPro.TextMeshProUGUI HiredLabel;

		public TMPro.TextMeshProUGUI FreeCostLabel;

		[Header("images")]
		public Image PositionIcon;

		public Image AbilityIcon;

		[Header("transforms")]
		public RectTransform Hired;

		public RectTransform PriceContainer;

		public RectTransform FreeContainer;

		public GameObject SpecialAbilityContainer;

		public RatingQualityView StarIcon;

		/// <summary>
		/// Set from outside, and nothing in this class reads it.
		/// </summary>
		public PremiumTransferMarketPlayer PremiumTransferMarketPlayer { get; set; }
	}
}
