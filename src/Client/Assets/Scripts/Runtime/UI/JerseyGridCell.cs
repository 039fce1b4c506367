namespace Alsanor.RoadToGlory.UI
{
	using System;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;
	using TMPro;

	/// <summary>
	/// {@link CustomizationKitGridCell} used by the {@link JerseyCustomizationView} to display and select a {@link Jersey}.
	/// </summary>
	public class JerseyGridCell : CustomizationKitGridCell
	{
		public event Action<JerseyGridCell> OnHomeClicked;
		public event Action<JerseyGridCell> OnAwayClicked;
		public event Action<JerseyGridCell> OnCancelClicked;
		public event Action<JerseyGridCell> OnCellClick;

		public Image JerseyImage;

		public GameObject HomeOrAwayOverlay;
		public Button HomeKitButton;
		public Button AwayKitButton;
		public Button CancelButton;

		public TextMeshProUGUI InstructionLabel;
		public TextMeshProUGUI HomeKitButtonLabel;
		public TextMeshProUGUI AwayKitButtonLabel;
		public TextMeshProUGUI CancelButtonLabel;

		/// <summary>
		/// Shows the home or away overlay.
		/// </summary>
		public void ShowHomeOrAwayOverlay(bool var)
		{
			HomeOrAwayOverlay.gameObject.SetActive(var);
		}

		/// <inheritdoc cref="CustomizationKitGridCell.OnPointerClick"/>
		public override void OnPointerClick(PointerEventData eventData)
		{
			if (OnCellClick != null)
			{
				OnCellClick.Invoke(this);
			}
		}

		/// <inheritdoc cref="CustomizationKitGridCell.RemoveListeners"/>
		public override void RemoveListeners()
		{
			OnHomeClicked = null;
			OnAwayClicked = null;
			OnCancelClicked = null;
			OnCellClick = null;
		}

		/// <summary>
		/// Awake this instance. Adds button listeners and initializes UI elements.
		/// </summary>
		void Awake()
		{
			CancelButton.onClick.AddListener(() => OnCancelClicked(this));
			HomeKitButton.onClick.AddListener(() => OnHomeClicked(this));
			AwayKitButton.onClick.AddListener(() => OnAwayClicked(this));

			ShowHomeOrAwayOverlay(false);
			EnablePickedHighlight(false);
		}
	}
}
