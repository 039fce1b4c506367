/*
 * Wraps a Unity button on the auction details screen. While enabled, it relays clicks through
 * OnAuctionButtonClicked, and SetLabels gives it a localized label with an optional token cost.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.UI.Transfer.BiddingDetails
{
    public class AuctionButton : MonoBehaviour
    {
        public RectTransform CostPanel;
        public TextMeshProUGUI MainLabel;
        public TextMeshProUGUI CostLabel;
        public Button Button;

        /// <summary>
        /// Starts as a no-op delegate, and the event only adds or removes handlers, so
        /// HandleClicked can invoke it without a null check.
        /// </summary>
        Action _OnAuctionButtonClicked = () => { };

        public event Action OnAuctionButtonClicked
        {
            add
            {
                _OnAuctionButtonClicked += value;
            }

            remove
            {
                _OnAuctionButtonClicked -= value;
            }
        }

        public bool Interactable
        {
            get
            {
                return Button.interactable;
            }
            set
            {
                Button.interactable = value;
            }
        }

        /// <summary>
        /// The listener is added on enable and removed on disable, so clicks are relayed only while
        /// the button is active.
        /// </summary>
        public void OnEnable()
        {
            Button.onClick.AddListener(HandleClicked);
        }

        public void OnDisable()
        {
            Button.onClick.RemoveListener(HandleClicked);
        }


        void HandleClicked()
        {
            _OnAuctionButtonClicked();
        }

        /// <summary>
        /// Looks up the localization service on every call. A token count of 0 hides the cost
        /// panel; any other value, negative included, is shown.
        /// </summary>
        public void SetLabels(string mainKey, int tokens = 0)
        {
            string text = this.GetService<ILocalizationService>().GetText(mainKey);

            MainLabel.text = text;

            CostPanel.gameObject.SetActive(tokens != 0);
            if (tokens != 0)
            {
                CostLabel.text = tokens.ToString();
            }
        }
    }
}
