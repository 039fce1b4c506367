/*
 * For every match stored in the amateur league, overwrites the home team with the current user's
 * ID, name, emblem, jerseys and active players, then asks the match scheduler to create schedules.
 * Schedule creation runs only after every match has been rewritten. The league model is changed in
 * place, and nothing is persisted here.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Commands
{
    public class ChangePlaceHoldersInAmateurLeague : strange.extensions.command.impl.Command
    {
        [Inject]
        public IAmateurLeagueModel AmateurLeague
        {
            get;
            set;
        }


        [Inject]
        public IAmateurMatchScheduler AmateurMatchScheduler
        {
            get;
            set;
        }


        [Inject]
        public IUserController UserController
        {
            get;
            set;
        }


        [Inject]
        public IUserCustomizationData UserCustomizationData
        {
            get;
            set;
        }


        [Inject]
        public IUserTeam UserTeam
        {
            get;
            set;
        }


        public override void Execute()
        {
            // replace placeholders in amateur league
            foreach (var amateurMatchData in AmateurLeague.Matches.Values)
            {
                ReplacePlaceholders(amateurMatchData.PostMatchData.match);
            }
            // Runs after the loop so that the scheduler only ever sees matches that already carry
            // the user's data.
            AmateurMatchScheduler.CreateSchedules();
        }


        /// <summary>
        /// Only the home team is touched, and the away side keeps whatever the match already held.
        /// </summary>
        private void ReplacePlaceholders(MatchVO match)
        {
            match.homeTeam.ID = UserController.userID;
            match.homeTeam.name = UserController.userName;
            match.homeTeam.CustomizationData.EmblemId = UserCustomizationData.EmblemId;
            match.homeTeam.CustomizationData.HomeJerseyId = UserCustomizationData.HomeJerseyId;
            match.homeTeam.CustomizationData.AwayJerseyId = UserCustomizationData.AwayJerseyId;
            // Replaces the whole player list with the user's current active players rather than
            // merging into the old list.
            match.homeTeam.players = UserTeam.ActivePlayersVo();
        }
    }
}
