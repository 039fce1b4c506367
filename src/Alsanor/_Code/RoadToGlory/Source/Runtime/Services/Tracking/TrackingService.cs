/*
 * Collects game analytics and forwards them to the Tracking library. Initialize starts the
 * library, registers the parameter provider and the session callbacks, marks the service ready and
 * loads the stored list of one-time call ids. Until then, Track drops every event. Each typed
 * Track method asks an injected adder for a parameter dictionary and sends it under a fixed event
 * name, and several methods share "ui", "purchases" or "transfer_market". TrackOnce checks and
 * extends the id list, which is saved through BaconStorage after each send.
 */
namespace Alsanor.RoadToGlory.Tracking
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using Alsanor.Foundation.Tools;
	using Alsanor.RoadToGlory.Commands;
	using Alsanor.RoadToGlory.Economy.Payment;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Persistance;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.Transfer;
	using Alsanor.RoadToGlory.User;
	using Alsanor.RoadToGlory.View;
	using Alsanor.Tracking;
	using Log = Alsanor.Foundation.Tools.Log;

	public class TrackingService : ITrackingService
	{
		/// <summary>
		/// Set only after Initialize has registered everything with the library; Track checks it so
		/// that events raised earlier are dropped.
		/// </summary>
		private bool _isInitialized;

		[Inject]
		public IDefaultParameterProvider ParameterProvider { get; set; }

		[Inject]
		public ISessionEndParameterAdder SessionEndParameterAdder { get; set; }

		[Inject]
		public ISessionStartParameterAdder SessionStartParameterAdder { get; set; }

		[Inject]
		public IPurchaseParameterAdder PurchaseParameterAdder { get; set; }

		[Inject]
		public IBiddingParameterAdder BiddingParameterAdder { get; set; }

		[Inject]
		public IEventParameterAdder EventParameterAdder { get; set; }

		[Inject]
		public IFunnelParameterAdder FunnelParameterAdder { get; set; }

		[Inject]
		public ISponsorParameterAdder SponsorParameterAdder { get; set; }

		[Inject]
		public ICustomizationParameterAdder CustomizationParameterAdder { get; set; }

		[Inject]
		public IPaymentParameterAdder PaymentParameterAdder { get; set; }

		[Inject]
		public IReleasePlayerParameterAdder ReleasePlayerParameterAdder { get; set; }

		[Inject]
		public ICardUsageParameterAdder CardUsageParameterAdder { get; set; }

		[Inject]
		public IAppRatingParameterAdder AppRatingParameterAdder { get; set; }

		[Inject]
		public IMultiStepTutorialParameterAdder MultiStepTutorialParameterAdder { get; set; }

		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public IBaconStorage BaconStorage { get; set; }

		/// <summary>
		/// Holds the ids of events already sent through TrackOnce. LoadTrackedOneTimeCalls replaces
		/// the whole list with the stored one, and each new id is added and then saved.
		/// </summary>
		private List<string> _trackedOneTimeCalls = new List<string>();
		private const string TrackedOneTimeCallsKey = "TRACKED_ONE_TIME_CALLS";

		public void Initialize()
		{
			// Called before any provider or callback is registered with the library.
			Tracking.Init("bfa.t.tracking.example/w", true);

			// Library log messages are routed to the Unity console through OnLog only in player
			// builds, not in the editor.
			if (Application.isEditor == false)
			{
				Log.OnLog += OnLog;
			}

			Tracking.AddParameterProvider(ParameterProvider);
			Tracking.onSessionEnd = SessionEndParameterAdder.AddParameters;
			// The library expects a bool from this callback, so the wrapper adds the parameters
			// and always returns true.
			Tracking.onSessionStart = (parameters) =>
			                           {
				                           SessionStartParameterAdder.AddParameters(parameters);
			                               return true;
			                           };
			_isInitialized = true;

		    // This must run before TrackOnce is used. Otherwise earlier ids would be unknown, and
		    // the next save would overwrite the stored list with only the ids sent since start-up.
		    LoadTrackedOneTimeCalls();
		}

	    public void Track(string name, Dictionary<string, object> parameters)
		{
			if (_isInitialized == false)
			{
				return;
			}
			// The shared Log threshold is set to Error again on every send, not just once.
			Log.MinSeverity = SeverityId.Error;
			Tracking.Track(name, parameters);
		}

	    public void TrackOnce(string name, Dictionary<string, object> parameters, string callId = null)
	    {
	        // Without an explicit id, the id comes from the name and the parameter keys only. Two
	        // calls with the same keys but different values therefore count as the same event.
	        if (callId.IsNullOrEmpty())
	        {
	            callId = CreateCallIdFromNameAndParams(name, parameters);
	        }

	        if (_trackedOneTimeCalls.Contains(callId))
	        {
	            return;
	        }

	        Track(name, parameters);
	        MarkOneTimeCallAsSent(callId);
	    }

	    /// <summary>
	    /// For example, name "funnel" with keys "step" and "level" gives "funnel_step_level". Keys
	    /// appear in dictionary enumeration order, and an empty dictionary gives "funnel_".
	    /// </summary>
	    private string CreateCallIdFromNameAndParams(string name, Dictionary<string, object> parameters)
	    {
	        return name + "_" + string.Join("_", parameters.Keys.ToArray());
	    }

        private void LoadTrackedOneTimeCalls()
        {
            // With no stored entry, the empty list from the field initializer is kept.
            if (BaconStorage.Exists(TrackedOneTimeCallsKey))
            {
                _trackedOneTimeCalls = BaconStorage.Load<List<string>>(TrackedOneTimeCallsKey);
            }
        }

        private void MarkOneTimeCallAsSent(string callId)
        {
            _trackedOneTimeCalls.Add(callId);
            BaconStorage.Save(TrackedOneTimeCallsKey, _trackedOneTimeCalls, false);
        }

        public void TrackFunnel(string stepName, object[] args = null)
		{
			var parameters = FunnelParameterAdder.AddParameters(stepName, args);
			Track("funnel", parameters);
		}

		/// <summary>
		/// Nothing is sent while the user is in FTUE. Afterwards the step name is the call id, so
		/// each step is sent once, whatever its args.
		/// </summary>
		public void TrackExtendedFunnel(string stepName, object[] args = null)
	    {
            if(UserController.IsFTUE())
            {
                return;
            }

	        var parameters = FunnelParameterAdder.AddParameters(stepName, args);
	        TrackOnce("funnel", parameters, stepName);
	    }

		public void TrackEvent(string name, params object[] args)
		{
			var parameters = EventParameterAdder.AddParameters(name, args);
			Track("event", parameters);
		}

		/// <summary>
		/// Both purchase overloads differ only in which source object the adder reads; both send
		/// under "purchases".
		/// </summary>
		public void TrackPurchase(ShopPurchase shopPurchase, PurchaseAction action)
		{
			var parameters = new Dictionary<string, object>();
			PurchaseParameterAdder.AddParameters(parameters, shopPurchase, action);
			Track("purchases", parameters);
		}

		public void TrackPurchase(OpenShopPayload openShopPayload, PurchaseAction action)
		{
			var parameters = new Dictionary<string, object>();
			PurchaseParameterAdder.AddParameters(parameters, openShopPayload, action);
			Track("purchases", parameters);
		}

		/// <summary>
		/// The empty default error message is handed to the adder unchanged, as with the
		/// ProductPayment overload.
		/// </summary>
		public void TrackPayment(PaymentAction action, string productId, string errorMessage = "")
		{
			var parameters = new Dictionary<string, object>();
			PaymentParameterAdder.AddParameters(parameters, action, productId, errorMessage);
			Track("pay_det", parameters);
		}

		public void TrackPayment(PaymentAction action, ProductPayment payment, string errorMessage = "")
		{
			var parameters = new Dictionary<string, object>();
			PaymentParameterAdder.AddParameters(parameters, action, payment, errorMessage);
			Track("pay_det", parameters);
		}

		public void TrackBiddingItem(BiddingTransferMarketPlayer transferMarketPlayer)
		{
			var parameters = BiddingParameterAdder.AddParameters(transferMarketPlayer);
			Track("transfer_market", parameters);
		}

		/// <summary>
		/// Premium hires go through the same bidding adder and event name as bidding items.
		/// </summary>
		public void TrackHire(PremiumTransferMarketPlayer transferMarketPlayer)
		{
			var parameters = BiddingParameterAdder.AddParameters(transferMarketPlayer);
			Track("transfer_market", parameters);
		}

		public void TrackSponsor(SponsorConfig sponsor, string action)
		{
			var parameters = SponsorParameterAdder.AddParameters(sponsor, action);
			Track("sponsor", parameters);
		}

		public void TrackCustomizations(CustomizationTrackingType type, int itemId)
		{
			var parameters = CustomizationParameterAdder.AddParameters(type, itemId);
			Track("clubcus", parameters);
		}

		/// <summary>
		/// The default of -1 is passed to the adder as is; this method does not interpret it.
		/// </summary>
		public void TrackCardUncovering(CardUsageAction action, int uncoveredCards = -1)
		{
			Dictionary<string, object> parameters = CardUsageParameterAdder.AddParameters(action, uncoveredCards);
			Track("ui", parameters);
		}

		/// <summary>
		/// Unlike the other methods, this one builds the dictionary itself: the "ui" key holds the
		/// view name beside the action.
		/// </summary>
		public void TrackUi(string inView, string action)
		{
			var dict = new Dictionary<string, object>();

			dict["ui"] = inView;
			dict["action"] = action;

			Track("ui", dict);
		}

		public void TrackReleasePlayer(TeamPlayerData teamPlayerData, string action, string source, int sellingPrice = 0)
		{
			var parameters = ReleasePlayerParameterAdder.AddParameters(teamPlayerData, action, source, sellingPrice);
			Track("ui", parameters);
		}

		public void TrackAppRating(ViewType type, AppRatingAction action)
		{
			var parameters = AppRatingParameterAdder.AddParameters(type, action);
			Track("ui", parameters);
		}

		public void TrackMultiStepTutorial(string name, int step, MultiStepTutorialAction action)
		{
			var parameters = MultiStepTutorialParameterAdder.AddParameters(name, step, action);
			Track("ui", parameters);
		}

		/// <summary>
		/// The severity is ignored, so every forwarded message is written at Debug.Log level with a
		/// "[Tracking] " prefix.
		/// </summary>
		private void OnLog(string message, SeverityId severity)
		{
			Debug.Log("[Tracking] " + message);
		}
	}
}
