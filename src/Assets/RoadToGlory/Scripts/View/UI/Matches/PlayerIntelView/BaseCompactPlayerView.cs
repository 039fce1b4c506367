using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class BaseCompactPlayerView : MonoBehaviour, ICompactPlayerView
    {
        private const float FadedAlpha = 0.3f;
        private const float FadeDuration = 0.3f;

        public NameElement NameElement;
        public RatingElement RatingElement;
        public JerseyElement JerseyElement;
        public PositionElement PositionElement;
        public QualityElement QualityElement;
        public SpecialAbilityElement SpecialAbilityElement;
        public CenterStatusNotificationElement CenterStatusNotificationElement;
        public MarkingElement MarkingElement;

        private readonly List<AbstractTeamPlayerDisplayElement> _elements = new List<AbstractTeamPlayerDisplayElement>();
        private bool _interactable = true;

        public bool IsInteractable
        {
            get { return _interactable; }
        }

        public void Init()
        {
            _elements.Clear();
            _elements.AddRange(GetComponentsInChildren<AbstractTeamPlayerDisplayElement>(true));
            foreach (AbstractTeamPlayerDisplayElement element in _elements)
            {
                element.gameObject.SetActive(false);
                GetCanvasGroup(element.gameObject).alpha = 1f;
            }
            SetAlpha(1f);
            SetInteractable(true);
        }

        public void AddElement<T>(T element) where T : AbstractTeamPlayerDisplayElement
        {
            element.transform.SetParent(transform, false);
            _elements.Add(element);
            element.gameObject.SetActive(true);
            element.Render();
        }

        public T GetElement<T>() where T : AbstractTeamPlayerDisplayElement
        {
            return _elements.OfType<T>().FirstOrDefault();
        }

        public void ShowElement<T>(bool show) where T : AbstractTeamPlayerDisplayElement
        {
            T element = GetElement<T>();
            if (element == null)
            {
                return;
            }
            element.gameObject.SetActive(show);
            if (show)
            {
                element.Render();
            }
        }

        public void RenderElement<T>(bool animated) where T : AbstractTeamPlayerDisplayElement
        {
            T element = GetElement<T>();
            if (element == null)
            {
                return;
            }
            if (animated)
            {
                element.RenderWithAnimation();
            }
            else
            {
                element.Render();
            }
        }

        public RectTransform GetRectTransform()
        {
            return transform as RectTransform;
        }

        public void SetAlpha(float alpha, bool animate = false)
        {
            CanvasGroup canvasGroup = GetCanvasGroup(gameObject);
            canvasGroup.DOKill();
            if (animate)
            {
                canvasGroup.DOFade(alpha, FadeDuration);
            }
            else
            {
                canvasGroup.alpha = alpha;
            }
        }

        public void SetInteractable(bool interactable)
        {
            _interactable = interactable;
            GetCanvasGroup(gameObject).blocksRaycasts = interactable;
        }

        public void SetRows()
        {
            foreach (AbstractTeamPlayerDisplayElement element in _elements.OrderBy(e => e.Type))
            {
                element.transform.SetAsLastSibling();
            }
        }

        public void FadeAllExceptElement<T>() where T : AbstractTeamPlayerDisplayElement
        {
            foreach (AbstractTeamPlayerDisplayElement element in _elements)
            {
                GetCanvasGroup(element.gameObject).alpha = element is T ? 1f : FadedAlpha;
            }
        }

        private static CanvasGroup GetCanvasGroup(GameObject target)
        {
            CanvasGroup canvasGroup = target.GetComponent<CanvasGroup>();
            return canvasGroup != null ? canvasGroup : target.AddComponent<CanvasGroup>();
        }
    }
}
