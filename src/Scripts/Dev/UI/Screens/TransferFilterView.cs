/*
 * Holds the scene references for the transfer filter popup: three buttons with their labels, ten
 * position toggles, the age slider and the player count label. Header attributes group them in the
 * Unity inspector.
 */
using Alsanor.RoadToGlory.Mediators;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class TransferFilterView : MediatorView
    {
        [Header("buttons")]
        public Button cancelButton;
        public TextMeshProUGUI cancelLabel;
        public Button confirmButton;
        public TextMeshProUGUI confirmationLabel;
        public Button resetFilterButton;
        public TextMeshProUGUI resetFilterLabel;

        [Header("position toggles")]
        public Toggle STR_Toggle;
        public Toggle AMC_Toggle;
        public Toggle MC_Toggle;
        public Toggle LW_Toggle;
        public Toggle RW_Toggle;
        public Toggle GK_Toggle;
        public Toggle RB_Toggle;
        public Toggle LB_Toggle;
        public Toggle CB_Toggle;
        public Toggle DMC_Toggle;
        public TextMeshProUGUI positionLabel;

        [Header("age selection")]
        public MinMaxSlider ageSlider;
        public TextMeshProUGUI amountPlayers;
        public TextMeshProUGUI ageLabel;

        /// <summary>
        /// Unity calls OnValidate in the editor when inspector values change. This body is empty.
        /// </summary>
        public void OnValidate()
        {
        }
    }
}
