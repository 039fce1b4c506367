/*
 * Fills match list cells from their MatchSchedule: teams and emblems, competition label, localized
 * preparation labels, kickoff time or next-match countdown, next-match header and state indicator.
 * The footer is only shown for prepared upcoming matches. Render attaches a schedule to a cell and
 * records the cell, while Refresh redraws a cell from the schedule it already holds. The record
 * lets live match start and end events redraw the affected cell, and a cell leaves it when the
 * asset pool takes back an object from the Matches/MatchListCell path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.LiveMatch;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI.Matches.MatchList;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.UI
{
    public class MatchListTableCellRenderer : IMatchListTableCellRenderer
    {
        [Inject] public ITimeUtil TimeUtil { get; set; }
        [Inject] public ILocalizationService LocalizationService { get; set; }
        [Inject] public IAssetsCache AssetsCache { get; set; }
        [Inject] public IAssetPool AssetPool { get; set; }
        [Inject] public IMatchStateIndicatorRenderer MatchStateIndicatorRenderer { get; set; }
        [Inject] public IEmblemDataModel EmblemDataModel { get; set; }
        [Inject] public IMatchScheduleFacade MatchSchedule { get; set; }
        [Inject] public IUserController UserController { get; set; }
        [Inject] public IAmateurLeagueModel AmateurLeagueModel { get; set; }
        [Inject] public ITeamsModel Teams { get; set; }
        [Inject] public ILiveMatchObserverFacade LiveMatchObserverFacade { get; set; }

        /// <summary>
        /// Cells that received a schedule through Render; each is added only once, and pooled ones
        /// are removed by HandleAssetReturnedToPool.
        /// </summary>
        private List<MatchListTableCell> _allRenderedCells;

        /// <summary>
        /// Runs after injection, since the event hookups need the injected observer and asset pool.
        /// </summary>
        [PostConstruct]
        public void Initialize()
        {
            _allRenderedCells = new List<MatchListTableCell>();
            LiveMatchObserverFacade.Get().OnLiveMatchStarted += HandleLiveMatchStarted;
            LiveMatchObserverFacade.Get().OnLiveMatchEnded += HandleLiveMatchEnded;
            AssetPool.OnAssetReturnedToPool += HandleAssetReturnedToPool;
        }

        public void Render(MatchSchedule matchSchedule, MatchListTableCell cell, bool forceShowResult = false)
        {
            // A null schedule leaves the cell untouched and unrecorded.
            if (matchSchedule == null)
            {
                return;
            }

            cell.MatchSchedule = matchSchedule;

            if (!_allRenderedCells.Contains(cell))
            {
                _allRenderedCells.Add(cell);
            }

            Refresh(cell, forceShowResult);
        }

        public void Refresh(MatchListTableCell cell, bool forceShowResult = false)
        {
            if (cell == null)
            {
                return;
            }

            // Footers are hidden first so that only RenderUpcomingPreparedMatch shows them again;
            // the state indicator is drawn last.
            HideAllFooters(cell);
            RenderCompetitionType(cell);
            RenderTeams(cell);
            RenderUsersMatchSetup(cell);
            RenderNextMatchHeader(cell);
            RenderMatchTime(cell);
            RenderMatchStateIndicator(cell, forceShowResult);
        }
        
        private void HandleAssetReturnedToPool(string path, GameObject gameObject)
        {
            // Only match list cells are tracked, so other pooled assets are ignored.
            if (!string.Equals(path, "Matches/MatchListCell")) {
                return;
            }
            
            var cell = gameObject.GetComponent<MatchListTableCell>();
            _allRenderedCells.Remove(cell);
        }

        private void HandleLiveMatchEnded(MatchSchedule matchSchedule)
        {
            // GetRenderedCell returns null if no recorded cell shows this match, and Refresh then
            // returns early.
            var cell = GetRenderedCell(matchSchedule);
            Refresh(cell);
        }
        
        private MatchListTableCell GetRenderedCell(MatchSchedule matchSchedule)
        {
            return _allRenderedCells.FirstOrDefault((matchListTableCell) => string.Equals(matchSchedule.MatchID, matchListTableCell.MatchID));
        }

        private void HandleLiveMatchStarted()
        {
            var matchSchedule = LiveMatchObserverFacade.Get().ActiveLiveMatchSchedule;
            
            var cell = GetRenderedCell(matchSchedule);
            if (cell != null)
            {
                Refresh(cell);
            }
        }

        private bool isMatchLive(MatchSchedule matchSchedule)
        {
            MatchSchedule liveMatch = LiveMatchObserverFacade.Get().ActiveLiveMatchSchedule;

            return liveMatch != null && string.Equals(liveMatch.MatchID, matchSchedule.MatchID);
        }

        /// <summary>
        /// Branches are checked in order and the first that holds wins: played and viewed (or
        /// forced) results, FTUE, live, played but not viewed, preparable and prepared, preparable
        /// but unprepared, and otherwise future. For example, during FTUE a played match not yet
        /// viewed gets the FTUE rendering, not view results.
        /// </summary>
        private void RenderMatchStateIndicator(MatchListTableCell cell, bool forceShowResult)
        {
            if(IsMatchPlayedAndViewed(cell.MatchSchedule) || forceShowResult)
            {
                MatchStateIndicatorRenderer.RenderPlayedMatch(cell.MatchSchedule, cell.MatchStateIndicator);
            }
            else if (UserController.IsFTUE())
            {
                MatchStateIndicatorRenderer.RenderFTUEMatch(cell.MatchSchedule, cell.MatchStateIndicator);
            }
            else if (isMatchLive(cell.MatchSchedule))
            {
                MatchStateIndicatorRenderer.RenderLiveMatch(cell.MatchStateIndicator);
            }
            else if (cell.MatchSchedule.isPlayed && !cell.MatchSchedule.isViewed)
            {
                MatchStateIndicatorRenderer.RenderViewResults(cell.MatchStateIndicator);
            }
            else if (cell.MatchSchedule.IsPreparable(TimeUtil.CurrentTime) && cell.MatchSchedule.IsPrepared)
            {
                RenderUpcomingPreparedMatch(cell);
            }
            else if (cell.MatchSchedule.IsPreparable(TimeUtil.CurrentTime) && !cell.MatchSchedule.IsPrepared)
            {
                MatchStateIndicatorRenderer.RenderPrepareMatch(cell.MatchStateIndicator);
            }
            else 
            {
                MatchStateIndicatorRenderer.RenderFutureMatch(cell.MatchStateIndicator);
            }
        }

        private bool IsMatchPlayedAndViewed(MatchSchedule matchSchedule)
        {
            return matchSchedule.isPlayed && matchSchedule.isViewed;
        }

        private void RenderNextMatchHeader(MatchListTableCell cell)
        {
            // The header is never shown during FTUE.
            bool showNextMatchHeader = IsNextMatch(cell.MatchSchedule) && !UserController.IsFTUE();
            ShowNextMatchHeader(cell, showNextMatchHeader);
        }

        private void RenderMatchTime(MatchListTableCell cell)
        {
            // The default text is the local kickoff time; FTUE clears the field instead.
            var timeOfMatch = cell.MatchSchedule.matchDate.ToLocalTime().ToShortTimeString();

            if (UserController.IsFTUE())
            {
                cell.time.text = String.Empty;
            }
            else
            {
                if (IsNextMatch(cell.MatchSchedule))
                {
                    var timeUntilMatch = cell.MatchSchedule.matchDate - TimeUtil.CurrentTime;

                    // At 45 min 30 s before kickoff, Minutes is 45 for time_match_soon. Under one
                    // minute, including a kickoff already passed, time_match_very_soon is used. An
                    // hour or more keeps the clock time.
                    if (timeUntilMatch < TimeSpan.FromMinutes(1))
                    {
                        timeOfMatch =
                            LocalizationService.GetText("time_match_very_soon");
                    }
                    else if (timeUntilMatch < TimeSpan.FromHours(1))
                    {
                        timeOfMatch = LocalizationService.GetText("time_match_soon", timeUntilMatch.Minutes);
                    }

                    cell.time.text =
                        LocalizationService.GetText("dashboard_nextmatch") + ": <b>" + timeOfMatch + "</b>";
                } else
                {
                    cell.time.text = timeOfMatch;
                }
            }
        }

        private bool IsNextMatch(MatchSchedule matchSchedule)
        {
            // The provider is queried with CompetitionType.none; a null result means no cell
            // counts as the next match.
            var nextUpcomingMatchSchedule = MatchSchedule.MatchProvider.GetNextUpcomingMatch(CompetitionType.none);

            bool isNextMatch = nextUpcomingMatchSchedule != null &&
                               matchSchedule.MatchID == nextUpcomingMatchSchedule.MatchID;
            return isNextMatch;
        }

        private void RenderCompetitionType(MatchListTableCell cell)
        {
            cell.league.text = LocalizationService.GetText(cell.MatchSchedule.CompetitionType.LocalizationKey()).ToUpper();
        }

        private void RenderTeams(MatchListTableCell cell)
        {
            cell.homeTeamIcon.sprite = EmblemDataModel.GetEmblem(cell.MatchSchedule.HomeTeam.CustomizationData.EmblemId);
            cell.awayTeamIcon.sprite = EmblemDataModel.GetEmblem(cell.MatchSchedule.AwayTeam.CustomizationData.EmblemId);

            cell.awayTeamName.text = cell.MatchSchedule.AwayTeam.name;
            cell.homeTeamName.text = cell.MatchSchedule.HomeTeam.name;
        }

        private void RenderUsersMatchSetup(MatchListTableCell cell)
        {
            cell.marking.text = LocalizationService.GetText("general_preparationstatus_markopponent");
            cell.tackling.text = LocalizationService.GetText("general_preparationstatus_tackling");
            cell.teamTempo.text = LocalizationService.GetText("general_preparationstatus_tempo");
        }

        private void ShowNextMatchHeader(MatchListTableCell cell, bool show)
        {
            cell.nextMatchHeader.gameObject.SetActive(show);

            // Both branches set the colours because pooled cells are reused: header cells get
            // white time and league text, others Constants.HEADER_GREY.
            if (show)
            {
                cell.time.color = Color.white;
                cell.league.color = Color.white;
            }
            else
            {
                cell.time.color = Constants.HEADER_GREY;
                cell.league.color = Constants.HEADER_GREY;
            }
        }

        private void RenderUpcomingPreparedMatch(MatchListTableCell cell)
        {
            MatchStateIndicatorRenderer.RenderPreparedMatch(cell.MatchStateIndicator);
            
            // Soft tackling maps to the soft icon, Normal to the medium icon and any other style
            // to the high icon. Tempo maps Low, Medium and anything else the same way, sharing the
            // medium and high icons.
            cell.tackleIcon.sprite = AssetsCache.GetSpriteByName(
                cell.MatchSchedule.TacklingStyle == MatchTacklingStyle.Soft
                    ? MatchListTableCell.INDICATOR_TACKLING_LOW
                    : cell.MatchSchedule.TacklingStyle == MatchTacklingStyle.Normal
                        ? MatchListTableCell.INDICATOR_MED
                        : MatchListTableCell.INDICATOR_HIGH
            );
            
            cell.tempoIcon.sprite = AssetsCache.GetSpriteByName(
                cell.MatchSchedule.TempoIntensity == MatchTempoIntensity.Low
                    ? MatchListTableCell.INDICATOR_TEMPO_LOW
                    : cell.MatchSchedule.TempoIntensity == MatchTempoIntensity.Medium
                        ? MatchListTableCell.INDICATOR_MED
                        : MatchListTableCell.INDICATOR_HIGH
            );

            ShowFooterContainer(cell);
        }
        
        private void ShowFooterContainer(MatchListTableCell cell)
        {
            cell.ShowFooter(true);
        }

        private void HideAllFooters(MatchListTableCell cell)
        {
            cell.ShowFooter(false);
        }
    }
}
