using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Model;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.UI.Cheating
{
	public class CheatMediator : Mediator<CheatView>
	{
		private readonly List<MatchSchedule> _cupMatches = new List<MatchSchedule>();
		private int _delayForCupMatches;
		private int _pastMatchDelta;

		[Inject] public CheatEconomySignal CheatEconomy { get; set; }
		[Inject] public IPracticeMatchService PracticeMatchService { get; set; }
		[Inject] public ITimeUtil TimeUtil { get; set; }
		[Inject] public ITaskManager TaskManager { get; set; }
		[Inject] public StartWithoutFtueSignal StartWithoutFtueSignal { get; set; }
		[Inject] public IUserController UserController { get; set; }
		[Inject] public LoginResultSignal LoginResultSignal { get; set; }
		[Inject] public IMatchScheduleModel MatchScheduleModel { get; set; }
		[Inject] public ITeamsModel TeamsModel { get; set; }
		[Inject] public ITacticsModel TacticsModel { get; set; }
		[Inject] public AppRatingConfig AppRatingConfig { get; set; }
		[Inject] public IBaconStorage BaconStorage { get; set; }
		[Inject] public CheatLeaguePromotionEventSignal CheatLeaguePromotionEventSignal { get; set; }

		public override MediatorType MediatorType
		{
			get { return MediatorType.Popup; }
		}

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();
			AddListeners();
			SetDefaultValues();
			UpdateLeagueLevelLabel();
			DisableLoginIfInTutorial();
			view.LoginInput.contentType = InputField.ContentType.IntegerNumber;
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();
			RemoveListeners();
		}

		private void SetDefaultValues()
		{
			view.TokenInput.text = string.Empty;
		}

		private void DisableLoginIfInTutorial()
		{
			if (UserController.IsFTUE())
				view.LoginButton.interactable = false;
		}

		private void AddListeners()
		{
			view.AddTokensButton.onClick.AddListener(OnAddTokensClicked);
			view.AddPracticeMatchButton.onClick.AddListener(OnAddPracticeMatchClicked);
			view.CloseButton.onClick.AddListener(OnCloseClicked);
			view.SkipTutorialButton.onClick.AddListener(OnSkipTutorialButtonClicked);
			view.LoginButton.onClick.AddListener(OnLoginClicked);
			view.SkipTaskButton.onClick.AddListener(OnSkipTaskButtonClicked);
			view.RemoveAppRatingRequirements.onClick.AddListener(OnRemoveAppRatingRequirements);

			view.AddUpcomingCupMatch.onClick.AddListener(() => OnAddCupMatch(CreateUpcomingCupMatch()));
			view.AddWonCupMatch.onClick.AddListener(() => OnAddCupMatch(CreateWonCupMatch()));
			view.AddLostCupMatch.onClick.AddListener(() => OnAddCupMatch(CreateLostCupMatch()));
			view.UnlockCupButton.onClick.AddListener(OnUnlockCupButtonClicked);
			view.SetLeagueLevelButton.onClick.AddListener(OnSetLeagueLevelButtonClicked);
			view.PromoteLeagueLevelButton.onClick.AddListener(OnPromoteLeagueButtonClicked);
			view.DontPromoteLeagueLevelButton.onClick.AddListener(OnNotPromotedLeagueButtonClicked);
			LoginResultSignal.AddListener(OnLoginResult);
		}

		private void RemoveListeners()
		{
			view.AddTokensButton.onClick.RemoveListener(OnAddTokensClicked);
			view.AddPracticeMatchButton.onClick.RemoveListener(OnAddPracticeMatchClicked);
			view.CloseButton.onClick.RemoveListener(OnCloseClicked);
			view.SkipTutorialButton.onClick.RemoveListener(OnSkipTutorialButtonClicked);
			view.LoginButton.onClick.RemoveListener(OnLoginClicked);
			view.SkipTaskButton.onClick.RemoveListener(OnSkipTaskButtonClicked);
			view.RemoveAppRatingRequirements.onClick.RemoveListener(OnRemoveAppRatingRequirements);

			view.AddUpcomingCupMatch.onClick.RemoveAllListeners();
			view.AddWonCupMatch.onClick.RemoveAllListeners();
			view.AddLostCupMatch.onClick.RemoveAllListeners();
			view.SetLeagueLevelButton.onClick.RemoveAllListeners();
			view.PromoteLeagueLevelButton.onClick.RemoveAllListeners();
			view.DontPromoteLeagueLevelButton.onClick.RemoveAllListeners();
			LoginResultSignal.RemoveListener(OnLoginResult);
		}

		private void OnSetLeagueLevelButtonClicked()
		{
			var newLeagueValue = view.SetLeagueLevelInput.text;
			UserController.LeagueLevel = Int32.Parse(newLeagueValue);
			UpdateLeagueLevelLabel();
		}

		private void UpdateLeagueLevelLabel()
		{
			view.CurrentLeagueLevelLabel.text = string.Format("Current league level: {0}", UserController.LeagueLevel);
		}

		private void OnPromoteLeagueButtonClicked()
		{
			CheatLeaguePromotionEventSignal.Dispatch(true);
		}

		private void OnNotPromotedLeagueButtonClicked()
		{
			CheatLeaguePromotionEventSignal.Dispatch(false);
		}

		private void OnRemoveAppRatingRequirements()
		{
			AppRatingConfig.IsEnabled = true;
			AppRatingConfig.ShouldResetAfterCrash = false;
			AppRatingConfig.NextReminderInDays = 0;
			AppRatingConfig.RequiredEngagementInDays = 0;
			AppRatingConfig.RequiredSessionsPerDay = 0;
			AppRatingConfig.RequiredDaysOfConsecutiveTeamDrills = 0;
			BaconStorage.Delete("AppRatingPerformedKey");
			ShowPopup("Removed AppRating Requirements");
		}

		private MatchSchedule CreateWonCupMatch()
		{
			_pastMatchDelta -= 5;
			var matchSchedule = CreateBaseCupMatchSchedule();
			matchSchedule.matchDate = TimeUtil.CurrentTime.AddMinutes(_pastMatchDelta);
			matchSchedule.homeGoals = 4;
			matchSchedule.awayGoals = 2;
			matchSchedule.result = MatchResult.PlayerWon;
			matchSchedule.isPlayed = true;
			return matchSchedule;
		}

		private MatchSchedule CreateLostCupMatch()
		{
			_pastMatchDelta -= 5;
			var matchSchedule = CreateBaseCupMatchSchedule();
			matchSchedule.matchDate = TimeUtil.CurrentTime.AddMinutes(_pastMatchDelta);
			matchSchedule.homeGoals = 4;
			matchSchedule.awayGoals = 2;
			matchSchedule.result = MatchResult.PlayerLost;
			matchSchedule.isPlayed = true;
			return matchSchedule;
		}

		private MatchSchedule CreateUpcomingCupMatch()
		{
			_delayForCupMatches += 5;
			var matchSchedule = CreateBaseCupMatchSchedule();
			matchSchedule.matchDate = TimeUtil.CurrentTime.AddMinutes(_delayForCupMatches);
			matchSchedule.homeGoals = 0;
			matchSchedule.awayGoals = 0;
			matchSchedule.result = MatchResult.NotPlayed;
			matchSchedule.isPlayed = false;
			return matchSchedule;
		}

		private void OnAddCupMatch(MatchSchedule matchSchedule)
		{
			_cupMatches.Add(matchSchedule);
			_cupMatches.Sort(new MatchTimeComparer());
			UpdateRoundInCups();
			MatchScheduleModel.AddSchedule(matchSchedule);
		}

		private void UpdateRoundInCups()
		{
			int roundInTheCup = 1;
			foreach (var cupMatch in _cupMatches)
			{
				cupMatch.AdditionalData = new AdditionalCupData {RoundInCup = roundInTheCup};
				if (cupMatch.result == MatchResult.PlayerLost)
					roundInTheCup = 1;
				else
					roundInTheCup++;
			}
		}

		private MatchSchedule CreateBaseCupMatchSchedule()
		{
			var bacon = new Team
			{
				ID = "XXXXXXXXXX",
				CustomizationData = new CustomizationDataVO(),
				name = "Bacon FC"
			};
			var matchSchedule = new MatchSchedule
			{
				MatchID = "match_id_" + _delayForCupMatches + "|" + _pastMatchDelta,
				CompetitionType = CompetitionType.cup,
				isViewed = false,
				AwayTeam = bacon,
				HomeTeam = TeamsModel.GetTeamById(UserController.userID)
			};
			return matchSchedule;
		}

		private void OnUnlockCupButtonClicked()
		{
			Constants.CUP_UNLOCK_LEVEL = 0;
		}

		private void OnSkipTaskButtonClicked()
		{
			Task activeTask = TaskManager.GetActiveTask();
			if (activeTask != null)
			{
				TaskManager.ResolveActiveTask();
			}
		}

		private void OnSkipTutorialButtonClicked()
		{
			if (TacticsModel.SelectedTactic.Type == TacticsType.none)
				TacticsModel.SetSelectedTacticByType(TacticsType.highpressing);

			UserController.CompleteFTUE();
			TaskManager.ResolveAllTasks();
			ShowPopup("TUTORIAL SKIPPED");
		}

		private void OnAddTokensClicked()
		{
			if (view.TokenInput.text == string.Empty)
				return;

			var tokensToAdd = int.Parse(view.TokenInput.text);
			CheatEconomy.Dispatch(tokensToAdd);
			ShowPopup("ADDED " + tokensToAdd + " TOKENS");
		}

		private void OnAddPracticeMatchClicked()
		{
			PracticeMatchService.GetPracticeMatchCandidates(practiceMatchCandidates =>
			{
				var unixTimeStamp = TimeUtil.CurrentTime.AddSeconds(10).ToUnixTimestamp();
				PracticeMatchService.SetCheatPracticeMatch(CompetitionType.practice_local, unixTimeStamp,
					time =>
					{
						ViewManager.CloseView(this, null, CloseType.Ok);
						ViewManager.OpenView(ViewType.dashboard);
						ShowPopup("PRACTICE MATCH IS SET");
					}, error => { ShowPopup("FAILED TO SET PRACTICE MATCH"); });
			}, error => { ShowPopup("FAILED TO SET PRACTICE MATCH"); });
		}

		private void OnLoginClicked()
		{
			var input = view.LoginInput.text;
			if (IsInvalidInputString(input))
				return;

			UserController.userID = input;
			StartWithoutFtueSignal.Dispatch();
		}

		private void OnLoginResult(bool isSuccess)
		{
			if (isSuccess)
			{
				UnityEngine.Debug.Log("Login success");
				ShowPopup("Logged in succesfully as: " + UserController.userName);
			}
			else
			{
				UnityEngine.Debug.Log("Login failed");
			}
		}

		private bool IsInvalidInputString(string input)
		{
			return string.IsNullOrEmpty(input) || input.Replace(" ", string.Empty).Length == 0;
		}

		private void PromoteLeague()
		{
		}

		private void ShowPopup(string message)
		{
			ViewManager.OpenView(ViewType.modal_success, message);
		}

		private void OnCloseClicked()
		{
			ViewManager.CloseView(this, null, CloseType.Ok);
		}
	}
}
