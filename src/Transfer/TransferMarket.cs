/*
 * Generic base for the transfer markets, holding Players along with injected time and reminder
 * utilities. Players stays null until PostConstruct runs after injection. The base currency check
 * always returns Affordable, and derived markets hide it with new.
 */
namespace Alsanor.RoadToGlory.Transfer
{
	using System.Collections.Generic;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Util;
	using Alsanor.RoadToGlory.View;

    public class TransferMarket<T> : ITransferMarket<T> where T : TransferMarketPlayer
    {
        [Inject]
	    public ITimeUtil TimeUtil { get; set; }

        [Inject]
	    public IReminderUtil ReminderUtil { get; set; }

        public IList<T> Players { get; set; }

        public CurrencyStatus GetCurrencyStatusOfPlayer(T player)
        {
            return CurrencyStatus.Affordable;
        }

        [PostConstructAttribute]
	    public void PostConstruct()
	    {
	        this.Players = new List<T>();
	    }
    }
}
