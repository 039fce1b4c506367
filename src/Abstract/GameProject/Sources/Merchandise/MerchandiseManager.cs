/*
 * Accrues merchandise coins over the time since the last collection, capped by a league-scaled
 * maximum, and lets the player collect them. Each recalculation goes through UpdateSales, which
 * refreshes the cached count and then switches ticking on or off. While the bucket is not full,
 * the manager registers with the tick engine so that Tick keeps recalculating; once it is full,
 * the manager unregisters and raises a dashboard notification. Setting lastMerchandiseSale also
 * triggers this recalculation, so that assignment is what first starts ticking.
 */
using System;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Notification;

namespace Alsanor.RoadToGlory.Manager {
    public class MerchandiseManager : IMerchandiseManager, ITickable {

        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        [Inject]
        public CollectMerchandiseSignal CollectMerchandiseSignal { get; set; }

        [Inject]
        public IGameNotificationManager NotificationManager { get; set; }

        private DateTime _lastMerchandiseSale;

        private int _merchandiseSales;

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        [Inject]
        public ITickEngine TickEngine { get; set; }

        private bool isTicking;

        public event Action OnMerchandiseSalesChanged;

        [Inject]
        public ILeagueConfigsModel LeagueConfigsModel { get; set; }
        
        /// <summary>
        /// The setter recalculates sales immediately, so assigning the timestamp updates the count,
        /// the change event and the tick registration in one step.
        /// </summary>
        public DateTime lastMerchandiseSale {
            get {
                return _lastMerchandiseSale;
            }
            set {
                _lastMerchandiseSale = value;
                UpdateSales();
            }
        }

        public DateTime BucketFillsAt {
            get {
                // Uses the uncapped count, so any surplus beyond the maximum makes this zero or
                // negative and returns the current time.
                int salesUntilFullBucket = MaxMerchandiseSales - CalculateMerchandiseSales();

                if (salesUntilFullBucket <= 0) {
                    return TimeUtil.CurrentTime;
                }

                // For example, with a maximum of 100, 40 accrued and 0.5 coins per second, 60 /
                // 0.5 = 120 seconds from now.
                float secondsUntilFullBucket = (float)salesUntilFullBucket / _coinsPerSecond;

                return TimeUtil.CurrentTime.AddSeconds(secondsUntilFullBucket);
            }
        }

        public int merchandiseSales {
            get {
                return _merchandiseSales;
            }
        }

        /// <summary>
        /// The base constant is scaled by the current league's CoinScale and truncated to int. Both
        /// this value and the rate below are read fresh on each call, so a league change takes
        /// effect at the next recalculation.
        /// </summary>
        public int MaxMerchandiseSales {
            get {
                return (int) ((float)Constants.MERCH_MAX_COINS * LeagueConfigsModel.GetConfigForCurrentLeague().CoinScale);
            }
        }

        private float _coinsPerSecond {
            get {
                return Constants.MERCH_COINS_PER_SECOND * LeagueConfigsModel.GetConfigForCurrentLeague().CoinScale;
            }
        }

        public void Tick (float delta, float totalDuration) {
            UpdateSales();
        }

        private void UpdateSales() {
            calculateMerchandiseSales();
            UpdateTickBehaviour();
        }

        public void CollectMerchandiseSales() {
            // The count is read before the timestamp is reset, because the lastMerchandiseSale
            // setter recalculates sales back toward zero.
            if (merchandiseSales > 0) {
                int collectedSales = merchandiseSales;
                lastMerchandiseSale = TimeUtil.CurrentTime;
                CollectMerchandiseSignal.Dispatch(collectedSales);
                UpdateSales();
            }
        }

        private void UpdateTickBehaviour() {
            if (MaxMerchCollected()) {
                // isTicking guards against adding this instance to the tick engine more than once
                // while the bucket fills.
                isTicking = false;
                TickEngine.RemoveAll(this);

                NotificationManager.SetNotificationCountForTypeTo(InGameNotification.dashboard_collect_merch, 1);

            } else if (isTicking == false){
                isTicking = true;
                TickEngine.Add(this, 1.0f, false);

                NotificationManager.ResetNotificationCountForType(InGameNotification.dashboard_collect_merch);
            }
        }

        private void calculateMerchandiseSales () {
            int calculatedSales = CalculateMerchandiseSales();

            // The event fires only when the raw count differs from the cached one; the stored
            // value is capped at the maximum.
            if (calculatedSales != _merchandiseSales) {
                _merchandiseSales = Math.Min(calculatedSales, MaxMerchandiseSales);
                DispatchMerchandiseSalesChanged();
            }
        }

        private bool MaxMerchCollected() {
            return _merchandiseSales >= MaxMerchandiseSales;
        }

        private int CalculateMerchandiseSales() {
            TimeSpan merchTimeDifference = TimeUtil.CurrentTime.Subtract(lastMerchandiseSale);
            // Elapsed time is floored to whole seconds and clamped to int.MaxValue before
            // conversion, so long gaps do not overflow the conversion. For example, 90.7 seconds
            // at 0.5 coins per second gives 90 * 0.5 = 45 coins.
            int calculatedSeconds = Convert.ToInt32(Math.Min(Math.Floor(merchTimeDifference.TotalSeconds), (double)int.MaxValue));
            return (int)(calculatedSeconds * _coinsPerSecond);
        }

        private void DispatchMerchandiseSalesChanged() {
            if (OnMerchandiseSalesChanged != null) {
                OnMerchandiseSalesChanged();
            }
        }

    }
}
