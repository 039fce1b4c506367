using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.UI
{
    public class TrainingCard : MonoBehaviour
    {
        public Image Icon;
        public TextMeshProUGUI AmountLabel;

        public void UpdateWithData(CardType type, CardType baseType, int amount, CardRarity rarity)
        {
            Icon.sprite = this.GetService<IAssetsCache>().GetSpriteByName(baseType.ToString());
            AmountLabel.text = "x" + amount;
        }
    }
}
