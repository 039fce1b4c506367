/*
 * Declares Initialize, a generic Track that takes a name and a prepared parameter dictionary, and
 * typed Track methods for purchases, payments, transfer market players, sponsors, customizations,
 * UI actions and tutorial steps. Many of the typed methods take the same argument types as a
 * parameter adder interface in this namespace; for example, TrackPurchase matches
 * IPurchaseParameterAdder minus the dictionary.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Economy.Payment;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface ITrackingService
    {
        void Initialize();

        void Track(string name, Dictionary<string, object> parameters);

        void TrackFunnel(string stepName, object[] args = null);

        void TrackExtendedFunnel(string stepName, object[] args = null);

        /// <summary>
        /// args is a params array, so callers can pass values inline. TrackFunnel and
        /// TrackExtendedFunnel instead take an optional array that defaults to null.
        /// </summary>
        void TrackEvent(string name, params object[] args);

        void TrackPurchase(ShopPurchase shopPurchase, PurchaseAction action);

        void TrackPurchase(OpenShopPayload openShopPayload, PurchaseAction action);

        void TrackPayment(PaymentAction action, string productId, string errorMessage = "");

        void TrackPayment(PaymentAction action, ProductPayment payment, string errorMessage = "");

        void TrackBiddingItem(BiddingTransferMarketPlayer transferMarketPlayer);

        void TrackHire(PremiumTransferMarketPlayer transferMarketPlayer);

        void TrackSponsor(SponsorConfig vo, string action);

        void TrackCustomizations(CustomizationTrackingType type, int itemId);

        void TrackCardUncovering(CardUsageAction action, int uncoveredCards = -1);

        void TrackUi(string inView, string action);

        /// <summary>
        /// sellingPrice defaults to 0 here but is required in IReleasePlayerParameterAdder; the
        /// second string is named playerDetail here and action there.
        /// </summary>
        void TrackReleasePlayer(TeamPlayerData teamPlayerData, string playerDetail, string source, int sellingPrice = 0);

        void TrackAppRating(ViewType type, AppRatingAction action);

        void TrackMultiStepTutorial(string name, int step, MultiStepTutorialAction action);
    }
}
