/*
 * Turns an ordered list of match events into commentary summaries keyed by tick id.
 * GenerateSummaries walks the events once, and UpdateFields keeps running scores, shot counts and
 * a possession streak in instance fields as it goes. For each shot, free kick, corner or foul it
 * builds a typed summary. AddOffensiveSummary fills the shared header and a type-specific method
 * fills the rest, resolving player names through PlayerFinder and looking at events just before or
 * after the current index. Because state lives in fields, one instance should run one
 * GenerateSummaries call at a time.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;
using UnityEngine;

namespace Alsanor.RoadToGlory.Announcer
{
	public class SummaryFactory : ISummaryFactory
	{
		/// <summary>
		/// Turns a formation position into the nearest player of a squad; it must be injected
		/// before GenerateSummaries runs.
		/// </summary>
		[Inject]
		public IPlayerFinder PlayerFinder { get; set; }

		/// <summary>
		/// Goals counted so far in the current pass, updated only by UpdateFields.
		/// </summary>
		private int _currentHomeScore;
		private int _currentAwayScore;
		private int _currentHomeAttempts;
		private int _currentAwayAttempts;
		/// <summary>
		/// Possession streak: positive counts home ticks in a row, negative counts away ticks in a
		/// row.
		/// </summary>
		private int _turnsInAttack;
		/// <summary>
		/// Tick of the last event counted in the streak, so several events on one tick add only one
		/// turn.
		/// </summary>
		private int _lastTickId;
		private List<GameEvent> _allGameEvents;
		private Team _homeTeam;
		private Team _awayTeam;
		private TacticsType _homeTacticsType;
		private TacticsType _awayTacticsType;

		/// <summary>
		/// Clears everything left from an earlier GenerateSummaries call so counters start at zero
		/// for each match.
		/// </summary>
		private void Reset()
		{
			_currentHomeScore = 0;
			_currentAwayScore = 0;
			_currentHomeAttempts = 0;
			_currentAwayAttempts = 0;
			_turnsInAttack=0;
			_lastTickId=0;
			_allGameEvents = null;
			_homeTeam = null;
			_awayTeam = null;
			_homeTacticsType = TacticsType.none;
			_awayTacticsType = TacticsType.none;
		}

		/// <summary>
		/// Returns at most one summary per tick; event types other than the four handled here only
		/// update the running fields.
		/// </summary>
		public Dictionary<int, IPositionSummary> GenerateSummaries(List<GameEvent> allGameEvents, Team home, Team away, TacticsType homeTacticsType, TacticsType awayTacticsType)
		{
			this.Reset();
			_awayTacticsType = awayTacticsType;
			_homeTacticsType = homeTacticsType;
			_awayTeam = away;
			_homeTeam = home;
			_allGameEvents = allGameEvents;

			var retVal = new Dictionary<int, IPositionSummary>();
			var length = allGameEvents.Count;

			for (var i = 0; i < length; i++)
			{
				IPositionSummary summary = null;
				var gameEvent = allGameEvents[i];

				// Runs before the summary is built, so the counters already include the event at
				// index i.
				UpdateFields(i);

				switch (gameEvent.GameEventType)
				{
					case GameEventType.ShootAttempt:
						var shootAttemptSummary = new OpenPlaySummary();
						AddOffensiveSummary(shootAttemptSummary, i);
						AddShotAttemptSummary(shootAttemptSummary, i);
						summary = shootAttemptSummary;
						break;
					case GameEventType.FreeKick:
						var freeKickSummary = new FreeKickSummary();
						AddOffensiveSummary(freeKickSummary, i);
						AddFreeKickSummary(freeKickSummary, i);
						summary = freeKickSummary;
						break;
					case GameEventType.Corner:
						var cornerSummary = new CornerSummary();
						AddOffensiveSummary(cornerSummary, i);
						AddCornerSummary(cornerSummary, i);
						summary = cornerSummary;
						break;
					case GameEventType.Foul:
						var foulSumamry = new FoulSummary();
						AddOffensiveSummary(foulSumamry, i);
						AddFoulSummary(foulSumamry, i);
						summary = foulSumamry;
						break;
				}

				// When one tick holds several summarised events, the first one in list order is
				// kept.
				if (summary != null && !retVal.ContainsKey(gameEvent.TickId))
				{
					retVal[gameEvent.TickId] = summary;
				}
			}

			return retVal;
		}

		private void AddFoulSummary(FoulSummary foulSummary, int index)
		{
			var gameEvent = _allGameEvents[index];
			var homeTeam = _homeTeam.players;
			var awayTeam = _awayTeam.players;

			var playerFinder = PlayerFinder;

			// fouler
			var fouler = playerFinder.FindClosestPlayerFromFormationPosition(gameEvent.IsHomeTeam ? homeTeam : awayTeam, gameEvent.PlayerPosition);

			// first defender
			var defender = playerFinder.FindClosestPlayerFromFormationPosition(gameEvent.IsHomeTeam ? awayTeam : homeTeam, gameEvent.DefenderFormations[0]);

			switch (gameEvent.GameEventType)
			{
				case GameEventType.RedCard:
					foulSummary.TackleOutcome = TackleOutcome.RedCard;
					break;
				case GameEventType.YellowCard:
					foulSummary.TackleOutcome = TackleOutcome.YellowCard;
					break;
				case GameEventType.Foul:
					foulSummary.TackleOutcome = TackleOutcome.NoCard;
					break;
			}

		    foulSummary.TackleOutcome = TackleOutcome.NoCard;

			// Falls back to a generic label when no player matches the position.
			foulSummary.AttackerName = fouler != null ? fouler.name : (gameEvent.IsHomeTeam ? "Attacker" : "Attacker");
			foulSummary.DefenderName = defender != null ? defender.name : (gameEvent.IsHomeTeam ? "Defender" : "Defender");

			foulSummary.TacklingStyle = 1;
		}

		private void AddCornerSummary(CornerSummary cornerSummary, int index)
		{
			
		}
	    
	    private void UpdateFields(int index)
		{
			var gameEvent = _allGameEvents[index];

			// A change of attacking side clears the streak before it is counted. For example, home
			// events on ticks 3 and 4 give +2, then an away event on tick 5 resets it to 0 and
			// makes it -1.
			if ((_turnsInAttack < 0 && gameEvent.IsHomeTeam) || (_turnsInAttack > 0 && !gameEvent.IsHomeTeam))
			{
				_turnsInAttack = 0;
			}

			if (gameEvent.TickId != _lastTickId)
			{
				if (gameEvent.IsHomeTeam)
				{
					_turnsInAttack++;
				}
				else
				{
					_turnsInAttack--;
				}
				_lastTickId = gameEvent.TickId;
			}

			if (gameEvent.GameEventType == GameEventType.Goal)
			{
				if (gameEvent.IsHomeTeam)
				{
					_currentHomeScore++;
				}
				else
				{
					_currentAwayScore++;
				}
			}

			if (gameEvent.GameEventType == GameEventType.ShootAttempt)
			{
				if (gameEvent.IsHomeTeam)
				{
					_currentHomeAttempts++;
				}
				else
				{
					_currentAwayAttempts++;
				}
			}
		}

		private void AddShotAttemptSummary(OpenPlaySummary openPlaySummmary, int index)
		{
			var gameEvent = _allGameEvents[index];
			var homeTeam = _homeTeam.players;
			var awayTeam = _awayTeam.players;

            var playerFinder = PlayerFinder;

			// shooter
			var shooter = playerFinder.FindClosestPlayerFromFormationPosition(gameEvent.IsHomeTeam ? homeTeam : awayTeam, gameEvent.PlayerPosition);

			PlayerVO asister = null;

			// The assister is only looked up when the two events before the shot are a pass
			// attempt followed by a completed pass, and it is taken from the pass attempt's
			// position.
			if (_allGameEvents[index-2].GameEventType == GameEventType.PassAttempt && _allGameEvents[index-1].GameEventType == GameEventType.PassCompleted)
			{
				asister = playerFinder.FindClosestPlayerFromFormationPosition(gameEvent.IsHomeTeam ? homeTeam : awayTeam, _allGameEvents[index-2].PlayerPosition);
			}

			// first defender
			var defender = playerFinder.FindClosestPlayerFromFormationPosition(gameEvent.IsHomeTeam ? awayTeam : homeTeam, gameEvent.DefenderFormations[0]);

			// goal keeper
			var keeper = playerFinder.FindClosestPlayerFromFormationPosition(gameEvent.IsHomeTeam ? awayTeam : homeTeam, gameEvent.DefenderFormations[2]);

			openPlaySummmary.ShooterName = shooter==null ? (gameEvent.IsHomeTeam ? "Shooter" : "Shooter") : shooter.name;
			openPlaySummmary.FirstDefenderName = defender==null ? (gameEvent.IsHomeTeam ? "Defender" : "Defender") : defender.name;
			openPlaySummmary.KeeperName = keeper==null ? (gameEvent.IsHomeTeam ? "Keeper" : "Keeper") : keeper.name;
			openPlaySummmary.AssisterName = asister==null ? (gameEvent.IsHomeTeam ? "Attacker" : "Attacker") : asister.name;
			// The sign of the streak only marks the side, so the summary keeps its size.
			openPlaySummmary.TurnsInAttack = Math.Abs(_turnsInAttack);

			var isHomeAttack = gameEvent.IsHomeTeam;
			// The origins are sampled at every second event going back: index-2, index-4 and
			// index-6.
			openPlaySummmary.CurrentOrigin = GetBallPosition(index - 2);
			
			// Older origins are used only if that earlier event belongs to the same attacking
			// side; otherwise they are set to (0,0).
			if (index - 4 >= 0 && _allGameEvents[index-4].IsHomeTeam == isHomeAttack)
			{
				openPlaySummmary.PreviousOrigin = GetBallPosition(index - 4);
			}
			else
			{
				openPlaySummmary.PreviousOrigin = new GridPoint(0,0);
			}
			
			if (index - 6 >= 0 && _allGameEvents[index-6].IsHomeTeam == isHomeAttack)
			{
				openPlaySummmary.PastOrigin = GetBallPosition(index - 6);
			}
			else
			{
				openPlaySummmary.PastOrigin = new GridPoint(0,0);
			}

			openPlaySummmary.AttackersTactic = gameEvent.IsHomeTeam ? _homeTacticsType : _awayTacticsType;
		}

		private void AddFreeKickSummary(FreeKickSummary freeKickSummary, int index)
		{
			var gameEvent = _allGameEvents[index];
			var homeTeam = _homeTeam.players;
			var awayTeam = _awayTeam.players;

			var playerFinder = PlayerFinder;

			// shooter
			var shooter = playerFinder.FindClosestPlayerFromFormationPosition(gameEvent.IsHomeTeam ? homeTeam : awayTeam, gameEvent.PlayerPosition);

			// first defender
			var defender = playerFinder.FindClosestPlayerFromFormationPosition(gameEvent.IsHomeTeam ? awayTeam : homeTeam, gameEvent.DefenderFormations[0]);

			// goal keeper
			var keeper = playerFinder.FindClosestPlayerFromFormationPosition(gameEvent.IsHomeTeam ? awayTeam : homeTeam, gameEvent.DefenderFormations[2]);

			freeKickSummary.ShooterName = shooter == null ? (gameEvent.IsHomeTeam ? "Shooter" : "Shooter") : shooter.name;
			freeKickSummary.FirstDefenderName = defender == null ? (gameEvent.IsHomeTeam ? "Defender" : "Defender") : defender.name;
			freeKickSummary.KeeperName = keeper == null ? (gameEvent.IsHomeTeam ? "Keeper" : "Keeper") : keeper.name;
		}

		private void AddOffensiveSummary(OffensiveSummary summary, int index)
		{
			var gameEvent = _allGameEvents[index];

			summary.IsHomeAttacking = gameEvent.IsHomeTeam;
			summary.AttackingTeamName = gameEvent.IsHomeTeam ? _homeTeam.name : _awayTeam.name;
			summary.DefendingTeamName = gameEvent.IsHomeTeam ? _awayTeam.name : _homeTeam.name;
			// Scales the tick id by 5, so tick 250 gives 50.
			summary.PercentOfGame = (int)(gameEvent.TickId/5f);
			// The outcome is read from the event right after this one.
			summary.AttackOutcome = GetOutcome(index + 1);

			// The goal event at index+1 has not been through UpdateFields yet, so a predicted goal
			// is added here to show the score after the attack.
			summary.CurrentAttackScore = (gameEvent.IsHomeTeam ? _currentHomeScore : _currentAwayScore) + (summary.AttackOutcome == AttackOutcome.Goal ? 1 : 0);
			// Adds one to the attempts counted so far for the attacking side.
			summary.CurrentAttackAttempts = (gameEvent.IsHomeTeam ? _currentHomeAttempts : _currentAwayAttempts) + 1;
			summary.CurrentDefendScore = gameEvent.IsHomeTeam ? _currentAwayScore : _currentHomeScore;
			summary.AttackingEmblemId = gameEvent.IsHomeTeam ? _homeTeam.CustomizationData.EmblemId : _awayTeam.CustomizationData.EmblemId;
		    summary.DefendingEmblemId = gameEvent.IsHomeTeam ? _awayTeam.CustomizationData.EmblemId : _homeTeam.CustomizationData.EmblemId;
		}

		/// <summary>
		/// Next event Goal gives Goal. Intercept followed by Corner gives Corner. Intercept
		/// followed by anything else, or at the end of the list, gives SaveByKeeper. Any other
		/// event, or an index past the end, gives OffTarget.
		/// </summary>
		private AttackOutcome GetOutcome(int index)
		{
			if (index >= _allGameEvents.Count)
			{
				return AttackOutcome.OffTarget;
			}
			var action = _allGameEvents[index].GameEventType;
			if (action == GameEventType.Goal) return AttackOutcome.Goal;
			if (action == GameEventType.Intercept)
			{
				// When the intercept is the last event, the intercept itself stands in for the
				// next event, which leads to SaveByKeeper.
				var computedAction = index + 1 < _allGameEvents.Count ? _allGameEvents[index + 1].GameEventType : action;
				if (computedAction == GameEventType.Corner) return AttackOutcome.Corner;
				return AttackOutcome.SaveByKeeper;
			}

			return AttackOutcome.OffTarget;
		}

		/// <summary>
		/// Expects an index inside the list; the caller checks the range only for the index-4 and
		/// index-6 lookups.
		/// </summary>
		private GridPoint GetBallPosition(int index)
		{
			return _allGameEvents[index].Ball;
		}
	}
}
