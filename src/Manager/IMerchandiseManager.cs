/*
 * Contract for a capped merchandise sales counter with a last-sale time, a fill time, a collect
 * action and a change event.
 */
using System;
using Alsanor.RoadToGlory.Model;

namespace Alsanor.RoadToGlory.Manager
{
    public interface IMerchandiseManager
    {
        event Action OnMerchandiseSalesChanged;

        DateTime lastMerchandiseSale { get; set; }
        int merchandiseSales { get; }
        DateTime BucketFillsAt { get; }

        void CollectMerchandiseSales();

        int MaxMerchandiseSales { get; }
    }
}
