/*
 * Builds a scrolling timeline of a match from pooled cells: a kickoff whistle, one row for each
 * goal, yellow card or red card, and an end whistle. RenderPostMatchHistory does this in one pass
 * over a finished match's history. Alternatively a caller can add rows one at a time with
 * SetTeams, AddWhistleToTimeline and ProcessGameEvent. SetTeams must run before events are added,
 * because each row's text comes from a player in the stored team. Every cell taken from AssetPool
 * is recorded in _cells and handed back to the pool when the view is about to disappear.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;
using UnityEngine;

namespace Alsanor.RoadToGlory.Mediators
{
    public class MatchTimelineMediator : Mediator<MatchTimelineView>
    {
        [Inject] public IAssetPool AssetPool { get; set; }
        [Inject] public IAssetsCache AssetsCache { get; set; }
        [Inject] public IPlayerFinder PlayerFinder { get; set; }

        private Team _homeTeam;
        private Team _awayTeam;
        /// <summary>
        /// Every cell taken from the pool, whistles included, so that each can be returned.
        /// </summary>
        private readonly List<MonoBehaviour> _cells = new List<MonoBehaviour>();

        public override void OnViewWillDisappear()
        {
            ReturnCellsToPool();
        }

        public void SetTeams(Team home, Team away)
        {
            _awayTeam = away;
            _homeTeam = home;

            view.HomeTeamLabel.text = _homeTeam.name;
            view.AwayTeamLabel.text = _awayTeam.name;
        }

        public void RenderPostMatchHistory(PostMatchVO postMatchVo)
        {
            SetTeams(postMatchVo.match.homeTeam, postMatchVo.match.awayTeam);

            // The kickoff whistle gets isFirst true; the end whistle keeps the default false.
            AddWhistleToTimeline(localization.GetText("timeline_kickoff"), true);

            foreach (GameEvent gameEvent in postMatchVo.SimulationResults.history)
            {
                if (IsSupportedEvent(gameEvent.GameEventType))
                {
                    AddEventToTimeline(gameEvent);
                }
            }

            AddWhistleToTimeline(localization.GetText("timeline_match_ended"));
        }

        public void AddWhistleToTimeline(string whistleLabel, bool isFirst = false)
        {
            string path = "Matches/Timeline/MatchTimelineWhistle";
            MatchTimelineWhistleCell cell = AssetPool.GetFromPool(path).GetComponent<MatchTimelineWhistleCell>();
            _cells.Add(cell);
            cell.Setup(whistleLabel, isFirst);
            view.AddToTimeline(cell.transform);
        }

        public void ProcessGameEvent(GameEvent gameEvent)
        {
            if (IsSupportedEvent(gameEvent.GameEventType))
            {
                AddEventToTimeline(gameEvent);
            }
        }

        private void AddEventToTimeline(GameEvent gameEvent)
        {
            MatchTimelineEventCell cell = GetCellForEvent(gameEvent);
            Sprite icon = GetIconForEvent(gameEvent);
            string eventMessage = GetEventMessage(gameEvent);
            // Minute text gets an apostrophe suffix, e.g. 73 becomes "73'".
            string eventMinute = gameEvent.Minute + "'";

            cell.Setup(eventMessage, eventMinute, icon);
            view.AddToTimeline(cell.transform);
        }

        /// <summary>
        /// Events of any other type are skipped without a row.
        /// </summary>
        private static bool IsSupportedEvent(GameEventType type)
        {
            return type == GameEventType.Goal
                   || type == GameEventType.YellowCard
                   || type == GameEventType.RedCard;
        }

        private string GetEventMessage(GameEvent gameEvent)
        {
            Team team = gameEvent.IsHomeTeam ? _homeTeam : _awayTeam;
            // The row shows the name of the player nearest to the event's formation position,
            // searched in the side chosen by IsHomeTeam.
            PlayerVO player = PlayerFinder.FindClosestPlayerFromFormationPosition(team.players, gameEvent.PlayerPosition);
            return player.name;
        }

        private MatchTimelineEventCell GetCellForEvent(GameEvent gameEvent)
        {
            // Home and away events use different prefabs, one for each side of the timeline.
            string path = gameEvent.IsHomeTeam
                    ? "Matches/Timeline/MatchTimelineHomeCell"
                    : "Matches/Timeline/MatchTimelineAwayCell";

            MatchTimelineEventCell cell = AssetPool.GetFromPool(path).GetComponent<MatchTimelineEventCell>();
            _cells.Add(cell);
            return cell;
        }

        private Sprite GetIconForEvent(GameEvent gameEvent)
        {
            Sprite sprite = null;

            switch (gameEvent.GameEventType)
            {
                case GameEventType.Goal:
                    sprite = AssetsCache.GetSpriteByName("icon_timeline_goal");
                    break;
                case GameEventType.YellowCard:
                    sprite = AssetsCache.GetSpriteByName("icon_timeline_card_yellow");
                    break;
                case GameEventType.RedCard:
                    sprite = AssetsCache.GetSpriteByName("icon_timeline_card_red");
                    break;
            }

            return sprite;
        }

        private void ReturnCellsToPool()
        {
            // Each cell's GameObject goes back to the pool, then the list is cleared so that a
            // second call returns nothing twice.
            _cells.ForEach(x => AssetPool.ReturnToPool(x.gameObject));
            _cells.Clear();
        }
    }
}
