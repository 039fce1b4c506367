/*
 * Builds a cup progression from JSON that has the season number, cup exit stage and won-the-cup
 * keys, and returns null otherwise. Rewards are optional. Without a rewards key the Rewards
 * property stays null; with one, the injected rewards parser fills it.
 */
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Parser
{
	public class CupProgressionParser : ICupProgressionParser
	{
		private const string KEY_SEASON_NUMBER = "season_number";
		private const string KEY_REWARDS = "rewards";
		private const string KEY_CUP_EXIT_STAGE = "cup_exit_stage";
		private const string KEY_WON_THE_CUP = "won_the_cup"; 

		[Inject]
		public IRewardsParser RewardsParser { get; set; }

		public CupProgressionParser()
		{
		}

		public ICupProgression Parse(JsonData json)
		{
			if (ContainsValidCupProgression(json))
			{
				return ParseLastSeasonCupProgression(json);
			}

			return null;
		}

		/// <summary>
		/// Only the presence of the three keys is checked here; their values are read later by
		/// ParseInt32 and ParseBool.
		/// </summary>
		private static bool ContainsValidCupProgression(JsonData jsonData)
		{
			var keyValuePairs = jsonData.AsDictionary;
			return keyValuePairs.ContainsKey(KEY_SEASON_NUMBER) &&
				   keyValuePairs.ContainsKey(KEY_CUP_EXIT_STAGE) &&
				   keyValuePairs.ContainsKey(KEY_WON_THE_CUP);
		}

		/// <summary>
		/// Reads the three required values and the optional rewards into a new CupProgression.
		/// </summary>
		CupProgression ParseLastSeasonCupProgression(JsonData jsonData)
		{
			var keyValuePairs = jsonData.AsDictionary;
			var cupProgression = new CupProgression();

			cupProgression.SeasonNumber = jsonData.ParseInt32(KEY_SEASON_NUMBER);
			cupProgression.ExitStage = jsonData.ParseInt32(KEY_CUP_EXIT_STAGE);
			cupProgression.HasWonTheCup = jsonData.ParseBool(KEY_WON_THE_CUP);
			cupProgression.Rewards = !keyValuePairs.ContainsKey(KEY_REWARDS) ? null : RewardsParser.Parse(keyValuePairs[KEY_REWARDS]);

			return cupProgression;
		}
	}
}
