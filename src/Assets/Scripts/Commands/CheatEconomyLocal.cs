/*
 * Adds the injected amount straight to the economy model's token balance, so a negative amount
 * lowers it; the change is not persisted here.
 */
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Commands
{
    public class CheatEconomyLocal : strange.extensions.command.impl.Command
    {
        [Inject]
        public int amount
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


        public override void Execute()
        {
            economyModel.token += amount;
        }
    }
}
