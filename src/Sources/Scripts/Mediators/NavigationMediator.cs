/*
 * Drives the slide-out navigation menu: it opens and closes the menu through a transition proxy,
 * routes each menu button to its view, and keeps badges and lock labels current. Badge work goes
 * to whichever notification helper the provider returns at that moment. Badges are refreshed on
 * notification count changes, on new tasks, when the view appears and when the menu opens. While
 * the menu is open it blocks input to the root, popup and header canvases and listens for task
 * presentations, and closing undoes both. Clicking a menu button closes the menu first, then
 * checks the feature lock and opens either the target view or a blocker.
 */
using System;
using strange.extensions.mediation.impl;
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.Notification;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;

using System.Collections.Generic;
using UnityEngine;

using strange.extensions.signal.impl;

namespace Alsanor.RoadToGlory.Mediators {
  /// <summary>
  /// Also implements ITickable, so once registered with the tick engine it can refresh the drill
  /// countdown text.
  /// </summary>
  public class NavigationMediator : Mediator<NavigationView>, ITickable {
    [Inject]
    public IGameNotificationManager NotificationManager { get; set; }

    [Inject]
    public ITrainingManager TrainingManager { get; set; }

    [Inject]
    public ITrackingService TrackingService { get; set; }

    [Inject]
    public EnterBackgroundSignal EnterBackgroundSignal { get; set; }

    [Inject]
    public ITaskManager TaskManager { get; set; }

    [Inject]
    public IMenuNotificationUtilProvider MenuNotificationUtilProvider { get; set; }

    [Inject]
    public IUserController UserController { get; set; }

    [Inject]
    public ViewFormationHasChangedSignal ViewFormationHasChangedSignal { get; set; }

    [Inject]
    public OpenedViewSignal OpenedViewSignal { get; set; }

    [Inject]
    public ShowHelpSignal ShowHelpSignal { get; set; }

    [Inject]
    public ITickEngine TickEngine { get; set; }

    [Inject]
    public IHelpshiftService HelpshiftService { get; set; }

    [Inject]
    public IViewTypeHelper ViewTypeHelper { get; set; }

    [Inject]
    public StartedNewTaskSignal StartedNewTaskSignal { get; set; }

    /// <summary>
    /// Created once in OnRegister; every open and close animation goes through it.
    /// </summary>
    private TransitionProxy _transitionProxy;
    private List<NavigationMenuButton> _navigationButtons;
    /// <summary>
    /// Set true as soon as the open transition starts and false only when the close transition
    /// finishes. It guards against opening twice or closing a menu that is already closed.
    /// </summary>
    private bool _isOpen;

    /// <summary>
    /// Read anew on each access, so a change of FTUE state switches the helper between calls.
    /// </summary>
    private IMenuNotificationUtil _menuNotificationUtil {
      get {
        return MenuNotificationUtilProvider.MenuNotificationUtil;
      }
    }

    #region register
    public override void OnRegister() {
      ShouldOpenAfterRendering = false;
      SetupTransitionProxy();

      view.NavigationFooter.OnHomeClicked += OnHomeClicked;

      view.DashboardButton.OnClick += OnDashboardButtonClick;
      view.MatchlistButton.OnClick += OnMatchListButtonClick;
      view.SquadButton.OnClick += OnSquadButtonClick;
      view.TrainingButton.OnClick += OnTrainingButtonClick;
      view.DrillButton.OnClick += OnDrillButtonClick;
      view.PlayerTransferButton.OnClick += OnPlayerTransferButtonClick;
      view.ManagementButton.OnClick += OnTeamManageButtonClick;
      view.CompetitionsButton.OnClick += OnCompetitionsButtonClick;

      // This list is used only for highlight updates; the lock and badge updates name each button
      // directly.
      _navigationButtons = new List<NavigationMenuButton>();
      _navigationButtons.AddElements (view.DashboardButton, view.MatchlistButton, view.SquadButton, view.TrainingButton,
        view.DrillButton, view.PlayerTransferButton, view.ManagementButton, view.CompetitionsButton);

      // Any change to the global notification count reruns the full badge pass, including the tick
      // decision.
      NotificationManager.OnGlobalNotificationCountDidChange += UpdateMenuNotifications;
      StartedNewTaskSignal.AddListener(OnNewTaskStarted);

      // Going to the background closes the menu without a completion callback.
      EnterBackgroundSignal.AddListener(() => CloseNavigation());

      // The footer is hidden while the signal reports true and shown again when it reports false.
      ViewFormationHasChangedSignal.AddListener((bool changed) => {
        ShowFooter(!changed);
      });

      OpenedViewSignal.AddListener(OnOpenedView);
      HelpshiftService.OnNotificationStatusChanged += OnHelpshiftNotificationStatusChanged;

      // Starts the menu closed with no animation, which matches _isOpen still being false.
      _transitionProxy.ImmediateClose();
    }

