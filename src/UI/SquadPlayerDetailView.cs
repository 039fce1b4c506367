/*
 * Holds Unity Inspector references for a squad player's detail panel: buttons, labels, a jersey
 * image, and rating, stats, ability and info widgets. Other code fills and wires these fields.
 */
using Alsanor.RoadToGlory.Mediators;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
	public class SquadPlayerDetailView : MediatorView
	{
		/// <summary>
		/// Header only groups the following fields under captions in the Unity Inspector.
		/// </summary>
		[Header("Buttons")]
		public Button CloseButton;

		[Header("Labels")]
        public TextMeshProUGUI PlayerNameLabel;
        public TextMeshProUGUI PlayerAgeLabel;
        public TextMeshProUGUI CenterHeaderLabel;
        public TextMeshProUGUI InjuredDaysLabel;

		[Header("Transforms")]
        public RectTransform CureBackgroundContainer;

		[Header("Images")]
		public Image PlayerJerseyImage;

		[Header("Other")]
        public PlayerPosition PlayerPosition;
		public PlayerLevelRatingBar LevelRatingBar;
		public TwoStepButton RestOrCureButton;
        public SpecialAbilityContainer SpecialAbilityContainer;
        public PlayerInfoBoxView PlayerInfoBoxView;
        public PlayerStatsElement PlayerStatsElement;

        [Header("Release Player")]
        public Button ReleaseButton;

	}
}
