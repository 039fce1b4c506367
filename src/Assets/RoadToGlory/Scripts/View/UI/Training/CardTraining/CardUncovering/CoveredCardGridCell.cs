/*
 * One card cell in the uncovering grid. It forwards pointer clicks to an assignable OnClick
 * callback and, when uncovered, plays an animator trigger named after the card's rarity.
 */
using UnityEngine;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI
{
    public class CoveredCardGridCell : MonoBehaviour
    {
        private const string AnimatorNormal = "normal";
        private const string AnimatorRare = "rare";
        private const string AnimatorLegendary = "legendary";

        public System.Action OnClick { get; set; }
        public bool Covered { get; set; }
        
        public TrainingCard TrainingCard;
        
        private Animator _animator;
        private CardRarity _cardRarity;

        private void Awake()
        {
            _animator = GetComponent<Animator>();
            // The click handler is added in code once per cell and reads OnClick at click time, so
            // callers can replace or clear the callback later.
            var handler = gameObject.AddComponent<PointerEventHandler>();
            
            handler.OnClick += () =>
            {
                // Because of this null check, clicks on a cell whose callback was cleared do
                // nothing.
                if (OnClick != null)
                {
                    OnClick();
                }
            };
        }

        public void Reset()
        {
            _animator.CrossFade("UncoverCard", 0f);
            OnClick = null;
        }
        
        public void SetRarity(CardRarity rarity)
        {
            _cardRarity = rarity;
        }

        public void Uncover()
        {
            // The trigger name is the rarity's enum name, so the animator's triggers must match
            // those names exactly.
            _animator.SetTrigger(_cardRarity.ToString());
            Covered = false;
        }
    }
}
