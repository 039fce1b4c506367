using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class TwoStepButton : MonoBehaviour
    {
        public Button Button;
        public TextMeshProUGUI Label;
        public GameObject ConfirmContainer;
        public TextMeshProUGUI CostLabel;
        public Image CostIcon;

        public event Action OnConfirmClicked;

        private bool _confirming;

        private void Awake()
        {
            Button.onClick.AddListener(HandleClick);
            ShowConfirm(false);
        }

        private void OnDisable()
        {
            ShowConfirm(false);
        }

        public void Configure(string label, Sprite costIcon)
        {
            Label.text = label;
            CostIcon.sprite = costIcon;
            ShowConfirm(false);
        }

        public void SetCost(string cost)
        {
            CostLabel.text = cost;
        }

        private void HandleClick()
        {
            if (!_confirming)
            {
                ShowConfirm(true);
                return;
            }
            ShowConfirm(false);
            OnConfirmClicked?.Invoke();
        }

        private void ShowConfirm(bool confirming)
        {
            _confirming = confirming;
            Label.gameObject.SetActive(!confirming);
            ConfirmContainer.SetActive(confirming);
        }
    }
}
