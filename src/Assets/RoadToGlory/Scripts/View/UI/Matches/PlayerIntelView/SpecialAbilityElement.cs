/*
 * Shows a player's special-ability icon. The whole container is hidden when no sprite is given,
 * and a glow shows when highlight is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
     public class SpecialAbilityElement : AbstractTeamPlayerDisplayElement
    {
        [SerializeField]
        private Image specialAbilityImage;
        
        [SerializeField]
        private GameObject specialAbilityContainer;

        [SerializeField]
        private Image specialAbilityGlow;

        public override TeamPlayerElementType Type
        {
            get
            {
                return TeamPlayerElementType.specialAbility;
            }
        }

        public void Setup(Sprite abilitySprite, bool highlight = false)
        {
            // highlight defaults to false, so callers that omit it turn off any glow left from an
            // earlier Setup.
            specialAbilityGlow.gameObject.SetActive(highlight);
            // A null sprite hides the container instead of showing an empty image.
            specialAbilityContainer.SetActive(abilitySprite != null);
            specialAbilityImage.sprite = abilitySprite;
        }

    }
}
