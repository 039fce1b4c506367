/*
 * Runs a paged tutorial popup whose steps come from the ITutorialStepsProvider passed as payload,
 * numbered from 1 to the provider's TotalSteps. Every step change plays the animator's Open flag
 * to false, swaps the content, then plays it back to true, with interaction disabled during each
 * animation. Setting a step records tracking, refreshes the labels and hands the view to the
 * provider. Objects named by the step get their own sorting canvas so they draw above the popup,
 * and interactive ones have their buttons advance the tutorial as Continue does. Highlights and
 * listeners are removed when the view disappears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class MultiStepTutorialMediator : Mediator<MultiStepTutorialView>
    {
        [Inject] public ITrackingService TrackingService { get; set; }

        /// <summary>
        /// The payload is cast on each access, so a payload of another type throws
        /// InvalidCastException on first use in SetCurrentStep.
        /// </summary>
        private ITutorialStepsProvider Provider { get { return (ITutorialStepsProvider)payload; } }
        private int _currentStep;
        private readonly List<GameObject> _highlightedGameObjects = new List<GameObject>();

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        private int TotalSteps
        {
            get { return Provider.TotalSteps; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            AddListeners();
            // Content is set before OnViewOpened plays the opening animation, so step 1 is already
            // in place as the popup animates in.
            SetCurrentStep(1);
        }

        public override void OnViewOpened()
        {
            AnimateOpen(true);
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            
            RemoveHighlightsFromAllGameObjects();
            RemoveListeners();
        }
        
        public override void OnBackButtonClicked()
        {
            // At step 1 a back press does nothing. Otherwise it moves to the previous step, the
            // same as the step back button.
            if (!IsAtFirstStep())
            {
                AnimateToStep(_currentStep - 1);
            }
        }

        private void AddListeners()
        {
            view.StepBackButton.onClick.AddListener(OnStepBackClicked);
            view.ContinueButton.onClick.AddListener(OnContinueClicked);
        }

        private void RemoveListeners()
        {
            view.StepBackButton.onClick.RemoveListener(OnStepBackClicked);
            view.ContinueButton.onClick.RemoveListener(OnContinueClicked);
        }

        private void OnContinueClicked()
        {
            if (IsAtLastStep())
            {
                TrackingService.TrackMultiStepTutorial(Provider.TrackingKey, _currentStep, MultiStepTutorialAction.finish);
                // The close runs in the closing animation's callback, so the popup stays until the
                // animator reports completion.
                AnimateOpen(false, () => { ViewManager.CloseView(this, null, CloseType.Ok); });
            }
            else
            {
                TrackingService.TrackMultiStepTutorial(Provider.TrackingKey, _currentStep, MultiStepTutorialAction.next);
                AnimateToStep(_currentStep + 1);
            }
        }

        private void OnStepBackClicked()
        {
            // UpdateView hides this button at step 1, which keeps the step from dropping to 0.
            AnimateToStep(_currentStep - 1);
        }

        private void AnimateToStep(int step)
        {
            // Example from step 2 to 3: the animator closes, SetCurrentStep(3) swaps the content
            // while hidden, and then the animator opens again.
            AnimateOpen(false, () =>
            {
                SetCurrentStep(step);
                AnimateOpen(true);
            });
        }

        private void AnimateOpen(bool open, Action onComplete = null)
        {
            // Interaction stays disabled until the animator reports back, so clicks during a
            // transition cannot start a second one.
            ContextView.DisableInteraction();
            view.StepTransitionAnimator.SetBoolWithCallback("Open", open, () =>
            {
                ContextView.EnableInteraction();
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }

        private void SetCurrentStep(int step)
        {
            _currentStep = step;
            // An open event is tracked for every step shown, including steps revisited after going
            // back.
            TrackingService.TrackMultiStepTutorial(Provider.TrackingKey, _currentStep, MultiStepTutorialAction.open);
            UpdateView(Provider.GetInfoForStep(_currentStep));
            Provider.OnStepChangedInView(view, _currentStep);
        }

        private void UpdateView(TutorialStepInfo stepInfo)
        {
            // Clearing first strips the previous step's objects of their raised canvas and
            // Continue listeners.
            RemoveHighlightsFromAllGameObjects();
            AddHighlights(stepInfo);

            view.StepBackButton.GetLabel().text = localization.GetText("tutorial_popup_back");
            view.ContinueButton.GetLabel().text = localization.GetText(IsAtLastStep() ? "tutorial_popup_finish" : "tutorial_popup_next");
            // For step 2 of 5, the header key is formatted with 2 and 5.
            view.HeaderLabel.text = localization.GetText("tutorial_popup_header", _currentStep, TotalSteps);
            view.StepBackButton.gameObject.SetActive(!IsAtFirstStep());
            view.DescriptionLabel.text = localization.GetText(stepInfo.DescriptionKey);
            // Keeps the speech box centred horizontally on its parent's pivot and applies the
            // step's vertical offset.
            view.SpeechContainer.localPosition = new Vector2(0, stepInfo.SpeechContainerYOffsetToCenter);
        }

        private bool IsAtLastStep()
        {
            return _currentStep == TotalSteps;
        }

        private bool IsAtFirstStep()
        {
            return _currentStep == 1;
        }

        private void AddHighlights(TutorialStepInfo stepInfo)
        {
            foreach (var go in stepInfo.HighlightedGameObjects)
            {
                AddHighlightToGameObject(go, stepInfo.AllowInteraction);
            }
        }

        private void AddHighlightToGameObject(GameObject gameObject, bool interactabe)
        {
            // An overriding Canvas with sorting order 100 lets the object draw in front of UI
            // sorted below 100 while staying at its place in the hierarchy.
            var canvas = gameObject.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 100;

            if (interactabe)
            {                
                // A nested Canvas needs its own GraphicRaycaster to receive clicks. Each button
                // under the object also advances the tutorial, as Continue does.
                gameObject.AddComponent<GraphicRaycaster>();
                var buttons = gameObject.GetComponentsInChildren<Button>();
                foreach (var button in buttons)
                {
                    button.onClick.AddListener(OnContinueClicked);
                }
            }
            
            _highlightedGameObjects.Add(gameObject);
        }

        private void RemoveHighlightsFromAllGameObjects()
        {
            _highlightedGameObjects.ForEach(x =>
            {
                // A raycaster here marks an object highlighted with interaction, whose buttons had
                // Continue listeners added.
                var raycastTarget = x.GetComponent<GraphicRaycaster>();
                if (raycastTarget != null)
                {
                    // GraphicRaycaster requires a Canvas, so it has to be removed before the
                    // Canvas below can be destroyed.
                    GameObject.DestroyImmediate(raycastTarget);
                    var buttons = x.GetComponentsInChildren<Button>();
                    foreach (var button in buttons)
                    {
                        button.onClick.RemoveListener(OnContinueClicked);
                    }
                }

                // DestroyImmediate removes the Canvas in the same frame, so the next step's
                // AddComponent<Canvas> on the same object doesn't meet the old one.
                GameObject.DestroyImmediate(x.GetComponent<Canvas>());
            });
            
            _highlightedGameObjects.Clear();
        }
    }
}
