/*
 * Marks a UI spot for a tutorial effect prefab that is shown while its task is active and
 * unresolved, with an optional parent and a fade-in delay.
 */
using UnityEngine;
using Alsanor.RoadToGlory.Ftue;

namespace Alsanor.RoadToGlory.UI
{
    public class FeatureTutorialEffectTarget : MonoBehaviour
    {
        public GameObject Effect;
        public TaskType Task;
        
        [Space(order=0)]
        [Header("Optional Parenting Target", order = 1)]
        [Header("If this is not set, the effect will be parented to the mediator", order = 2)]
        [Space(order=3)]
        public RectTransform Parent;
        
        public float ShowDelayInSeconds = 5;
    }
}
