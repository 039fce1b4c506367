/*
 * A rules popup for the bidding market. TransferBiddingRules only holds a close button, a title
 * and four header/detail text pairs. Its mediator opens as a popup, hooks up the close button and
 * fills every text from a localization key when the view appears. It unhooks the button when the
 * view disappears, and closing passes CloseType.Ok.
 */
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI.Transfer
{
	public class TransferBiddingRules : MediatorView
	{
		public Button CloseButton;

		public TextMeshProUGUI Title;

		public TextMeshProUGUI AuctionRulesHeader;

		public TextMeshProUGUI AuctionRulesDetail;

		public TextMeshProUGUI InitialRoundHeader;

		public TextMeshProUGUI InitialRoundDetail;

		public TextMeshProUGUI AuctionRoundsHeader;

		public TextMeshProUGUI AuctionRoundsDetail;

		public TextMeshProUGUI ReclaimTokensHeader;

		public TextMeshProUGUI ReclaimTokensDetail;
	}

	/// <summary>
	/// The localization object used in SetText is not declared here and comes from the Mediator
	/// base class.
	/// </summary>
	public class TransferBiddingRulesMediator : Mediator<TransferBiddingRules>
	{
		public override MediatorType MediatorType
		{
			get
			{
				return MediatorType.Popup;
			}
		}

		/// <summary>
		/// The base call runs first, then the listeners are added and the text is set. Each
		/// appearance reloads all text, so a language change shows up the next time the popup
		/// opens.
		/// </summary>
		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();
			AddEventListeners();
			SetText();
		}

		private void SetText()
		{
			view.Title.text = localization.GetText("transfer_market_bidding_rules_title");
			view.AuctionRulesHeader.text = localization.GetText("transfer_market_bidding_rules_auctionrules_header");
			view.AuctionRulesDetail.text = localization.GetText("transfer_market_bidding_rules_auctionrules_detail");
			view.InitialRoundHeader.text = localization.GetText("transfer_market_bidding_rules_initialround_header");
			view.InitialRoundDetail.text = localization.GetText("transfer_market_bidding_rules_initialround_detail");
			view.AuctionRoundsHeader.text = localization.GetText("transfer_market_bidding_rules_auctionround_header");
			view.AuctionRoundsDetail.text = localization.GetText("transfer_market_bidding_rules_auctionround_detail");
			view.ReclaimTokensHeader.text = localization.GetText("transfer_market_bidding_rules_reclaim_header");
			view.ReclaimTokensDetail.text = localization.GetText("transfer_market_bidding_rules_reclaim_detail");
		}

		/// <summary>
		/// Removes the same handler that OnViewWillAppear added, so reopening the popup does not
		/// attach a second close handler.
		/// </summary>
		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();
			RemoveEventListeners();
		}

		private void AddEventListeners()
		{
			view.CloseButton.onClick.AddListener(OnCloseButtonClick);
		}

		private void RemoveEventListeners()
		{
			view.CloseButton.onClick.RemoveListener(OnCloseButtonClick);
		}

		private void OnCloseButtonClick()
		{
			ViewManager.CloseView(this, null, CloseType.Ok);
		}
	}
}
