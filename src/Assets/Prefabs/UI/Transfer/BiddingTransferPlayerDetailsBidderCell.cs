/*
 * Fills one bidder row from an auction bid and keeps that bid for later lookup. Coins use the n0
 * format, so 12345 shows as 12,345 where the culture groups digits with commas. The user's own
 * team row gets a white background and other rows get light grey.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Alsanor.RoadToGlory.Net.Http;

namespace Alsanor.RoadToGlory.UI
{
    public class BiddingTransferPlayerDetailsBidderCell : MonoBehaviour
    {
        public Image background;
        public TextMeshProUGUI TeamName;
        public Image TeamLogo;
        public TextMeshProUGUI Coins;

        public AuctionBid AuctionBid { get; private set; }

        public void Setup(AuctionBid bid, Sprite logo, bool isMyTeam)
        {
            AuctionBid = bid;
            TeamName.text = bid.TeamName;
            TeamLogo.sprite = logo;
            Coins.text = string.Format("{0:n0}", bid.Coins);

            background.color = isMyTeam ? Constants.WHITE : Constants.LIGHT_GREY; 
        }
    }
}
