/*
 * Market of players sold for tokens. Buying only marks the player as Bought. The expiry date is
 * the first player's refresh time, and affordability is checked against the player's token price
 * alone.
 */
namespace Alsanor.RoadToGlory.Transfer
{
	using System;
	using Alsanor.RoadToGlory.Models;

	public class PremiumTransferMarket : TransferMarket<PremiumTransferMarketPlayer>, ITransferMarket<PremiumTransferMarketPlayer>, IPremiumTransferMarket
    {
        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        #region IPremiumTransferMarket implementation
        public void BuyPlayer(PremiumTransferMarketPlayer player)
        {
            player.Status = PremiumStatus.Bought;
        }

        public DateTime GetExpiryDate()
        {
            // An empty market gives DateTime.MinValue, which is an expiry already in the past.
            return this.Players.Count == 0 ? DateTime.MinValue : this.Players[0].RefreshesAt;
        }

        public new CurrencyStatus GetCurrencyStatusOfPlayer(PremiumTransferMarketPlayer player)
        {
            return this.EconomyModel.GetCurrencyStatus(0, player.PriceInTokens);
        }
        #endregion
    }
}
