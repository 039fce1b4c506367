using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class ConditionElement : AbstractTeamPlayerDisplayElement
    {
        private const float MaxCondition = 100f;
        private const float AnimationDuration = 0.5f;

        [SerializeField]
        private Image conditionBar;

        [SerializeField]
        private Image predictionBar;

        [SerializeField]
        private TextMeshProUGUI conditionLabel;

        private float _condition;
        private float _predictedCondition;

        public override TeamPlayerElementType Type
        {
            get { return TeamPlayerElementType.condition; }
        }

        public void Setup(float condition, float predictedCondition, float conditionUse = 0f)
        {
            _condition = condition;
            Refresh(predictedCondition, conditionUse);
        }

        public void Refresh(float predictedCondition, float conditionUse)
        {
            _predictedCondition = predictedCondition;
            Render();
        }

        public override void Render()
        {
            conditionBar.DOKill();
            predictionBar.DOKill();
            conditionBar.fillAmount = _condition / MaxCondition;
            predictionBar.fillAmount = _predictedCondition / MaxCondition;
            conditionLabel.text = Mathf.RoundToInt(_condition).ToString();
        }

        public override void RenderWithAnimation()
        {
            conditionBar.DOKill();
            predictionBar.DOKill();
            conditionBar.DOFillAmount(_condition / MaxCondition, AnimationDuration);
            predictionBar.DOFillAmount(_predictedCondition / MaxCondition, AnimationDuration);
            conditionLabel.text = Mathf.RoundToInt(_condition).ToString();
        }
    }
}