    /// <summary>
    /// Refreshes badges, locks and the support dot each time the view is about to show.
    /// </summary>
    public override void OnViewWillAppear() {
      base.OnViewWillAppear();

      UpdateMenuNotifications();
      UpdateFeatureLocks();
      UpdateFooterHelpshiftNotificationState ();
    }

    public override void UpdateLocalization() {
      view.UpdateLocalization(localization);
    }

    /// <summary>
    /// The tick engine calls this while no drill is available. It always leaves the dot off and
    /// only rewrites the text with the remaining time, formatted by the training manager.
    /// </summary>
    public void Tick(float delta, float totalDuration) {
      string drillTimeFormatted = TrainingManager.RemainingFormattedDrillTime();
      string drillTimeNotificationText = localization.GetText("nav_notification_teamdrills_wait", drillTimeFormatted);
      view.DrillButton.UpdateRedDotState(false, drillTimeNotificationText, false);
    }

    public void ShowFooter (bool show) {
      view.NavigationFooter.gameObject.SetActive (show);
    }

    private void OnOpenedView(ViewSignalPayload viewSignalPayload) {
      UpdateHomeButtonRedDot ();
      UpdateSelectedNavigationButtonStates (viewSignalPayload.ViewType);
    }

    private void UpdateSelectedNavigationButtonStates(ViewType openedViewType) {
      // Opening a view that is not a navigation view leaves the current highlight untouched.
      if (!ViewTypeHelper.IsViewTypeNavigationView (openedViewType)) {
        return;
      }

      // Only a button whose ViewType matches the opened view is highlighted, and every other
      // button is unhighlighted.
      foreach (NavigationMenuButton button in _navigationButtons) {
        bool isSelected = openedViewType == button.ViewType;
        button.SetHighlightStatus(isSelected);
      }
    }

    private void OnHelpshiftNotificationStatusChanged() {
      UpdateFooterHelpshiftNotificationState ();
      UpdateHomeButtonRedDot ();
    }

    private void UpdateHomeButtonRedDot() {
      _menuNotificationUtil.UpdateHomeButtonDot (view.NavigationFooter);
    }

    private void UpdateFooterHelpshiftNotificationState() {
      view.NavigationFooter.UpdateSupportRedDotState(HelpshiftService.HasNotification());
    }
    #endregion

    #region footgear menu buttons
    private void OnSettingsClicked() {
      ViewManager.OpenView(ViewType.settings);
      CloseNavigation();
    }

    private void OnHelpClicked() {
      ShowHelpSignal.Dispatch();
    }
    #endregion

    #region tick behaviour
    private void UpdateTickBehaviour() {
      // The countdown matters only while no drill is available. Once one is, ticking stops and the
      // badge helper's drill text stays in place.
      bool notificationAvailable = !TrainingManager.IsDrillAvailable();
      if (notificationAvailable) {
        TickEngine.Add(this, 1f, true);
      } else {
        RemoveTick();
      }
    }

    private void RemoveTick() {
      TickEngine.RemoveAll(this);
    }
    #endregion

    #region task updates
    private void OnTaskUpdate() {
      UpdateFeatureLocks();
    }

    private void SetupTransitionProxy() {
      _transitionProxy = GetTransitionProxy();
    }

    private void OnNewTaskStarted() {
      UpdateMenuNotifications();
    }
    #endregion

    #region opening menu
    private void OnHomeClicked() {
      HandleOpenCloseNavigation();
    }

    /// <summary>
    /// This uses the proxy's own open state; ShowNavigation and CloseNavigation then apply their
    /// _isOpen guards.
    /// </summary>
    private void HandleOpenCloseNavigation() {
      if (_transitionProxy.IsOpen()) {
        CloseNavigation();
      }
      else {
        ShowNavigation();
      }
    }

