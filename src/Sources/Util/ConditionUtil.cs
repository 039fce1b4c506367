/*
 * Predicts a player's condition by alternating rest recovery between match dates with condition
 * used in each match. It also estimates how many condition packs would refill a team. Rest adds
 * CONDITION_DAILY_REST pro rata to the time elapsed, with each gap capped at one day and the
 * result capped at 100. Usage is the product of the current league's competition multiplier, a
 * tempo modifier, the player's age multiplier and the tactic multiplier for their formation
 * position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Util
{

    public class ConditionUtil : IConditionUtil
    {
        /// <summary>
        /// NotSet is costed the same as Low.
        /// </summary>
        private readonly Dictionary<MatchTempoIntensity, float> _tempoModifiers = new Dictionary<MatchTempoIntensity, float>
        {
            {MatchTempoIntensity.NotSet, Constants.CONDITION_USAGE_LOW},
            {MatchTempoIntensity.Low, Constants.CONDITION_USAGE_LOW},
            {MatchTempoIntensity.Medium, Constants.CONDITION_USAGE_MEDIUM},
            {MatchTempoIntensity.High, Constants.CONDITION_USAGE_HIGH}
        };

        [Inject]
        public ISchedulingUtil schedulingUtil { get; set; }

        [Inject]
        public ILeagueConfigsModel LeagueConfigsModel { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public ITacticConditionMultipliers TacticConditionMultipliers { get; set; }

        /// <summary>
        /// Walks the matches from the last played game onward, resting from the previous date to
        /// each match date and then subtracting usage. Only the final entry uses selectedTeamTempo;
        /// earlier ones use their own scheduled tempo. The result is the condition after the final
        /// match's usage, never below 0.
        /// </summary>
        public float PredictConditionForMatch(TeamPlayerData teamPlayerData, MatchSchedule target, MatchTempoIntensity selectedTeamTempo)
        {
            var matches = schedulingUtil.GetAllMatchesFromLastPlayedGameTo(target);
            var count = matches.Count;
            var condition = teamPlayerData.condition;
            var lastDate = schedulingUtil.GetLastPlayedGameTime();

            for (var i = 0; i < count; ++i)
            {
                var match = matches[i];
                var predictedCondition = CalculateConditionAfterRest(condition, lastDate, match.matchDate);
                var tempoIntensity = i + 1 == count ? selectedTeamTempo : match.TempoIntensity;
                var usage = CalculateConditionUse(teamPlayerData, match.CompetitionType, tempoIntensity);

                condition = Math.Max(predictedCondition - usage, 0);
                lastDate = match.matchDate;
            }

            return condition;
        }

        /// <summary>
        /// Only rest is applied here, with no match usage subtracted.
        /// </summary>
        public float PredictConditionForNextMatch(TeamPlayerData teamPlayerData)
        {
            var from = schedulingUtil.GetLastPlayedGameTime();
            var to = schedulingUtil.GetNextGameTime();
            return CalculateConditionAfterRest(teamPlayerData.condition, from, to);
        }

        public float CalculateConditionUse(TeamPlayerData player, CompetitionType competitionType, MatchTempoIntensity tempoIntensity)
        {
            var position = UserTeam.GetPlayerPositionInFormation(player);
            var conditionMultiplierForSelectedTactic = TacticConditionMultipliers.GetConditionMultiplierForSelectedTactic(position);
            var matchvalue = GetMatchTypeModifier(competitionType);
            var tempoValue = _tempoModifiers[tempoIntensity];
            var age = player.ageData.conditionMultiplier;
            return matchvalue*tempoValue*age*conditionMultiplierForSelectedTactic;
        }

        /// <summary>
        /// Worked example with a rest amount of 50 and a discount of 1: a summed deficit of 120
        /// gives 2.4, which rounds up to 3 packs. An empty team gives 0.
        /// </summary>
        public int RequiredNumberOfConditionPacksForTeam(IList<TeamPlayerData> team)
        {
            var amount = 0f;

            foreach (var player in team)
            {
                var condition = PredictConditionForNextMatch(player);
                amount += Constants.PLAYER_MAX_CONDITION - condition;
            }

            return Mathf.CeilToInt(amount / Constants.CONDITION_TOKEN_RESTAMOUNT * Constants.CONDITION_RESET_DISCOUNT);
        }

        private float CalculateConditionAfterRest(float initialCondition, DateTime from, DateTime to)
        {
            var since = to.Subtract(from);
            // Gaps longer than a day restore no more than one day's worth.
            if (since >= TimeSpan.FromDays(1)) since = TimeSpan.FromDays(1);

            // A 12-hour gap is 43200 of 86400 seconds, restoring half of CONDITION_DAILY_REST.
            var toRestore = Constants.CONDITION_DAILY_REST*(float) since.TotalSeconds/86400f;
            var restoredCondition = initialCondition + toRestore;

            restoredCondition = Math.Min(100, restoredCondition);
            return restoredCondition;
        }

        private int GetMatchTypeModifier(CompetitionType competitionType)
        {
            var consitionMultipliers = LeagueConfigsModel.GetConfigForCurrentLeague().ConditionMultipliers;

            if (consitionMultipliers.ContainsKey(competitionType))
            {
                return consitionMultipliers[competitionType];
            }

            // A competition type missing from the league config gives 0, which makes
            // CalculateConditionUse return 0 usage for that match.
            return 0;
        }
    }
}
