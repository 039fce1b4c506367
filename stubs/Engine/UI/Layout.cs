// Stand-in for UnityEngine.UI scroll rect, layout groups and graphic raycaster: they hold their values; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform _content;
        [SerializeField] private float _horizontalPosition;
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

        public float horizontalNormalizedPosition
        {
            get { return _horizontalPosition; }
            set { _horizontalPosition = value; }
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
}
