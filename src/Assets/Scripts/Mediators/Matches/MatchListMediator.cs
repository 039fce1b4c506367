/*
 * Drives the match list screen. When the view is about to appear, it builds one date separator
 * plus the match cells for each calendar date from the schedule provider, sets up the practice
 * match button, subscribes to schedule, match and live match events, and refreshes the cell of any
 * live match. The lists matchListCells and seperatorCells are the shared state: every reload and
 * the disappear path empty them and return their objects to the asset pool. AddListeners and
 * RemoveListeners must therefore stay paired across appear and disappear. While a practice match
 * is scheduled, Tick updates the button's countdown. Clicking a cell dispatches ShowMatchSignal
 * unless the match is blocked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.LiveMatch;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Notification;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    /// <summary>
    ///     Mediator for the MatchList Screen.
    ///     Displays the scheduled matches grouped by date and the practice match button.
    ///     Starting a match is triggered by selecting a match from the list.
    /// </summary>
    /// <seealso cref="Mediator" />
    /// <seealso cref="ITickable" />
    public class MatchListMediator : Mediator<MatchListView>, ITickable
    {
        /// <summary>
        /// Match cells in the order they were added, one per schedule; UpdateNextOfTableCell relies
        /// on this order to find the cell that follows a given one.
        /// </summary>
        private readonly List<MatchListTableCell> matchListCells = new List<MatchListTableCell>();
        /// <summary>
        /// Date separators built by AddSeperatorCellToView; they are also handed to the tutorial
        /// and searched for the one flagged isToday when scrolling.
        /// </summary>
        private List<MatchListSeperator> seperatorCells = new List<MatchListSeperator>();
        
        [Inject] public MatchPlayedSignal matchPlayed { get; set; }
        [Inject] public ScheduleChangedSignal ScheduleChanged { get; set; }
        [Inject] public IAssetPool assetPool { get; set; }
        [Inject] public IUserController UserController { get; set; }
        [Inject] public ITimeUtil TimeUtil { get; set; }
        [Inject] public IGameNotificationManager gameNotificationManager { get; set; }
        [Inject] public ILocalizationService localizationService { get; set; }
        [Inject] public ITrackingService trackingService { get; set; }
        [Inject] public IMatchScheduleFacade scheduleFacade { get; set; }
        [Inject] public IMatchListFactory matchFactory { get; set; }
        [Inject] public IAssetsCache assetsCache { get; set; }
        [Inject] public IMatchListTableCellRenderer MatchListTableCellRenderer { get; set; }
        [Inject] public ILiveMatchObserverFacade LiveMatchObserver { get; set; }
        [Inject] public IMatchScheduleFacade MatchScheduleFacade { get; set; }
        [Inject] public ITaskManager TaskManager { get; set; }
        [Inject] public IAmateurLeagueModel AmateurLeague { get; set; }
        [Inject] public ShowMatchSignal ShowMatchSignal { get; set; }
        [Inject] public ITickEngine TickEngine { get; set; }
        [Inject] public IMatchListTutorial MatchListTutorial { get; set; }
        [Inject] public JoinProcessCompletedSignal JoinProcessCompletedSignal { get; set; }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            DispatchViewTypeChange(ViewType.matches);
            
            // The list must exist before the live match refresh and the tutorial below, since both
            // look up cells in matchListCells.
            SetupMatchList();
            SetupScheduleButton();
            AddListeners();
            
            if (LiveMatchObserver.Get().HasActiveLiveMatch())
            {
                RenderLiveMatch(LiveMatchObserver.Get().ActiveLiveMatch);
            }

            ShowExtendedTutorial();
        }

        private void ShowExtendedTutorial()
        {
            // The tutorial is only shown outside FTUE; it runs on appear and again whenever
            // JoinProcessCompletedSignal fires, receiving the current cell lists.
            if (!UserController.IsFTUE())
            {
                MatchListTutorial.ShowTutorial(matchListCells, seperatorCells);
            }
        }

        public override void OnViewRendered()
        {
            // A non-null payload asks for a scroll to today's separator once layout is done; it is
            // cleared afterwards so later renders of this view do not scroll again.
            if (payload != null)
            {
                NavigateToProperCell();
                SetPayload(null);
            }
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();

            // Removing the tick first stops Tick from writing to the view after the screen goes
            // away; ClearMatchList then unhooks and pools every cell.
            RemoveTick();
            ClearMatchList();
            RemoveListeners();
        }

        /// <summary>
        /// Represents the EventHandler that tries to re-render the ended match, if it is visible in the list.
        /// It is registered to the live match observer's OnLiveMatchEnded event.
        /// </summary>
        private void HandleLiveMatchEnded(MatchSchedule matchSchedule)
        {
            // Find returns null when the ended match is not in the list; Refresh returns early on
            // a null cell, so no check is needed here.
            MatchListTableCell cell =
                matchListCells.Find(x => (x.MatchID == matchSchedule.MatchID));
            MatchListTableCellRenderer.Refresh(cell);
        }

        /// <summary>
        /// Represents the EventHandler that tries to render the currently active live match, if it is visible in the list.
        /// </summary>
        private void HandleLiveMatchStarted()
        {
            var liveMatch = LiveMatchObserver.Get().ActiveLiveMatch;
            RenderLiveMatch(liveMatch);
        }

        private void RenderLiveMatch(PostMatchVO match)
        {
            var cell = matchListCells.Find(x => (x.MatchID == match.match.matchId));
            if (cell != null)
            {
                MatchListTableCellRenderer.Refresh(cell);
                // The following cell is re-rendered too, because the renderer derives the
                // next-match header and time text from the provider's next upcoming match, which
                // can change once this match goes live.
                UpdateNextOfTableCell(cell);
            }
        }

        private void UpdateNextOfTableCell(MatchListTableCell cell)
        {
            var index = matchListCells.FindIndex(x => (x.MatchID == cell.MatchID));
            // FindIndex yields -1 for an unknown ID; with 5 cells, index 4 has no next cell, while
            // index 3 re-renders the cell at index 4.
            var hasNextOfTableCell = index != -1 && (index + 1 < matchListCells.Count);

            if (hasNextOfTableCell)
            {
                var nextOfTableCell = matchListCells[index + 1];
                var schedule = MatchScheduleFacade.MatchProvider.GetScheduleByID(nextOfTableCell.MatchID);
                MatchListTableCellRenderer.Render(schedule, nextOfTableCell);
            }
        }

        private void AddListeners()
        {
            view.schedulePracticeMatchButton.onClick.AddListener(SchedulePracticeMatchClickHandler);
            matchPlayed.AddListener(HandleMatchFinished);
            scheduleFacade.OnProviderChanged += HandleProviderChange;
            LiveMatchObserver.Get().OnLiveMatchStarted += HandleLiveMatchStarted;
            LiveMatchObserver.Get().OnLiveMatchEnded += HandleLiveMatchEnded;
            // A schedule change rebuilds the whole list rather than patching individual cells.
            ScheduleChanged.AddListener(ReloadMatchList);
            JoinProcessCompletedSignal.AddListener(ShowExtendedTutorial);
        }

        private void RemoveListeners()
        {
            view.schedulePracticeMatchButton.onClick.RemoveListener(SchedulePracticeMatchClickHandler);
            matchPlayed.RemoveListener(HandleMatchFinished);
            scheduleFacade.OnProviderChanged -= HandleProviderChange;
            LiveMatchObserver.Get().OnLiveMatchStarted -= HandleLiveMatchStarted;
            LiveMatchObserver.Get().OnLiveMatchEnded -= HandleLiveMatchEnded;
            ScheduleChanged.RemoveListener(ReloadMatchList);
            JoinProcessCompletedSignal.RemoveListener(ShowExtendedTutorial);
        }

        private void ClearMatchList()
        {
            foreach (MatchListTableCell cell in matchListCells)
            {
                // Unsubscribing before pooling stops a reused cell from calling back into this
                // mediator.
                cell.OnCellClick -= MatchClickHandler;
                assetPool.ReturnToPool(cell.gameObject);
            }

            matchListCells.Clear();

            foreach (var seperator in seperatorCells)
            {
                assetPool.ReturnToPool(seperator.gameObject);
            }

            seperatorCells.Clear();
        }

        private void ReloadMatchList()
        {
            // Clearing first avoids duplicate cells and separators; the tutorial is not shown
            // again on reload.
            ClearMatchList();
            SetupMatchList();
            SetupScheduleButton();
        }

        private void HandleProviderChange()
        {
            ReloadMatchList();
            // After a provider change, the rebuilt list is scrolled to today's separator.
            NavigateToProperCell();
        }

        private void HandleMatchFinished(MatchSchedule matchSchedule)
        {
            MatchListTableCell tableCell = matchListCells.FirstOrDefault(c => c.MatchID.Equals(matchSchedule.MatchID));
            if (tableCell != null)
            {
                // Render, unlike Refresh, also stores the passed schedule on the cell, so the
                // played state carried by the signal replaces the cell's old schedule.
                MatchListTableCellRenderer.Render(matchSchedule, tableCell);
            }
        }

        private void SchedulePracticeMatchClickHandler()
        {
            ViewManager.OpenView(ViewType.schedule_practice_match);
        }

        public void Tick(float delta, float totalDuration)
        {
            var hasScheduledPracticeMatch = scheduleFacade.MatchProvider.HasScheduledPracticeMatch();

            // Once no practice match is scheduled, the button is re-enabled and the tick is
            // removed.
            if (!hasScheduledPracticeMatch)
            {
                EnablePracticeButton();
                RemoveTick();
                return;
            }

            TimeSpan remainingTime = scheduleFacade.MatchProvider.RemainingTimeUntilPracticeMatch();

            // When the countdown reaches zero, the button is re-enabled and the
            // matches_schedule_practice notification count is set to 1.
            if (remainingTime.TotalMilliseconds <= 0)
            {
                RemoveTick();
                EnablePracticeButton();
                gameNotificationManager.SetNotificationCountForTypeTo(InGameNotification.matches_schedule_practice, 1);
            }
            else
            {
                var text = localization.GetText("remaining_time_for_practice_match",
                    RemainingFormattedTimeUntilPracticeMatch(remainingTime));
                view.schedulePracticeMatchLabel.text = text;
            }
        }

        private void SetupScheduleButton()
        {
            // During FTUE the practice button stays disabled and no countdown is started.
            if (UserController.IsFTUE())
            {
                view.schedulePracticeMatchButton.interactable = false;
                view.notificationDot.gameObject.SetActive(false);
                view.schedulePracticeMatchLabel.text = "Practice matches locked!";
            }
            else
            {
                bool hasScheduledPracticeMatch = scheduleFacade.MatchProvider.HasScheduledPracticeMatch();
                if (hasScheduledPracticeMatch)
                {
                    view.schedulePracticeMatchButton.interactable = false;
                    view.notificationDot.gameObject.SetActive(false);

                    // Registering the tick starts the countdown in Tick; RemoveTick takes it away
                    // again, either from Tick or from OnViewWillDisappear.
                    TickEngine.Add(this, 1f, true);
                }
                else
                {
                    EnablePracticeButton();
                }
            }
        }

        private void EnablePracticeButton()
        {
            view.schedulePracticeMatchLabel.text = localization.GetText("schedule_practice_match");
            view.schedulePracticeMatchButton.interactable = true;
            view.notificationDot.gameObject.SetActive(true);
        }

        private void RemoveTick()
        {
            TickEngine.RemoveAll(this);
        }

        private string RemainingFormattedTimeUntilPracticeMatch(TimeSpan remaining)
        {
            // Only the Hours, Minutes and Seconds components are formatted, each zero-padded to
            // two digits, so 1 day 2 h 3 min 4 s gives 02:03:04.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", remaining.Hours, remaining.Minutes, remaining.Seconds);
        }

        private void SetupMatchList()
        {
            // Schedules are grouped by the short date string of matchDate. GroupBy keeps groups in
            // order of first appearance, so separators follow the provider's schedule order; for
            // example, three matches on two days give separator, cells, separator, cells.
            var matchesWeekly = scheduleFacade.MatchProvider.GetSchedules().GroupBy(s => s.matchDate.ToShortDateString()).ToList();

            foreach (var matches in matchesWeekly)
            {
                AddSeperatorCellToView(matches.Key);
                List<MatchListTableCell> tableCells = matchFactory.SetupMatchCells(matches.ToList());
                foreach (MatchListTableCell tableCell in tableCells)
                {
                    AddMatchCellToView(tableCell);
                }
            }
        }

        private void AddMatchCellToView(MatchListTableCell tableCell)
        {
            // This subscription is undone in ClearMatchList; the cast in MatchClickHandler relies
            // on only match cells being subscribed here.
            tableCell.OnCellClick += MatchClickHandler;

            matchListCells.Add(tableCell);
            AddChildToMatchListView(tableCell);
        }

        private void AddSeperatorCellToView(string dateString)
        {
            // The group key is parsed back with the current culture, the same culture
            // ToShortDateString used to produce it.
            var date = DateTime.Parse(dateString, CultureInfo.CurrentCulture);
            MatchListSeperator newSeperator = matchFactory.BuildSeperator(date);
            seperatorCells.Add(newSeperator);
            AddChildToMatchListView(newSeperator);
        }

        private void AddChildToMatchListView(TableViewCell cell)
        {
            // With worldPositionStays set to true the cell keeps its world position; scale is then
            // reset to one so it does not carry over a scale from its previous parent.
            cell.transform.SetParent(view.matchList.content, true);
            cell.transform.localScale = Vector3.one;
        }

        private void MatchClickHandler(TableViewCell cell)
        {
            var matchCell = (MatchListTableCell) cell;
            if (IsMatchBlocked(matchCell))
            {
                return;
            }

            ShowMatchSignal.Dispatch(matchCell.MatchSchedule);
        }

        private bool IsMatchBlocked(MatchListTableCell matchCell)
        {
            MatchSchedule matchSchedule = MatchScheduleFacade.MatchProvider.GetScheduleByID(matchCell.MatchID);
            // Matches are only blocked during FTUE: a cell then opens only if it is the active
            // live match or is already played.
            return UserController.IsFTUE() &&
                   !String.Equals(matchCell.MatchID, LiveMatchObserver.Get().ActiveLiveMatchSchedule.MatchID) &&
                   !matchSchedule.isPlayed;
        }

        private void NavigateToProperCell()
        {
            // Forces a layout pass so the content size and separator offsets are current before
            // they are read.
            Canvas.ForceUpdateCanvases();
            
            MatchListSeperator todaySeperator =
                seperatorCells
                .FirstOrDefault(x => x.isToday);

            // The target is a normalized vertical position where 1 is the top, animated over 0.5
            // s. Content 2000 high with today's separator offset 500 gives (2000 - 500) / 2000 =
            // 0.75; with no today separator the offset is 0 and the list scrolls to 1, the top.
            var diff = view.matchList.content.sizeDelta.y;
            var offset = todaySeperator == null
                ? 0
                : Math.Abs(todaySeperator.GetComponent<RectTransform>().offsetMax.y);

            view.matchList.DOVerticalScrollTo(((diff - offset) / diff), 0.5f);
        }
    }
}
