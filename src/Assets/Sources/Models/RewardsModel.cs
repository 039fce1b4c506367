/*
 * Stores three reward tables: practice-match rewards per competition type, cup rewards per round,
 * and league progression rewards per position. League rewards are scaled through the injected
 * inflation calculator when they are read, using the user's league level. The other two tables are
 * returned as stored.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Models
{
	public class RewardsModel : IRewardsModel
	{
		private readonly Dictionary<CompetitionType, RewardsVO> _practiceMatchRewards = new Dictionary<CompetitionType, RewardsVO>();
		private readonly Dictionary<int, RewardsVO> _cupRoundRewards = new Dictionary<int, RewardsVO>();
		/// <summary>
		/// A SortedDictionary keeps the league positions in ascending key order, and
		/// GetOrderedInflatedLeagueProgressionRewards depends on that order.
		/// </summary>
		private readonly IDictionary<int, RewardsVO> _leagueProgressionRewards = new SortedDictionary<int, RewardsVO>();

		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public global::Assets.Sources.Util.IInflationCalculator InflationCalculator { get; set; }

		public RewardsVO CupChampionsReward { get; set; }

		/// <summary>
		/// Exposes the live dictionary, so callers can change it directly.
		/// </summary>
		public Dictionary<CompetitionType, RewardsVO> PracticeMatchRewards
		{
			get { return _practiceMatchRewards; }
		}

		public Dictionary<int, RewardsVO> CupRoundRewards
		{
			get { return _cupRoundRewards; }
		}

		public void AddLeagueProgressionRewards(int position, RewardsVO rewards)
		{
			_leagueProgressionRewards[position] = rewards;
		}

		/// <summary>
		/// Returns one inflated reward per stored position, in ascending position order. The
		/// position numbers themselves are dropped from the result.
		/// </summary>
		public IList<RewardsVO> GetOrderedInflatedLeagueProgressionRewards()
		{
			List<RewardsVO> progressionRewards = new List<RewardsVO>();
			foreach(KeyValuePair<int, RewardsVO> pair in _leagueProgressionRewards)
			{
				int position = pair.Key;
				// Positions above 7 use the current league level and the rest use the next level
				// up. For example, with LeagueLevel 3, position 2 inflates at level 4 and position
				// 9 inflates at level 3.
				int inflationLevel = position > 7 ? UserController.LeagueLevel : UserController.LeagueLevel + 1;
				progressionRewards.Add(InflationCalculator.GetInflatedRewards(pair.Value, inflationLevel));
			}

			return progressionRewards;
		}

		public void AddPracticeMatchRewards(CompetitionType competitionType, RewardsVO rewards)
		{
			_practiceMatchRewards[competitionType] = rewards;
		}

		public void AddCupRoundRewards(int round, RewardsVO rewards)
		{
			_cupRoundRewards[round] = rewards;
		}

		public RewardsVO GetRewardsForCupRound(int round)
		{
			if (_cupRoundRewards.ContainsKey(round))
			{
				return _cupRoundRewards[round];
			}
			// An unknown round gives null instead of throwing.
			return null;
		}
	}
}
