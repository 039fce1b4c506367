// Stand-in for UnityEngine.UI scroll rect, layout groups, graphic raycaster and rect mask: they hold their values; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform _content;
        [SerializeField] private float _verticalPosition = 1f;

        public bool horizontal = true;

        // A scroll view always has its content object; one is made when none was set.
        public RectTransform content
        {
            get
            {
                if (_content == null)
                {
                    var child = new GameObject("content", typeof(RectTransform));
                    child.transform.SetParent(transform, false);
                    _content = child.transform as RectTransform;
                }
                return _content;
            }
            set { _content = value; }
        }

        // As Unity's, the horizontal position is where the content lies: 0 with its left edge at the view's, 1 with its right edge at the view's;
        // setting it moves the content.
        public float horizontalNormalizedPosition
        {
            get
            {
                float hidden = content.rect.width - View.width;
                float offset = View.x - ContentMin;
                return hidden > 0f ? offset / hidden : offset > 0f ? 1f : 0f;
            }
            set
            {
                var position = content.localPosition;
                position.x += View.x - value * Mathf.Max(0f, content.rect.width - View.width) - ContentMin;
                content.localPosition = position;
            }
        }

        private Rect View
        {
            get { return ((RectTransform)transform).rect; }
        }

        private float ContentMin
        {
            get { return content.localPosition.x + content.rect.x; }
        }

        public float verticalNormalizedPosition
        {
            get { return _verticalPosition; }
            set { _verticalPosition = value; }
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }

    // Clips what lies under it to its rect: the host's screen leaves out a page of its scroll view's content that lies outside it.
    public class RectMask2D : UIBehaviour
    {
    }
}
