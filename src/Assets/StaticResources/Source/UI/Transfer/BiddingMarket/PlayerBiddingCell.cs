/*
 * One row of the bidding transfer market. Its buttons are turned into C# events on enable and
 * released on disable. UpdateButtonStatus reads the BiddingTransferMarketPlayer in the cell and
 * shows the single control for its auction state: a timer, leader, qualified, losing,
 * claim-tokens, lost or won button. For the in-auction state, it compares the user's team id with
 * the bid list to pick the button. UpdateTimer and UpdatePriceForPlayer only rewrite labels, so an
 * owner can call them on their own between status updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.Util.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
	public class PlayerBiddingCell : BasePlayerCell
	{
		public TMPro.TextMeshProUGUI playerName;

		public TMPro.TextMeshProUGUI age;

		public TMPro.TextMeshProUGUI price;

		public TMPro.TextMeshProUGUI time;

		public TMPro.TextMeshProUGUI position;

		public Image positionIcon;

		public RatingQualityView starIcon;

		public RectTransform BidTimer;

		public Button LeaderButton;

		public Button QualifiedButton;

		public Button LosingButton;

		public Button ClaimTokensButton;

		public Button LostButton;

		public Button WonButton;

		public TMPro.TextMeshProUGUI ClaimLostText;

		public TMPro.TextMeshProUGUI ClaimAmountText;

		public List<TMPro.TextMeshProUGUI> FormattedTimes;

		public List<TMPro.TextMeshProUGUI> CostLabels;

		/// <summary>
		/// Must be set before UpdateButtonStatus is called, because that method reads it without a
		/// null check.
		/// </summary>
		public BiddingTransferMarketPlayer BiddingTransferMarketPlayer { get; set; }

		/// <summary>
		/// The one object made visible by the last UpdateButtonStatus. It is kept so the next call
		/// can hide it before choosing another, which keeps a single status control on screen.
		/// </summary>
		private GameObject _enabledButton;

		/// <summary>
		/// Each event starts with an empty handler, so raising it with no subscribers never needs a
		/// null check.
		/// </summary>
		public event Action<PlayerBiddingCell> OnBiddingClicked = delegate(PlayerBiddingCell a)
		{
		};

		public event Action<PlayerBiddingCell> OnLosingClicked = delegate(PlayerBiddingCell a)
		{
		};

		public event Action<PlayerBiddingCell> OnClaimTokensClicked = delegate(PlayerBiddingCell a)
		{
		};

		public event Action<PlayerBiddingCell> OnLostClicked = delegate(PlayerBiddingCell a)
		{
		};

		public event Action<PlayerBiddingCell> OnWonClicked = delegate(PlayerBiddingCell a)
		{
		};

		/// <summary>
		/// Both the qualified and the leader buttons raise OnBiddingClicked, so subscribers cannot
		/// tell which of the two was pressed.
		/// </summary>
		public void OnEnable()
		{
			QualifiedButton.onClick.AddListener(delegate
			{
				this.OnBiddingClicked(this);
			});
			LeaderButton.onClick.AddListener(delegate
			{
				this.OnBiddingClicked(this);
			});
			LosingButton.onClick.AddListener(delegate
			{
				this.OnLosingClicked(this);
			});
			ClaimTokensButton.onClick.AddListener(delegate
			{
				this.OnClaimTokensClicked(this);
			});
			LostButton.onClick.AddListener(delegate
			{
				this.OnLostClicked(this);
			});
			WonButton.onClick.AddListener(delegate
			{
				this.OnWonClicked(this);
			});
		}

		/// <summary>
		/// RemoveAllListeners clears every runtime listener on these buttons, including any added
		/// from outside this class. Re-enabling the cell adds fresh ones, so repeated
		/// enable/disable cycles do not stack them.
		/// </summary>
		private void OnDisable()
		{
			QualifiedButton.onClick.RemoveAllListeners();
			LeaderButton.onClick.RemoveAllListeners();
			LosingButton.onClick.RemoveAllListeners();
			ClaimTokensButton.onClick.RemoveAllListeners();
			LostButton.onClick.RemoveAllListeners();
			WonButton.onClick.RemoveAllListeners();
		}

		/// <summary>
		/// Writes the same string to every label in FormattedTimes. An empty list simply does
		/// nothing.
		/// </summary>
		public void UpdateTimer(string formattedTime)
		{
			foreach (TMPro.TextMeshProUGUI formattedTime2 in FormattedTimes)
			{
				formattedTime2.text = formattedTime;
			}
		}

		/// <summary>
		/// Hides the previous control and the bid timer, then writes NextBidInTokens into every
		/// cost label. Only then does it choose and show the control for the current state. The
		/// timer becomes visible again only for not_participating.
		/// </summary>
		public void UpdateButtonStatus(string usersTeamId)
		{
			if (_enabledButton != null)
			{
				_enabledButton.SetActive(false);
			}
			BidTimer.gameObject.SetActive(false);
			foreach (TMPro.TextMeshProUGUI costLabel in CostLabels)
			{
				costLabel.text = BiddingTransferMarketPlayer.NextBidInTokens.ToString();
			}
			switch (BiddingTransferMarketPlayer.State)
			{
			case AuctionState.not_participating:
				_enabledButton = BidTimer.gameObject;
				break;
			case AuctionState.in_lobby:
				_enabledButton = LeaderButton.gameObject;
				break;
			case AuctionState.in_auction:
				_enabledButton = GetEnabledButtonForInAuctionState(usersTeamId);
				break;
			case AuctionState.auction_loss:
				// A zero refund shows the lost button with remove text. Any other amount shows the
				// claim button with that number, so 40 tokens shows "40" next to the claim-back
				// text.
				if (BiddingTransferMarketPlayer.ReclaimTokens == 0)
				{
					_enabledButton = LostButton.gameObject;
					ClaimAmountText.text = this.GetService<ILocalizationService>().GetText("transfer_market_list_remove");
					ClaimLostText.text = this.GetService<ILocalizationService>().GetText("transfer_market_list_lost_button");
				}
				else
				{
					_enabledButton = ClaimTokensButton.gameObject;
					ClaimAmountText.text = BiddingTransferMarketPlayer.ReclaimTokens.ToString();
					ClaimLostText.text = this.GetService<ILocalizationService>().GetText("claim_back");
				}
				break;
			case AuctionState.auction_won:
				_enabledButton = WonButton.gameObject;
				break;
			}
			if (_enabledButton != null)
			{
				_enabledButton.SetActive(true);
			}
		}

		/// <summary>
		/// The last entry in AuctionBids is treated as the current top bid. With no bids,
		/// CurrentLeaderId alone decides between leader and losing. Otherwise a team that placed
		/// the last bid is leader, a team with an earlier bid is qualified, and a team with no bid
		/// is losing. For example, with bids [U, X] and user team U, the last bid is X, but U is in
		/// the list, so the qualified button is shown.
		/// </summary>
		private GameObject GetEnabledButtonForInAuctionState(string usersTeamId)
		{
			if (BiddingTransferMarketPlayer.AuctionBids.Count == 0)
			{
				return (!usersTeamId.EqualsIgnoreCase(BiddingTransferMarketPlayer.CurrentLeaderId)) ? LosingButton.gameObject : LeaderButton.gameObject;
			}
			Net.Http.AuctionBid auctionBid = BiddingTransferMarketPlayer.AuctionBids[BiddingTransferMarketPlayer.AuctionBids.Count - 1];
			if (usersTeamId.EqualsIgnoreCase(auctionBid.TeamId))
			{
				return LeaderButton.gameObject;
			}
			bool flag = BiddingTransferMarketPlayer.AuctionBids.FirstOrDefault((Net.Http.AuctionBid x) => x.TeamId.EqualsIgnoreCase(usersTeamId)) != null;
			return (!flag) ? LosingButton.gameObject : QualifiedButton.gameObject;
		}

		/// <summary>
		/// "n0" adds group separators and drops decimals, so 12500 shows as "12,500" under a
		/// culture that groups with commas. The text turns red when the cash cannot be spent and
		/// gray otherwise.
		/// </summary>
		public void UpdatePriceForPlayer(int coins, bool canSpendCash)
		{
			price.text = $"{coins:n0}";
			price.color = ((!canSpendCash) ? Color.red : Constants.UI_TEXT_GRAY);
		}
	}
}
