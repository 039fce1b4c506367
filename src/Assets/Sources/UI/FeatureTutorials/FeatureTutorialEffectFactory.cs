/*
 * Places tutorial highlight effects in the currently opened view and removes them once their task
 * is no longer active or has been resolved. When a new task starts, stale effects are destroyed
 * first, and then the opened mediator's hierarchy is scanned for FeatureTutorialEffectTarget
 * components. Finishing the tutorial runs only the cleanup. Each target gets at most one effect
 * instance, tracked in a dictionary keyed by target, and target arrays are cached per root
 * transform instance ID. Effects with a CanvasGroup start invisible and fade in after the target's
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.UI
{
    public class FeatureTutorialEffectFactory : IFeatureTutorialEffectFactory
    {
        /// <summary>
        /// Owns each spawned effect instance. A key here blocks a second spawn for the same target
        /// until UpdateActiveEffects removes it.
        /// </summary>
        private readonly Dictionary<FeatureTutorialEffectTarget, GameObject> _activeEffectsDictionary = new Dictionary<FeatureTutorialEffectTarget, GameObject>();
        /// <summary>
        /// Filled on the first lookup of a root and never refreshed, so targets added to that
        /// hierarchy after its first scan are not found.
        /// </summary>
        private readonly Dictionary<int, FeatureTutorialEffectTarget[]> _tutorialEffectTargetsCache = new Dictionary<int, FeatureTutorialEffectTarget[]>();

        [Inject] public ITaskManager TaskManager { get; set; }
        [Inject] public IViewManager ViewManager { get; set; }
        [Inject] public StartedNewTaskSignal StartedNewTaskSignal { get; set; }
        [Inject] public UserFinishedFtueSignal UserFinishedFtueSignal { get; set; }

        /// <summary>
        /// Signal listeners are wired here because StrangeIoC sets injected properties only after
        /// construction.
        /// </summary>
        [PostConstruct]
        public void PostConstruct()
        {
            StartedNewTaskSignal.AddListener(OnNewTaskStarted);
            UserFinishedFtueSignal.AddListener(UpdateActiveEffects);
        }
        
        private void OnNewTaskStarted()
        {
            UpdateActiveEffects();
            AddEffectsToCurrentView();
        }
        
        private void UpdateActiveEffects()
        {
            // Removals are gathered and applied after the loop, because removing from a Dictionary
            // during its enumeration throws.
            var destroyedEffectTargets = new List<FeatureTutorialEffectTarget>();
            foreach (var activeEffect in _activeEffectsDictionary)
            {
                if (ShouldShowEffectAtTarget(activeEffect.Key))
                {
                    continue;
                }

                GameObject.DestroyImmediate(activeEffect.Value);
                destroyedEffectTargets.Add(activeEffect.Key);
            }

            destroyedEffectTargets.ForEach(x =>
            {
                _activeEffectsDictionary.Remove(x);
            });
        }

        private bool ShouldShowEffectAtTarget(FeatureTutorialEffectTarget effectTarget)
        {
            return TaskManager.IsTaskActive(effectTarget.Task) && !TaskManager.IsTaskResolved(effectTarget.Task);
        }

        public void AddEffectsToCurrentView()
        {
            var mediator = ViewManager.GetOpenedMediator();

            if (mediator == null)
            {
                return;
            }
            
            var view = mediator.GetRootTransform();
            var effectTargets = FindEffectTargetsInView(view);

            foreach (var effectTarget in effectTargets)
            {
                ShowEffectInView(effectTarget, view);
            }
        }

        private FeatureTutorialEffectTarget[] FindEffectTargetsInView(RectTransform view)
        {
            FeatureTutorialEffectTarget[] effectTargetsInView;

            // GetComponentsInChildren without includeInactive finds only active targets, and that
            // first result is reused for the same root from then on.
            if (!_tutorialEffectTargetsCache.TryGetValue(view.GetInstanceID(), out effectTargetsInView))
            {
                effectTargetsInView = view.GetComponentsInChildren<FeatureTutorialEffectTarget>();
                _tutorialEffectTargetsCache[view.GetInstanceID()] = effectTargetsInView;
            }

            return effectTargetsInView;
        }
        
        private void ShowEffectInView(FeatureTutorialEffectTarget effectTarget, RectTransform view)
        {
            // Skips targets that already have a live effect, so repeated task starts don't stack
            // copies.
            if (_activeEffectsDictionary.ContainsKey(effectTarget) || !ShouldShowEffectAtTarget(effectTarget))
            {
                return;
            }

            var effectInstance = GameObject.Instantiate(effectTarget.Effect);
            var target = GetParentForEffect(effectTarget, view);
            
            ApplyTargetTransformations(effectInstance, target);
            _activeEffectsDictionary[effectTarget] = effectInstance;

            CanvasGroup canvasGroup = effectInstance.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
              // ShowDelayed hides the effect at once, waits ShowDelayInSeconds, then fades alpha
              // to 1 over two seconds.
              Job.make(ShowDelayed(canvasGroup, effectTarget.ShowDelayInSeconds), true);
            }
        }

        private static RectTransform GetParentForEffect(FeatureTutorialEffectTarget effect, RectTransform view)
        {
            // ?? tests for a C# null reference rather than Unity's destroyed-object equality, so
            // an unassigned Parent field falls back to the view.
            return effect.Parent ?? view;
        }
        
        private static void ApplyTargetTransformations(GameObject instance, RectTransform target)
        {
            RectTransform effectInstanceTransform = instance.GetComponent<RectTransform>();
            // worldPositionStays false applies the prefab's local values under the new parent.
            // Position and scale are then reset so the effect sits on the parent's pivot at unit
            // scale.
            effectInstanceTransform.SetParent(target, false);
            effectInstanceTransform.localPosition = Vector3.zero;
            effectInstanceTransform.localScale = Vector3.one;
        }

        private static IEnumerator ShowDelayed(CanvasGroup canvasGroup, float delay)
        {
            canvasGroup.alpha = 0;
            yield return new WaitForSeconds(delay);
            canvasGroup.DOFade(1, 2);
        }
    }
}