    private void ShowNavigation() {
      // Prevents a second subscription to OnTaskPresented and a second open transition.
      if (_isOpen) {
        return;
      }
      _menuNotificationUtil.IsNavigationActive = true;

      // Task presentations refresh the locks only while the menu is open; CloseNavigation
      // unsubscribes again.
      TaskManager.OnTaskPresented += OnTaskUpdate;

      UpdateMenuNotifications();
      UpdateFeatureLocks();

      // Help and settings handlers are attached only once the open animation finishes, so they
      // cannot fire mid-transition.
      _transitionProxy.OpenView(() => {
        SetFooterButtonsActive(true);
      });

      // This runs right after the open transition starts, not in its callback, so input blocking
      // and button activation take effect immediately.
      SetNavigationActive(true);
      view.NavigationFooter.UpdateHighlightState(false);
    }
    #endregion

    #region closing menu
    /// <summary>
    /// If the menu is already closed, onNavigationClosed runs immediately. Otherwise it runs from
    /// the close transition's completion callback, after the menu state has been reset.
    /// </summary>
    public void CloseNavigation(Action onNavigationClosed = null) {
      if(!_isOpen) {
        if (onNavigationClosed != null) {
          onNavigationClosed();
        }
        return;
      }

      // Unsubscribing, stopping ticks and detaching footer handlers all happen before the
      // animation, so none of them can fire during it.
      TaskManager.OnTaskPresented -= OnTaskUpdate;
      RemoveTick();
      SetFooterButtonsActive(false);
      _transitionProxy.CloseView(() => {
        // Input to the other canvases is restored and the buttons are deactivated only after the
        // close animation ends.
        SetNavigationActive(false);
        UpdateHomeButtonRedDot ();

        if (onNavigationClosed != null) {
          onNavigationClosed();
        }
      });
      // This is set as soon as closing begins, while _isOpen stays true until the animation
      // completes.
      _menuNotificationUtil.IsNavigationActive = false;
    }

    /// <summary>
    /// Called with true from the open callback and with false when closing begins, pairing each
    /// subscription with an unsubscription.
    /// </summary>
    private void SetFooterButtonsActive(bool enabled) {
      if (enabled) {
        view.NavigationFooter.OnHelpClicked += OnHelpClicked;
        view.NavigationFooter.OnSettingsClicked += OnSettingsClicked;
      }
      else {
        view.NavigationFooter.OnHelpClicked -= OnHelpClicked;
        view.NavigationFooter.OnSettingsClicked -= OnSettingsClicked;
      }
    }
    #endregion

    #region main menu buttons click events
    private void OnDashboardButtonClick(Ftue.TaskLockType lockType) {
      ClickedMenuButton(view.DashboardButton, ViewType.dashboard, lockType);
    }

    private void OnMatchListButtonClick(Ftue.TaskLockType lockType) {
      // The string payload is handed to the matches view unchanged.
      ClickedMenuButton(view.MatchlistButton, ViewType.matches, lockType, "SCROLL_TO_TODAY");
    }

    private void OnSquadButtonClick(Ftue.TaskLockType lockType) {
      TrackingService.TrackEvent ("formation_enter", null);
      ClickedMenuButton(view.SquadButton, ViewType.squad_and_tactics, lockType);
    }

    private void OnTrainingButtonClick(Ftue.TaskLockType lockType) {
      // Passes a boolean payload to the card training view.
      ClickedMenuButton(view.TrainingButton, ViewType.card_training, lockType, true);
    }

    private void OnDrillButtonClick(Ftue.TaskLockType lockType) {
      ClickedMenuButton(view.DrillButton, ViewType.team_drills, lockType);
    }

    private void OnPlayerTransferButtonClick(Ftue.TaskLockType lockType) {
      ClickedMenuButton(view.PlayerTransferButton, ViewType.transfer_market, lockType);
    }

    private void OnTeamManageButtonClick(Ftue.TaskLockType lockType) {
      ClickedMenuButton(view.ManagementButton, ViewType.club_management, lockType);
    }

    private void OnCompetitionsButtonClick(Ftue.TaskLockType lockType) {
      ClickedMenuButton(view.CompetitionsButton, ViewType.competitions, lockType);
    }
    #endregion

    /// <summary>
    /// Records the clicked button on the current helper before navigating.
    /// </summary>
    private void ClickedMenuButton(NavigationMenuButton clickedButton, ViewType viewType, Ftue.TaskLockType lockType, object optPayload = null) {
      _menuNotificationUtil.LastClickedMenuButton = clickedButton;
      ShowMenuView(viewType, lockType, optPayload);
    }

