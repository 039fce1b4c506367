/*
 * Applies a shop purchase locally: it looks up the product, subtracts its cost in the cost
 * currency, adds its gain in the gain currency, and then persists the game state.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Economy;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Net.Http;
	using Alsanor.RoadToGlory.Tracking;
	using Alsanor.RoadToGlory.LocalStorage;

	public class PurchaseProductLocal : Command
	{
		[Inject] public ShopPurchase Payload { get; set; }
		[Inject] public IEconomyModel economyModel { get; set; }
		[Inject] public IProductModel productModel { get; set; }
		[Inject] public ICardModel cardModel { get; set; }
		[Inject] public ILocalStorage Storage { get; set; }

		public override void Execute()
		{
			var product = productModel.GetProductById (Payload.ProductId);
			// The cost is negated so that one helper both debits and credits. For example, a
			// product costing 50 coins and granting 5 tokens gives coins -= 50 and then tokens +=
			// 5. Both values are cast to int first.
			FakeApplyEconomy (-(int)product.Cost, product.CostType);
			FakeApplyEconomy ((int)product.Gain, product.GainType);
			Storage.PersistGamestate ();
		}

		void FakeApplyEconomy (int amount, EconomyType type)
		{
			// Training cards always go to the attacking card type, and any economy type not listed
			// here is ignored, so that side of the purchase has no effect.
			switch (type) {

			case EconomyType.training_cards:
				cardModel.AddCardOfType (CardType.attacking, amount);
				break;
			case EconomyType.tokens:
				economyModel.token = economyModel.token + amount;
				break;
			case EconomyType.coins:
				economyModel.coins = economyModel.coins + amount;
				break;
			case EconomyType.resting_tokens:
				economyModel.restingTokens = economyModel.restingTokens + amount;
				break;
			case EconomyType.healing_tokens:
				economyModel.healingTokens = economyModel.healingTokens + amount;
				break;
			}
		}
	}
}
