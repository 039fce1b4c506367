/*
 * Shows purchase prompts from either a CurrencyStatus or an EconomyType, both with an
 * InsufficientFundsType. Only the second overload takes an optional confirm Action.
 */
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tracking;

namespace Alsanor.RoadToGlory.Util
{
    public interface IPromptUtil
    {
        void ShowPurchasePrompt(CurrencyStatus currencyStatus, InsufficientFundsType insufficientFundsType);
        void ShowPurchasePrompt(EconomyType missingEconomyType, InsufficientFundsType insufficientFundsType, System.Action customOnConfirmAction = null);
    }
}
