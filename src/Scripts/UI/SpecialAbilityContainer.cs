using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.UI
{
    public class SpecialAbilityContainer : MonoBehaviour
    {
        public Button Button;
        public Image Icon;
        public TextMeshProUGUI NameLabel;
        public Image ProgressBar;

        public event Action<SpecialPlayerAbility> OnClicked;

        private SpecialPlayerAbility _ability;

        private void Awake()
        {
            Button.onClick.AddListener(() => OnClicked?.Invoke(_ability));
        }

        public void UpdateSpecialAbility(SpecialPlayerAbility ability, ISpecialAbilitiesModel specialAbilitiesModel, float progress)
        {
            _ability = ability;
            bool hasAbility = ability != null && ability.HasAbility();
            Icon.gameObject.SetActive(hasAbility);
            ProgressBar.fillAmount = progress;
            if (!hasAbility)
            {
                NameLabel.text = string.Empty;
                return;
            }
            Icon.sprite = this.GetService<IAssetsCache>().GetSpriteByName(ability.type);
            SpecialAbilityVO abilityInfo = specialAbilitiesModel.GetDtoForSpecialType(ability.type);
            NameLabel.text = abilityInfo == null ? ability.type : this.GetService<ILocalizationService>().GetText(abilityInfo.nameLocaKey);
        }
    }
}
