/*
 * Turns the user's cup status into localized text. The cups model is checked in a fixed order: not
 * participating, champion, still progressing, then out of the cup. Round numbers map to text keys
 * through a static table, and an unknown round gets a fallback key.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Localization
{
    public class CupLocalizationHelper : ICupLocalizationHelper
    {
        /// <summary>
        /// Higher numbers are later stages: 1 is the round of 32 and 5 is the final. Rounds outside
        /// 1 to 5 have no entry.
        /// </summary>
        private static readonly Dictionary<int, string> _nameKeyForCupRound = new Dictionary<int, string>()
        {
            {5, "cup_round_finals"},
            {4, "cup_round_semi_finals"},
            {3, "cup_round_quarter_finals"},
            {2, "cup_round_of_16"},
            {1, "cup_round_of_32"}
        };

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public ICupsModel CupsModel { get; set; }

        public string GetLocalizedCupState()
        {
            string cupsText;

            // The first condition that holds decides the text. A user who is not participating
            // gets the unavailable text whatever the other flags say.
            if (!CupsModel.IsUserParticipatingCup)
            {
                cupsText = LocalizationService.GetText("cup_not_available");
            }
            else if (CupsModel.IsUserChampion)
            {
                cupsText = LocalizationService.GetText("cup_champion");
            }
            else if (CupsModel.IsUserStillProgressing)
            {
                var keyForCurrentCupRound = GetKeyForCupRound(CupsModel.CurrentRound);
                cupsText = LocalizationService.GetText(keyForCurrentCupRound);
            }
            else
            {
                // The user is out of the cup. If the current round equals MaxCupRound, the result
                // is an empty string. Otherwise it is the generic not-qualified text; for example,
                // round 3 with a maximum of 5 gives "cup_not_qualified".
                if (CupsModel.CurrentRound == CupsModel.MaxCupRound)
                {
                    cupsText = string.Empty;
                }
                else
                {
                    var keyForNextCupRound = GetKeyForCupRound(CupsModel.CurrentRound + 1);
                    var localizedNextCupRound = LocalizationService.GetText(keyForNextCupRound);

                    cupsText = LocalizationService.GetText("cup_not_qualified");
                }
            }

            return cupsText;
        }

        public string GetKeyForCupRound(int round)
        {
            string key;
            // A round with no entry, such as 0 or 6, yields "missing_key", which is then passed to
            // the localization service like any other key.
            if (!_nameKeyForCupRound.TryGetValue(round, out key))
            {
                key = "missing_key";
            }

            return key;
        }
    }
}
