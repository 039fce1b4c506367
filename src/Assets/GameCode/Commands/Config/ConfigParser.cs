/*
 * Routes one combined configuration JSON object to a set of injected section parsers. Each section
 * parser reports the top-level key it handles via JsonKey, and ParseConfig hands it only the
 * sub-object stored under that key. Parse calls the section parsers in a fixed sequence on the
 * same root object. Many section parsers write into shared models or static constants as they
 * parse, so this one call fills all of them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LitJson;

namespace Alsanor.RoadToGlory.Commands.Config
{
	public class ConfigParser : IConfigParser
	{
		[Inject]
		public IAgeConfigPaser AgeConfigParser { get; set; }
		[Inject]
		public IAmateurLeagueParser AmateurLeagueParser { get; set; }
		[Inject]
		public ITacticsConditionMultiplierParser TacticsConditionMultiplierParser { get; set; }
		[Inject]
		public IConstantsParser ConstantsParser { get; set; }
		[Inject]
		public IContractsConfigParser ContractsConfigParser { get; set; }
		[Inject]
		public IFeatureTutorialsParser FeatureTutorialsParser { get; set; }
		[Inject]
		public ILeagueConfigParser LeagueConfigParser { get; set; }
		[Inject]
		public ILevelMultiplierParser LevelMultiplierParser { get; set; }
		[Inject]
		public IRewardsConfigParser RewardsConfigParser { get; set; }
		[Inject]
		public ISpecialAbilitiesParser SpecialAbilitiesParser { get; set; }
		[Inject]
		public ISponsorConfigParser SponsorConfigParser { get; set; }
		[Inject]
		public IShopsConfigParser ShopsConfigParser { get; set; }
		[Inject]
		public IPaymentsConfigParser PaymentsConfigParser { get; set; }
		[Inject]
		public ITacticsParser TacticsParser { get; set; }
		[Inject]
		public ITaskConfigParser TaskConfigParser { get; set; }
		[Inject]
		public ITrainConfigParser TrainConfigParser { get; set; }
		[Inject]
		public IAppStoresConfigParser AppStoresConfigParser { get; set; }
		[Inject]
		public IAppRatingConfigParser AppRatingConfigParser { get; set; }
		[Inject]
		public Parser.ILeagueTiersConfigParser LeagueTiersConfigParser { get; set; }
		
		/// <summary>
		/// Runs the section parsers one after another in the order written. A section parser that
		/// throws stops Parse there, so every parser listed after it is skipped for this load.
		/// </summary>
		public void Parse (JsonData json)
		{
			ParseConfig(AgeConfigParser, json);
			ParseConfig(AmateurLeagueParser, json);
			ParseConfig(ConstantsParser, json);
			ParseConfig(ContractsConfigParser, json);
			ParseConfig(FeatureTutorialsParser, json);
			ParseConfig(LeagueConfigParser, json);
			ParseConfig(LevelMultiplierParser, json);
			ParseConfig(RewardsConfigParser, json);
			ParseConfig(SpecialAbilitiesParser, json);
			ParseConfig(SponsorConfigParser, json);
			ParseConfig(ShopsConfigParser, json);
			ParseConfig(PaymentsConfigParser, json);
			ParseConfig(TacticsParser, json);
			ParseConfig(TacticsConditionMultiplierParser, json);
			ParseConfig(TaskConfigParser, json);
			ParseConfig(TrainConfigParser, json);
			ParseConfig(AppStoresConfigParser, json);
			ParseConfig(AppRatingConfigParser, json);
			ParseConfig (LeagueTiersConfigParser, json);
		}
		
		/// <summary>
		/// Looks up the section by the parser's own key. If the root object has no such key, the
		/// parser is skipped without a log or an error. For example, a payload that has no
		/// "payments" entry leaves the payment products uninitialised.
		/// </summary>
		private static void ParseConfig(IConfigParser configParser, JsonData json)
		{
			IDictionary<string, JsonData> configDictionary = json.AsDictionary;
			string jsonKey = configParser.JsonKey();
			if (configDictionary.ContainsKey(jsonKey))
			{
				configParser.Parse(configDictionary[jsonKey]);
			}
		}

		/// <summary>
		/// This class is only the dispatcher and owns no top-level section. ParseConfig is never
		/// called with this class, so this method is not reached through Parse.
		/// </summary>
		public string JsonKey()
		{
			throw new NotSupportedException();
		}
	}
}
