/*
 * Tracks a placeholder card in the squad drag area that slides to positions a slot group assigns.
 * Its ordering values come from TemporaryPosition rather than its drawn position, so a group
 * sorting children by GetOrderX and GetOrderY places it by that stored point.
 */
namespace Alsanor.RoadToGlory.UI
{
	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	public class ShadowDragHandler : MonoBehaviour, IPlayerDragHandler
	{
		private const float ANIMATION_DURATION = 0.05f;

		public Image ShadowImage;
		public Vector3 TemporaryPosition;
		
		private Vector2 _tweenDestination;
		
		private Tweener _tween;

		public GridPoint GridPosition { get; set; }

		public string PlayerId { get; set; }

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
				// Starts a new 0.05 second linear tween on every call and stores it in _tween.
				_tween = RectTransform.DOAnchorPos(position, ANIMATION_DURATION).SetEase(Ease.Linear);
		}

		public float GetOrderX()
		{
			return TemporaryPosition.x;
		}

		public float GetOrderY()
		{
			return TemporaryPosition.y;
		}

		private bool ShouldTween()
		{
			if (_tween == null)
			{
				return true;
			}
			else
			{
				return !_tween.IsPlaying();
			}
		}
	}
}
