/*
 * Keeps a per-category count of in-game notifications and raises one event whenever any count
 * changes. Each count is recomputed from an injected model, service, storage or live-match
 * observer. On construction it subscribes to model events and signals, then seeds most categories
 * by calling their update methods once. After that, updates arrive through those subscriptions.
 * Every write goes through SetNotificationCountForTypeTo, which stores the value in a shared
 * dictionary and fires OnGlobalNotificationCountDidChange only when the value differs. Callers
 * read the total or a single category's count, or zero a category directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsanor.RoadToGlory.Notification
{
    public class GameNotificationManager : IGameNotificationManager
    {
        /// <summary>
        /// Carries no arguments and fires once per category whose count actually changed, so
        /// listeners must query the counts themselves.
        /// </summary>
        public event Action OnGlobalNotificationCountDidChange;

        [Inject]
        public Models.IMatchScheduleFacade MatchScheduleFacade { get; set; }

        [Inject]
        public Util.ITimeUtil TimeUtil { get; set; }

        [Inject] 
        public Teams.IUserTeam UserTeam { get; set; }

        [Inject] 
        public Models.ISponsorModel SponsorModel { get; set; }
        
        [Inject] 
        public Service.ISponsorService SponsorService { get; set; }

        [Inject] 
        public Models.INewlyAddedPlayersModel NewlyAddedPlayersModel { get; set; }

        [Inject] 
        public Models.IUnopenedCardsModel UnopenedCardsModel { get; set; }

        [Inject]
        public Models.ICardModel CardModel { get; set; }
        
        [Inject] 
        public ScheduleChangedSignal ScheduleChanged { get; set; }

        [Inject] 
        public ViewedCustomizationSignal ViewedCustomizationSignal { get; set; }

        [Inject] 
        public LiveMatch.ILiveMatchObserver LiveMatchObserver { get; set; }

        [Inject]
        public Persistance.IBaconStorage BaconStorage { get; set; }
        
        /// <summary>
        /// A category gets a key only on its first write; readers treat a missing key as zero.
        /// </summary>
        readonly Dictionary<InGameNotification, int> NotificationsForType = new Dictionary<InGameNotification, int>();

        /// <summary>
        /// Injury, red-card and new-player counts are not seeded here, so they read as zero until
        /// their source event first fires.
        /// </summary>
        [PostConstruct]
        public void PostConstruct()
        {
            AddListeners();
            UpdateMatchNotifications();
            UpdateCollectableSponsors();
            UpdateViewedCustomizationScreen();
            UpdateSignedSponsors();
            UpdateNewlyAddedCards();
            UpdateLivematch();
            UpdatePurchasedFirstTransferPlayer();
        }

        void AddListeners()
        {
            ScheduleChanged.AddListener(UpdateMatchNotifications);
            UserTeam.OnTeamUpdate += UpdateInjuryNotifications;
            UserTeam.OnFormationSet += UpdateInjuryNotifications;
            UserTeam.OnFormationSet += UpdateRedCardedPlayersNotification;
            SponsorModel.OnSignedSponsorsDidChange += UpdateCollectableSponsors;
            SponsorModel.OnSignedSponsorsDidChange += UpdateSignedSponsors;
            NewlyAddedPlayersModel.OnChange += UpdateNewlyAddedPlayers;
            UnopenedCardsModel.OnAddedCardsToUncover += UpdateNewlyAddedCards;
            CardModel.OnCardsChanged += UpdateNewlyAddedCards;
            LiveMatchObserver.OnLiveMatchStarted += UpdateLivematchStarted;
            LiveMatchObserver.OnLiveMatchEnded += UpdateLivematchEnded;
            ViewedCustomizationSignal.AddListener(SetViewedCustomizationScreen);
        }

        void UpdateLivematch()
        {
            // Sets the initial state from the observer; afterwards the start and end events set
            // the value directly without asking the observer again.
            SetNotificationCountForTypeTo(InGameNotification.matches_watch_live, LiveMatchObserver.HasActiveLiveMatch() ? 1 : 0);
        }

        void UpdateLivematchStarted()
        {
            SetNotificationCountForTypeTo(InGameNotification.matches_watch_live, 1);
        }
        
        /// <summary>
        /// The schedule argument is ignored, so any end event clears the live-match count to zero.
        /// </summary>
        void UpdateLivematchEnded(Models.MatchSchedule matchSchedule)
        {
            SetNotificationCountForTypeTo(InGameNotification.matches_watch_live, 0);
        }

        void UpdateSignedSponsors()
        {
            SetNotificationCountForTypeTo(InGameNotification.management_unsigned_sponsor, SponsorModel.HasAnySponsorSigned() ? 0 : 1);
        }

        void UpdatePurchasedFirstTransferPlayer()
        {
            SetNotificationCountForTypeTo(InGameNotification.transfer_win_first, BaconStorage.HasUserWonAnyBidding ? 0 : 1);
        }

        void UpdateViewedCustomizationScreen()
        {
            // Only the presence of the key in storage decides the count, not its stored value.
            SetNotificationCountForTypeTo(InGameNotification.management_setup_customization, BaconStorage.Exists("viewed_customization_screen") ? 0 : 1);
        }

        void SetViewedCustomizationScreen()
        {
            // Zeroes the count in memory only; nothing in this class writes the storage key, so a
            // new instance decides again from storage.
            SetNotificationCountForTypeTo(InGameNotification.management_setup_customization, 0);
        }

        void UpdateNewlyAddedPlayers()
        {
            SetNotificationCountForTypeTo(InGameNotification.squad_player_new, NewlyAddedPlayersModel.GetPlayerIds().Count);
        }

        /// <summary>
        /// Called both when unopened cards are added and when the card collection changes; both
        /// paths recount from CardsToUncover.
        /// </summary>
        void UpdateNewlyAddedCards()
        {
            SetNotificationCountForTypeTo(InGameNotification.cards_new, UnopenedCardsModel.CardsToUncover.Count);
        }

        void UpdateCollectableSponsors()
        {
            var tokens = SponsorModel.GetCollectableOfType(Economy.EconomyType.tokens);
            var coins = SponsorModel.GetCollectableOfType(Economy.EconomyType.coins);
            // The count is capped at 1, whatever the amounts: for example, 0 tokens and 5 coins
            // gives 1, and 0 of both gives 0.
            var collectableSponsors = tokens > 0 || coins > 0;
            SetNotificationCountForTypeTo(InGameNotification.dashboard_collect_sponsor, !collectableSponsors ? 0 : 1);
        }

        void UpdateRedCardedPlayersNotification()
        {
            // Counts active players with at least one red card; the list is used only for its
            // Count.
            var redCardedPlayers = new List<Teams.TeamPlayerData>();
            foreach (var activePlayerData in UserTeam.ActivePlayerData())
            {
                if (activePlayerData.redCards > 0)
                    redCardedPlayers.Add(activePlayerData);
            }

            SetNotificationCountForTypeTo(InGameNotification.squad_player_red_carded, redCardedPlayers.Count);
        }

        void UpdateMatchNotifications()
        {
            var schedules = MatchScheduleFacade.MatchProvider.GetSchedules();
            // A result waits to be viewed once its match is played and not yet marked viewed.
            var matchesToViewResult = schedules.Count(x => x.isPlayed && !x.isViewed);
            SetNotificationCountForTypeTo(InGameNotification.matches_view_result, matchesToViewResult);
            var matchesToPrepare = schedules.Count(x => x.IsPreparable(TimeUtil.CurrentTime) && !x.IsPrepared);
            var hasPreparedPraticeMatch = MatchScheduleFacade.MatchProvider.HasScheduledPracticeMatch();
            // Max means a scheduled practice match never adds to the count. With 0 preparable
            // matches and a practice match the count is 1; with 3 preparable matches it is 3
            // either way.
            SetNotificationCountForTypeTo(InGameNotification.matches_prepare, Math.Max(matchesToPrepare, !hasPreparedPraticeMatch ? 0 : 1));
            
        }

        void UpdateInjuryNotifications()
        {
            var injuriesInFormation = UserTeam.ActiveInjuredPlayerCount;
            SetNotificationCountForTypeTo(InGameNotification.squad_player_injured, injuriesInFormation);
        }

        public bool HasAnyNotification()
        {
            // Returns on the first positive count; an empty dictionary returns false.
            foreach (var item in NotificationsForType)
            {
                if (item.Value > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public int GetGlobalNotificationCount()
        {
            int count = 0;
            // Sums every stored count, so an empty dictionary gives 0.
            foreach (var item in NotificationsForType.Values)
            {
                count += item;
            }
            return count;
        }

        public int GetNotificationCountForType(InGameNotification type)
        {
            int result = 0;
            // An unknown category returns 0 instead of throwing.
            if (NotificationsForType.ContainsKey(type))
            {
                result = NotificationsForType[type];
            }
            return result;
        }

        public bool HasNotification(InGameNotification type)
        {
            return GetNotificationCountForType(type) > 0;
        }   
        
        public void ResetNotificationCountForType(InGameNotification type)
        {
            SetNotificationCountForTypeTo(type, 0);
        }

        public void SetNotificationCountForTypeTo(InGameNotification type, int count)
        {
            // A first write creates the entry at 0, so setting a new category to 0 stores the key
            // without firing the event, while setting it to 3 fires once.
            if(!NotificationsForType.ContainsKey(type))
            {
                NotificationsForType[type] = 0;
            }

            if (NotificationsForType[type] != count)
            {
                NotificationsForType[type] = count;
                DispatchGlobalCountDidChange();
            }
        }

        private void DispatchGlobalCountDidChange()
        {
            // Skips dispatch when there are no subscribers, avoiding a null invocation.
            if(OnGlobalNotificationCountDidChange != null)
            {
                OnGlobalNotificationCountDidChange();
            }
        }
    }
}
