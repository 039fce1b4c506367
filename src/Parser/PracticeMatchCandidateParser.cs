/*
 * Parses the practice match offers for the local, national and international competition types
 * into one PracticeMatchCandidatesVO. Each offer becomes a PracticeMatchVO whose rewards come from
 * the rewards model by competition type. When the server sends a zero match time, a time is
 * predicted from that type's contract cooldown. The scheduling utility finds the next free slot
 * after it, and that slot is converted to Unix time.
 */
using System;
using LitJson;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Parser
{
	public class PracticeMatchCandidateParser : IPracticeMatchCandidatesParser
	{

		public PracticeMatchCandidateParser ()
		{
		}

		[Inject]
		public ISchedulingUtil schedulingUtil { get; set; }

		[Inject]
		public ITimeUtil timeUtil { get; set; }

		[Inject]
		public IContractsModel contractsModel { get; set; }

		[Inject]
		public ICustomizationDataParser CustomizationDataParser { get; set; }

		[Inject]
		public IRewardsModel RewardsModel{ get; set; }

		public PracticeMatchCandidatesVO Parse (JsonData practiceMatchCandidates)
		{
			var result = new PracticeMatchCandidatesVO ();
			var responseData = practiceMatchCandidates.AsDictionary;
			// The JSON keys are the enum member names, so renaming a CompetitionType member
			// changes which key is looked up; a missing key leaves that slot of the result unset.
			if (responseData.ContainsKey (CompetitionType.practice_local.ToString ())) {
				result.local = parsePracticeMatch (responseData [CompetitionType.practice_local.ToString ()], CompetitionType.practice_local);
			}

			if (responseData.ContainsKey (CompetitionType.practice_national.ToString ())) {
				result.national = parsePracticeMatch (responseData [CompetitionType.practice_national.ToString ()], CompetitionType.practice_national);
			}

			if (responseData.ContainsKey (CompetitionType.practice_international.ToString ())) {
				result.international = parsePracticeMatch (responseData [CompetitionType.practice_international.ToString ()], CompetitionType.practice_international);
			}
			return result;
		}

		private PracticeMatchVO parsePracticeMatch (JsonData practiceMatchJson, CompetitionType type)
		{
			// The time arrives as a double and is converted to a whole number; a value of zero
			// triggers the prediction below.
			long gametime = Convert.ToInt64 (practiceMatchJson.ParseDouble ("match_time"));
			if (gametime == 0) {
				gametime = PredictGameTimeByContractType (type);
			}


			return new PracticeMatchVO {
				contractType = type,
				matchId = practiceMatchJson.ParseString ("match_id"),
				teamId = practiceMatchJson.ParseString ("team_id"),
				teamName = practiceMatchJson.ParseString ("team_name"),
				matchTime = gametime,
                CustomizationData = this.CustomizationDataParser.Parse(practiceMatchJson["customization"]),
                Rewards = RewardsModel.PracticeMatchRewards[type],
                Rating = (float)practiceMatchJson.ParseDouble("team_level")
            };
		}

		private long PredictGameTimeByContractType (CompetitionType type)
		{
			
			return GetFreeTimeInUnixTime (contractsModel.GetContractForType (type).coolDown);


		}

		/// <summary>
		/// Gets the free time in UnixTime.
		/// </summary>
		private long GetFreeTimeInUnixTime (int delay)
		{
			// One is added to the cooldown before the slot search, so a cooldown of 5 asks for a
			// free slot after 6.
			var freeTime = schedulingUtil.GetFreeTimeSlotAfterCooldown (delay + 1);
			return timeUtil.ConvertDateTimeToUnixTime (freeTime);
		}
	}
}
