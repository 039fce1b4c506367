/*
 * Holds the UI references of the match result popup and turns any pointer click on it into the
 * OnViewTouched action, which MatchResultMediator uses to skip ahead to the post-match view.
 */
using Newtonsoft.Json;
using Alsanor.RoadToGlory.UI.Simulation.Score;
using Alsanor.RoadToGlory.View;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

namespace Alsanor.RoadToGlory.UI
{
    public class MatchResultView : Alsanor.RoadToGlory.Mediators.MediatorView, IPointerClickHandler
    {
        [Header("Labels")]
        public TextMeshProUGUI LeagueLabel;
        public TextMeshProUGUI MatchRoundLabel;
        public TextMeshProUGUI MatchOutcomeLabel;
        public TextMeshProUGUI HomeTeamNameLabel;
        public TextMeshProUGUI AwayTeamNameLabel;

        [Header("Images")]
        public Image HomeTeamLogoImage;
        public Image AwayTeamLogoImage;

        [Header("Components")]
        public ScoreView ScoreView;
        public ScoreView ScoreFadeView;
        public RewardListView RewardListView;
        public Animator ResultAnimator;

        public void OnValidate()
        {
        }

        public Action OnViewTouched;

        public void OnPointerClick(PointerEventData eventData)
        {
            // With no subscriber, a click does nothing.
            OnViewTouched?.Invoke();
        }
    }
}
