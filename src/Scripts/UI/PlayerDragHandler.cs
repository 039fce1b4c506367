/*
 * Makes one player card in the squad drag area respond to pointer input and animated placement.
 * Unity's event system calls the drag and pointer handlers. Each drag phase raises a delegate so
 * an outside controller can decide where the card lands, while the card itself only follows the
 * pointer, scales up on press and scales back on release. Slot groups place the card through
 * MoveToPosition and sort it by its world position through GetOrderX and GetOrderY.
 * UpdateWithTeamPlayer must run before UpdateConditionElement, because it creates
 * CompactPlayerView.
 */
namespace Alsanor.RoadToGlory.UI
{
	using System;
	using DG.Tweening;
	using Teams;
	using UIExtensions;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;
	using View;

	/// <summary>
	/// Handles the dragging of player prefabs within the drag and drop area of the squad view
	/// </summary>
	public class PlayerDragHandler : MonoBehaviour, IEventSystemHandler, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPlayerDragHandler
	{
		public delegate void PlayerClickEventHandler(PlayerDragHandler target, string playerID);
		public delegate void PlayerDragEventHandler(PointerEventData eventData, PlayerDragHandler target);

		private const float ANIMAITON_DURATION = 0.1f;
		
		public PlayerClickEventHandler OnClick;
		public PlayerDragEventHandler OnPlayerDrag;
		public PlayerDragEventHandler OnPlayerStartDrag;
		public PlayerDragEventHandler OnPlayerEndDrag;
		
		[SerializeField] public RectTransform CompactPlayerViewContainer;
		
		public PlayerSlotGroup ParentGroup;
		public PlayerTypes PlayerType;
		public ICompactPlayerView CompactPlayerView;
		public bool IsDragged;
		public bool IsDraggable = true;
		public bool IsAllowedDropTarget = true;
		public CanvasGroup CanvasGroup;

		private Tweener _tween;
		
		public string PlayerId {get; set;}

		public bool IsPlayerInCorrectPosition
		{
			get
			{
				// True only when the card sits in a group whose type matches the player's
				// position; a card with no group counts as misplaced.
				return ParentGroup != null && ParentGroup.groupType == PlayerType;
			}
		}

		public GridPoint GridPosition { get; set; }

		private RectTransform _rectTransform;
		public RectTransform RectTransform
		{
			get
			{
				if (_rectTransform == null)
				{
					_rectTransform = gameObject.GetComponent<RectTransform>();
				}
				
				return _rectTransform;
			}
		}
		
		public void MoveToPosition(Vector2 position)
		{
			// Skips the tween when the card already rests at the target, so repeated alignment
			// calls do not restart the animation.
			if (ShouldMoveToPosition(position))
			{
				_tween = RectTransform.DOAnchorPos(position, ANIMAITON_DURATION).SetEase(Ease.OutQuad);
			}
		}
		
		public void UpdateWithTeamPlayer(IFormationPlayerViewBuilder builder, TeamPlayerData player, RectTransform field)
		{
			PlayerId = player.ID;
			PlayerType = player.position;
			// The builder fills CompactPlayerView through the out parameter, then attaches it to
			// the container within the field at the card's current local position.
			builder.BuildForSquadAndTactics(player, out CompactPlayerView)
				.ResizeAndAttachPlayerToFieldContainer(
					CompactPlayerView,
					field,
					CompactPlayerViewContainer,
					transform.localPosition
				);
		}

		private bool ShouldMoveToPosition(Vector2 position)
		{
			// The first call always moves, since no tween exists yet.
			if (_tween == null)
			{
				return true;
			}
			
			var currentPosition = RectTransform.anchoredPosition;
			// Vector2.Equals compares components exactly, so a card only a tiny fraction away from
			// the target still gets a new tween.
			var hasChanged = !currentPosition.Equals(position);

			return hasChanged;
		}

		public float GetOrderX()
		{
			return transform.position.x;
		}

		public float GetOrderY()
		{
			return transform.position.y;
		}

		private void SetTint(Color color)
		{
			var image = GetComponent<Image>();
			image.color = color;
		}

		public void SetParentGroup(PlayerSlotGroup parent)
		{
			ParentGroup = parent;
		}
		
		public void OnBeginDrag(PointerEventData eventData)
		{
			if (!IsDraggable)
				return;
				
			// Becoming the last sibling draws the dragged card above the other cards in the same
			// parent.
			transform.SetAsLastSibling();
			IsDragged = true;
			
			if (OnPlayerStartDrag != null)
			{
				OnPlayerStartDrag(eventData, this);
			}
		}
		
		public void OnDrag(PointerEventData eventData)
		{
			if (!IsDraggable)
				return;
				
			// The pointer's screen position is assigned directly as the world position.
			transform.position = eventData.position;
		
			if (OnPlayerDrag != null)
			{
				OnPlayerDrag(eventData, this);
			}
		}
		
		public void OnEndDrag(PointerEventData eventData)
		{
			if (!IsDraggable)
				return;
				
			// Returns the card to normal size after the 1.1 scale applied on pointer down.
			transform.DOScale(1, ANIMAITON_DURATION);
			
			IsDragged = false;
			
			if (OnPlayerEndDrag != null)
			{
				OnPlayerEndDrag(eventData, this);
			}
		}
		
		public void OnPointerDown(PointerEventData eventData)
		{
			if (!IsDraggable)
				return;
				
			transform.DOScale(1.1f, ANIMAITON_DURATION);
		}
		
		public void OnPointerUp(PointerEventData eventData)
		{
			if (!IsDraggable)
				return;
				
			transform.DOScale(1, ANIMAITON_DURATION);
		}
		
		public void OnPointerClick (PointerEventData eventData)
		{
			// Clicks are ignored while IsDragged is set; unlike the other handlers, this one does
			// not check IsDraggable.
			if (!IsDragged && OnClick != null)
			{
				OnClick(this, PlayerId);
			}
		}
		
		public void UpdateGroupRaycasts(bool isBlocking)
		{
			if (CanvasGroup != null)
			{
				CanvasGroup.blocksRaycasts = isBlocking;
			}
		}

		public void UpdateConditionElement(TeamPlayerData player, float predictedConditionForNextMatch, bool animate = false)
		{
			// Feeds the current and predicted condition to the card's condition element and
			// re-renders it, animated only on request.
			var conditionElement = CompactPlayerView.GetElement<ConditionElement>();
			conditionElement.Setup(player.condition, predictedConditionForNextMatch, 0f);

			CompactPlayerView.RenderElement<ConditionElement>(animate);
		}
	}
}
