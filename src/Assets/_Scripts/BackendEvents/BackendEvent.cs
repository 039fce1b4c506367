using LitJson;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Net.Http;
using Object = System.Object;

namespace Alsanor.RoadToGlory.BackendEvents
{
    public class CheatLeaguePromotionEvent : global::strange.extensions.command.impl.Command
    {
        [Inject]
        public bool GotPromoted { get; set; }

        [Inject]
        public IBackendEventService BackendEventService { get; set; }

        [Inject]
        public Alsanor.RoadToGlory.User.IUserController UserController { get; set; }

        [Inject]
        public ScheduleChangedSignal ScheduleChangedSignal { get; set; }

        public override void Execute()
        {
            int fromLevel = UserController.LeagueLevel;
            int toLevel = !GotPromoted ? UserController.LeagueLevel : UserController.LeagueLevel + 1;
            
			BackendEventService.HandleEvents(
				new BackendEvent
				{
					BackendEventType = BackendEventType.league_progression,
					Id = "cheat_event",
					JsonData = CreateEventPayload(fromLevel, toLevel)
				}
			);

			ScheduleChangedSignal.Dispatch();
        }

        JsonData CreateEventPayload(int fromLevel, int toLevel)
        {
			string rewardType = UnityEngine.Random.value > 0.5f ? "training_cards" : "tokens";

            string rewardsJson = @"
                {
                   'tokens' : 30,
                  'coins' : 85000,
                  'bonus' : {
                    'type' : '" + rewardType + @"',
                    'amount' : 50
                    }
                }";

			int position = (int)(UnityEngine.Random.value * 13) + 1;

            string payload = @"{
                'season_number': 1,
               'position': " + position + @",
               'previous_level': " + fromLevel + @",
               'current_level': " + toLevel + @",

                'rewards' : " + rewardsJson + @"
                }";

            return JsonMapper.ToObject(payload);
        }
    }

    public class ConsumeBackendEvent : PostCommand
    {
        [Inject]
        public string BackendEventId { get; set; }

        [Inject]
        public System.Action OnSuccess { get; set; }

        [Inject]
        public System.Action OnFail { get; set; }

        public override void Execute()
        {
            Retain();

            BackendRequest request = RequestFactory.ConsumeEvent(BackendEventId);
            Service.SendRequest(request,
                delegate(IBackendResponse response)
                {
                    OnSuccess.Invoke ();
                    Release();
                },
                delegate(BackendException error)
                {
                    OnFail.Invoke();
                    Fail();
                });
        }
    }
}
