/*
 * Builds a season-progression payload from the league-progression model and opens the season
 * progression view with it. CreateLeagueViewPayload copies the rewards, position and league
 * levels. It picks the header and description text keys according to whether the player was
 * promoted.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.UI.Progression;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class ShowLeagueProgression : PostCommand
    {
        [Inject]
        public ILeagueProgression LeagueProgression { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public IBackendRequestFactory BackendRequestFactory { get; set; }

        public override void Execute()
        {
            SeasonProgressionPayload payload = CreateLeagueViewPayload();
            // The view opens without the command being retained, so the command ends at once.
            ViewManager.OpenView(ViewType.season_progression, payload);
        }

        private SeasonProgressionPayload CreateLeagueViewPayload()
        {
            // Title and Description hold text keys, not display text. With HasBeenPromoted true
            // they are the "promoted" keys, otherwise the "ended" keys.
            return new SeasonProgressionPayload
            {
                Title = LeagueProgression.HasBeenPromoted ? 
                    "progression_popup_promoted_header" :
                    "progression_popup_ended_header",

                Description = LeagueProgression.HasBeenPromoted ?
                    "progression_popup_promoted_description" :
                    "progression_popup_ended_description",

                Rewards = LeagueProgression.Rewards,
                LeaguePosition = LeagueProgression.Position,
                HasBeenPromoted = LeagueProgression.HasBeenPromoted,

                OldLeagueLevel = LeagueProgression.OldLeagueLevel,
                NewLeagueLevel = LeagueProgression.NewLeagueLevel
            };
        }
    }

}
