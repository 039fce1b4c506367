/*
 * Pays out a task's reward by adding RewardAmount to the economy balance that matches RewardType,
 * or by granting that many random training cards, and then persists the game state.
 */
using System;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.LocalStorage;

namespace Alsanor.RoadToGlory.Commands
{
    public class CollectTaskRewardLocal : strange.extensions.command.impl.Command
    {
        [Inject]
        public Task task
        {
            get;
            set;
        }


        [Inject]
        public IEconomyModel economyModel
        {
            get;
            set;
        }


        [Inject]
        public ICardModel cardModel
        {
            get;
            set;
        }


        [Inject]
        public ILocalStorage Storage
        {
            get;
            set;
        }


        public override void Execute()
        {
            // A RewardType with no case here changes no balance, but the state is still persisted
            // below.
            switch (task.RewardType)
            {
                case EconomyType.coins:
                    economyModel.coins += task.RewardAmount;
                    break;
                case EconomyType.tokens:
                    economyModel.token += task.RewardAmount;
                    break;
                case EconomyType.resting_tokens :
                    economyModel.restingTokens += task.RewardAmount;
                    break;
                case EconomyType.healing_tokens :
                    economyModel.healingTokens += task.RewardAmount;
                    break;
                case EconomyType.training_cards:
                    AddTrainingCards(task.RewardAmount);
                    break;
            }
            Storage.PersistGamestate();
        }


        /// <summary>
        /// Draws one card per unit of amount, so an amount of zero or less adds no cards.
        /// </summary>
        private void AddTrainingCards(int amount)
        {
            var values = Enum.GetValues(typeof(CardType));

            for (var i = 0; i < amount; i++)
            {
                // Range(int, int) excludes its upper bound, so indexes 1 to Length-1 are drawn and
                // the first CardType value is never chosen; with four values, only indexes 1, 2
                // and 3 occur.
                var random = UnityEngine.Random.Range(1, values.Length);
                cardModel.AddCardOfType((CardType) values.GetValue(random), 1);
            }
        }
    }
}
