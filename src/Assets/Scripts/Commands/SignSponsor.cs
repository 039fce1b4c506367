/*
 * Signs a sponsor identified by category and type, then shows what the signing earned. On success,
 * the sponsor's configuration is looked up in the sponsor model. Its signing rewards become a
 * rewards value object for the sponsor signed view. The caller's optional callback runs and the
 * command releases at once, without waiting for that view to close. A failure shows the exception
 * message in a failure modal and fails the command.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class SignSponsor : strange.extensions.command.impl.Command
    {
        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public ISponsorService SponsorService { get; set; }

        [Inject]
        public ISponsorModel SponsorModel { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public SponsorCommandVo SponsorCommandVo { get; set; }

        public override void Execute()
        {
            Retain();
            SponsorService.SignSponsorByID(SponsorCommandVo.Category, SponsorCommandVo.Type, OnSuccess, OnFailure);
        }

        private void OnSuccess()
        {
            // Looked up after the service reports success, by the same category and type that were
            // just signed.
            var sponsorConfig = SponsorModel.GetSponsorByCategoryAndType(SponsorCommandVo.Category, SponsorCommandVo.Type);
            var signedSponsorRewardVo = CreateRewardsVo(sponsorConfig.SigningRewards);
            ViewManager.OpenView(ViewType.sponsor_signed_view, signedSponsorRewardVo);
            if (SponsorCommandVo.OnSuccess != null)
            {
                SponsorCommandVo.OnSuccess();
            }
            Release();
        }

        private void OnFailure(Exception error)
        {
            ViewManager.OpenView(ViewType.modal_failure, error.Message);
            Fail();
        }

        /// <summary>
        /// Copies each reward amount into its matching field. Economy types the switch does not
        /// handle are ignored, and types missing from the dictionary keep their default values.
        /// </summary>
        private RewardsVO CreateRewardsVo(Dictionary<EconomyType, int> signingRewards)
        {
            var result = new RewardsVO();
            foreach (var configReward in signingRewards)
            {
                switch (configReward.Key)
                {
                    case EconomyType.coins:
                        result.Coins = configReward.Value;
                        break;
                    case EconomyType.tokens:
                        result.Tokens = configReward.Value;
                        break;
                    case EconomyType.resting_tokens:
                        result.RestingTokens = configReward.Value;
                        break;
                    case EconomyType.healing_tokens:
                        result.HealingTokens = configReward.Value;
                        break;
                    case EconomyType.training_cards:
                        // Training cards become a list with that many placeholder cards of type
                        // None; an amount of 3 gives [None, None, None] and 0 gives an empty list.
                        result.Cards = new List<CardType>();
                        for (int i = 0; i < configReward.Value; i++)
                            result.Cards.Add(CardType.None);
                        break;
                }
            }
            return result;
        }
    }
}
