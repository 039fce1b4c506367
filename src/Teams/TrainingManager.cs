/*
 * Tracks the cooldown before the next team drill and keeps a "drills ready" notification and a
 * tick registration in step with it. Setting NextDrillAt re-evaluates the state and then raises
 * OnDrillCooldownDidChange. While the drill is unavailable, the manager registers itself with the
 * tick engine, and each Tick re-checks the time. Once the current time passes NextDrillAt, it sets
 * the notification count to 1, unregisters, and raises OnDrillBecomesAvailable.
 */
namespace Alsanor.RoadToGlory.Teams
{
	using System;
	using Alsanor.RoadToGlory.Notification;
	using Alsanor.RoadToGlory.Util;
	using UnityEngine;

	public class TrainingManager : ITickable, ITrainingManager
	{
        [Inject]
        public IGameNotificationManager NotificationManager { get; set; }

        [Inject]
	    public ITimeUtil TimeUtil { get; set; }

	    [Inject]
	    public Tickable.ITickEngine TickEngine { get; set; }

        private DateTime _nextDrillAt;
	    public DateTime NextDrillAt
	    {
	        get { return _nextDrillAt; }
	        set
	        {
	            _nextDrillAt = value;
                // The update runs before the change event, so listeners already see the
                // notification and tick registration that match the new time.
                UpdateTickBehaviour();
                DispatchDrillTimeDidChange();
	        }
	    }

	    public event Action OnDrillCooldownDidChange;

	    public event Action OnDrillBecomesAvailable;

	    public void Tick(float delta, float totalDuration)
	    {
	        UpdateTickBehaviour();
	    }

	    /// <summary>
	    /// True if drills are available
	    /// </summary>
	    public bool IsDrillAvailable()
	    {
	        // This is a strict comparison, so at exactly NextDrillAt the drill still counts as
	        // unavailable.
	        return TimeUtil.CurrentTime > NextDrillAt;
	    }

        /// <summary>
        /// Seconds remaining until drills are availabe
        /// </summary>
        public int SecondsUntilDrillIsAvailable()
        {
            // The result rounds to the nearest second (2.6 s left gives 3) and becomes negative
            // once the drill time has passed.
            int remainingSeconds
                = (int) Mathf.Round((float) NextDrillAt.Subtract(TimeUtil.CurrentTime).TotalSeconds);
            return remainingSeconds;
        }

        public string RemainingFormattedDrillTime()
        {
            return TimeUtil.FormattedTime(this.NextDrillAt);
        }

        /// <summary>
        /// Not exact because the remaining hours are rounded up
        /// </summary>
	    public int TokenCostToSkipCooldown()
	    {
	        TimeSpan spanYet = NextDrillAt.Subtract(TimeUtil.CurrentTime);
	        // Example: 90 minutes left gives 1.5 hours, rounded up to 2, so the cost is 2 times
	        // the hourly price, rounded up again.
	        int hoursLeftToDrill = Mathf.CeilToInt(( float )spanYet.TotalHours);

	        return Mathf.CeilToInt(hoursLeftToDrill*Constants.SPEED_UP_TEAM_DRILLS_PRICE_PER_HOUR);
	    }

        private void UpdateTickBehaviour()
	    {
	        if (IsDrillAvailable())
	        {
                // While the drill is available, every call re-sets the notification and raises
                // OnDrillBecomesAvailable again, for example each time NextDrillAt is set to a
                // past time.
                NotificationManager.SetNotificationCountForTypeTo(InGameNotification.drills_ready, 1);

	            _isTicking = false;
				TickEngine.RemoveAll(this);


                if (OnDrillBecomesAvailable != null)
	            {
	                OnDrillBecomesAvailable();
	            }
	        }

	        else if (_isTicking == false)
	        {
                // This runs only on the transition into cooldown, so the manager is added to the
                // tick engine once rather than on every later call.
                NotificationManager.ResetNotificationCountForType(InGameNotification.drills_ready);
	            _isTicking = true;
				TickEngine.Add(this, 1.0f, false);
	        }
	    }

	    /// <summary>
	    /// True while the manager is registered with the tick engine.
	    /// </summary>
	    private bool _isTicking;

	    private void DispatchDrillTimeDidChange()
	    {
	        if (OnDrillCooldownDidChange != null)
	        {
	            OnDrillCooldownDidChange();
	        }
	    }
    }
}
