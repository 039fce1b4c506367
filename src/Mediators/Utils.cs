/*
 * Small types for the mediators: the steps of match setup, and two payload structs that carry
 * economy and insufficient-funds context for purchase prompts and the shop.
 */
namespace Alsanor.RoadToGlory.Mediators {
    public enum MatchSetupStep {
        MarkOpponents,
        TempoIntensity,
        TackleStyle
    }

    public struct PurchasePromptPayload
    {
        public Alsanor.RoadToGlory.Economy.EconomyType EconomyType;
        public Alsanor.RoadToGlory.Tracking.InsufficientFundsType InsufficientFundsType;
        /// <summary>
        /// As a struct field this is null unless a caller assigns an action.
        /// </summary>
        public System.Action customOnConfirmAction;
    }

    public struct ShopMediatorPayload {
        public Economy.EconomyType EconomyType;
        public Tracking.InsufficientFundsType InsufficientFundsType;

        /// <summary>
        /// Only the shop payload carries the view the user came from.
        /// </summary>
        public View.ViewType FromView;
    }
}
