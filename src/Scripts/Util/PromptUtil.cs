using System;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Util
{
    public class PromptUtil : IPromptUtil
    {
        [Inject]
        public IViewManager ViewManager { get; set; }

        public void ShowPurchasePrompt(CurrencyStatus currencyStatus, InsufficientFundsType insufficientFundsType)
        {
            if (currencyStatus == CurrencyStatus.Affordable)
            {
                return;
            }
            var type = currencyStatus == CurrencyStatus.MissingCoins ? EconomyType.coins : EconomyType.tokens;
            ShowPurchasePrompt(type, insufficientFundsType);
        }

        public void ShowPurchasePrompt(EconomyType missingEconomyType, InsufficientFundsType insufficientFundsType, Action customOnConfirmAction = null)
        {
            ViewManager.OpenView(ViewType.modal_purchase_prompt, new PurchasePromptPayload
            {
                EconomyType = missingEconomyType,
                InsufficientFundsType = insufficientFundsType,
                customOnConfirmAction = customOnConfirmAction
            });
        }
    }
}