    private void ShowMenuView(ViewType viewType, Ftue.TaskLockType lockType, object optPayload = null) {
      // The loading indicator is shown right away. On the locked path it is hidden again before
      // the blocker modal opens.
      ContextView.LoadingIndicator.Show(viewType);
      CloseNavigation(() => {
        // The lock is checked only after the menu has finished closing, so the blocker opens once
        // the menu is gone.
        if (TaskManager.HasFeatureLock(lockType)) {
          ContextView.LoadingIndicator.Hide(viewType);
          ViewManager.OpenView(ViewType.modal_ftue_blocker, "nav_lock_blocker");
        }
        else {
          ViewManager.OpenView(viewType, optPayload);
        }
      });
      // Tracking runs immediately, even if the view ends up blocked by a lock.
      TrackNavigation(viewType);
    }

    // MARK: -tracking
    private void TrackNavigation(ViewType viewType) {
      TrackingService.TrackEvent("menu", viewType);
    }

    #region feature locks
    private void UpdateFeatureLocks() {
      UpdateFeatureLockForButton(view.DashboardButton);
      UpdateFeatureLockForButton(view.DrillButton);
      UpdateFeatureLockForButton(view.CompetitionsButton);
      UpdateFeatureLockForButton(view.ManagementButton);
      UpdateFeatureLockForButton(view.MatchlistButton);
      UpdateFeatureLockForButton(view.PlayerTransferButton);
      UpdateFeatureLockForButton(view.SquadButton);
      UpdateFeatureLockForButton(view.TrainingButton);
    }

    /// <summary>
    /// A locked button two matches from unlock gets text built from the nav_lock_s/nav_lock_p pair
    /// and the count 2. An unlocked button gets locked false and an empty string.
    /// </summary>
    private void UpdateFeatureLockForButton(NavigationMenuButton button) {
      bool locked = TaskManager.HasFeatureLock(button.LockType);
      string lockText = string.Empty;
      if (locked) {
        int matchesUntilUnlock = TaskManager.MatchesUntilFeatureUnlock(button.LockType);
        LocalizationSingularPlural lockFeatureMatch = new LocalizationSingularPlural("nav_lock_s", "nav_lock_p");
        lockText = localization.GetText(lockFeatureMatch, matchesUntilUnlock);
      }
      button.UpdateLockState(locked, lockText);
    }
    #endregion

    #region notification badge behaviour
    private void UpdateMenuNotifications() {
      // The tick decision runs first, so the drill countdown starts or stops with every badge
      // refresh. While ticking, Tick then overrides the drill badge text.
      UpdateTickBehaviour();

      _menuNotificationUtil.UpdateDashboardNotifications (view.DashboardButton);
      _menuNotificationUtil.UpdateLeagueNotifications(view.CompetitionsButton);
      _menuNotificationUtil.UpdateTeamManagementNotifications(view.ManagementButton);
      _menuNotificationUtil.UpdateTransferNotifications(view.PlayerTransferButton);
      _menuNotificationUtil.UpdateCardNotifications (view.TrainingButton);
      _menuNotificationUtil.UpdateDrillsNotification (view.DrillButton);
      _menuNotificationUtil.UpdateMatchesNotification (view.MatchlistButton);
      _menuNotificationUtil.UpdateSquadTacticsNotification (view.SquadButton);
      UpdateHomeButtonRedDot ();
    }
    #endregion

    // MARK: - helper methods
    private void SetNavigationActive(bool enabled) {
      // This is the only place _isOpen changes.
      _isOpen = enabled;

      SetModal(enabled);
      PerformanceFixForLabels(enabled);
    }

    /// <summary>
    /// All eight menu buttons are active only while the menu is open and inactive while it is
    /// closed.
    /// </summary>
    private void PerformanceFixForLabels(bool enabled) {
      view.CompetitionsButton.gameObject.SetActive(enabled);
      view.ManagementButton.gameObject.SetActive(enabled);
      view.DrillButton.gameObject.SetActive(enabled);
      view.PlayerTransferButton.gameObject.SetActive(enabled);
      view.TrainingButton.gameObject.SetActive(enabled);
      view.SquadButton.gameObject.SetActive(enabled);
      view.MatchlistButton.gameObject.SetActive(enabled);
      view.DashboardButton.gameObject.SetActive(enabled);
    }

    private void SetModal(bool modal) {
      // Disabling these raycasters stops those canvases from receiving pointer events, so clicks
      // behind the open menu do not reach them.
      ContextView.rootTransform.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = !modal;
      ContextView.PopUpTransform.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = !modal;
      ContextView.HeaderTransform.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = !modal;
    }
  }
}
