/*
 * Runs a two-part tutorial on the transfer detail screen, each part shown once per storage.
 * ShowTutorial opens part one, and from its completion callback opens part two, but only if the
 * user has bid on the player. Each part is a steps provider opened as a multi_step_tutorial view.
 * When that view's callback runs, a marker key is saved. On later calls, Exists on that key skips
 * the part.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Ftue
{
	public class TransferDetailTutorial : ITransferDetailTutorial
	{
		/// <summary>
		/// Completion markers. Only whether a key exists is checked; the saved value 1 is never
		/// read.
		/// </summary>
		private const string TransferDetailTutorialPartOneCompletedKey = "TransferDetailTutorialPartOneCompletedKey";
		private const string TransferDetailTutorialPartTwoCompletedKey = "TransferDetailTutorialPartTwoCompletedKey";

		[Inject]
		public IBaconStorage BaconStorage { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }
		
		public void ShowTutorial(TransferDetailView view, Transfer.BiddingTransferMarketPlayer biddingTransferMarketPlayer)
		{
			// Part two depends on part one finishing, either now or on an earlier visit, because
			// it runs from part one's callback.
			ShowFirstPart(view.BiddingStatusHeader, view.AuctionButton.gameObject,
				() =>
				{
					if (biddingTransferMarketPlayer.HasUserBidOnPlayer)
					{
						ShowSecondPart(view.BiddingHistory);
					}
				});
		}

		private void ShowFirstPart(GameObject biddingStatusHeader, GameObject biddingButton, System.Action onComplete)
		{
			if (HasCompletedPartOne())
			{
				// An already completed part one still calls onComplete right away, so part two can
				// appear on a later visit once the user has bid.
				onComplete();
				return;
			}
			
			TransferDetailTutorialStepsPartOne tutorialSteps = new TransferDetailTutorialStepsPartOne(
				biddingStatusHeader,
				biddingButton);

			ViewManager.OpenView(ViewType.multi_step_tutorial, tutorialSteps, x =>
			{
				// The marker is saved before onComplete, so part one is recorded even if part two
				// then opens.
				BaconStorage.SaveInt(TransferDetailTutorialPartOneCompletedKey, 1);
				onComplete();
			});
		}
		
		private void ShowSecondPart(GameObject biddingHistory)
		{
			if (HasCompletedPartTwo())
			{
				return;
			}
			
			TransferDetailTutorialStepsPartTwo tutorialSteps = new TransferDetailTutorialStepsPartTwo(
				biddingHistory);

			ViewManager.OpenView(ViewType.multi_step_tutorial, tutorialSteps, x =>
			{
				BaconStorage.SaveInt(TransferDetailTutorialPartTwoCompletedKey, 1);
			});
		}

		private bool HasCompletedPartOne()
		{
			return BaconStorage.Exists(TransferDetailTutorialPartOneCompletedKey);
		}

		private bool HasCompletedPartTwo()
		{
			return BaconStorage.Exists(TransferDetailTutorialPartTwoCompletedKey);
		}
		
		/// <summary>
		/// Two steps: first the bidding status header, then the bidding button. The second step
		/// sets AllowInteraction.
		/// </summary>
		internal class TransferDetailTutorialStepsPartOne: ITutorialStepsProvider
		{
			private readonly List<TutorialStepInfo> _steps;

			public TransferDetailTutorialStepsPartOne(GameObject biddingStatusHeader, GameObject biddingButton)
			{
				var steps = new List<TutorialStepInfo>();

				steps.Add(new TutorialStepInfo()
				{
					DescriptionKey = "tutorial_popup_bidding_1",
					HighlightedGameObjects = new List<GameObject> { biddingStatusHeader },
					SpeechContainerYOffsetToCenter = -400
				});
				
				steps.Add(new TutorialStepInfo()
				{
					DescriptionKey = "tutorial_popup_bidding_2",
					HighlightedGameObjects = new List<GameObject> { biddingButton },
					AllowInteraction = true,
					SpeechContainerYOffsetToCenter = -250
				});

				_steps = steps;
			}

			/// <summary>
			/// Step numbers are 1-based: GetInfoForStep(1) reads _steps[0], and valid steps run
			/// from 1 to TotalSteps.
			/// </summary>
			public int TotalSteps => _steps.Count;

			public void OnStepChangedInView(MultiStepTutorialView view, int step)
			{
			}

			public TutorialStepInfo GetInfoForStep(int step)
			{
				return _steps[step - 1];
			}

			public string TrackingKey => "ExtFTUE_transfer_market_one";
		}
		
		/// <summary>
		/// Three steps. The first two both highlight the bidding history, and the last highlights
		/// nothing.
		/// </summary>
		internal class TransferDetailTutorialStepsPartTwo: ITutorialStepsProvider
		{
			private readonly List<TutorialStepInfo> _steps;

			public TransferDetailTutorialStepsPartTwo(GameObject biddingHistory)
			{
				var steps = new List<TutorialStepInfo>();

				steps.Add(new TutorialStepInfo()
				{
					DescriptionKey = "tutorial_popup_bidding_3",
					HighlightedGameObjects = new List<GameObject> { biddingHistory },
					SpeechContainerYOffsetToCenter = 0
				});
				
				steps.Add(new TutorialStepInfo()
				{
					DescriptionKey = "tutorial_popup_bidding_4",
					HighlightedGameObjects = new List<GameObject> { biddingHistory },
					SpeechContainerYOffsetToCenter = 0
				});
				
				// No HighlightedGameObjects are set here, so this step has no highlight.
				steps.Add(new TutorialStepInfo()
				{
					DescriptionKey = "tutorial_popup_bidding_5",
					SpeechContainerYOffsetToCenter = -200
				});

				_steps = steps;
			}

			public int TotalSteps => _steps.Count;

			public void OnStepChangedInView(MultiStepTutorialView view, int step)
			{
			}

			public TutorialStepInfo GetInfoForStep(int step)
			{
				return _steps[step - 1];
			}

			public string TrackingKey => "ExtFTUE_transfer_market_two";
		}
	}
}
