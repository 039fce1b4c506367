// Stand-in for UnityEngine.UI graphics (Graphic, Image, Text): they hold their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct UIVertex
    {
    }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color _color = Color.white;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        protected virtual void OnFillVBO(List<UIVertex> vbo)
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial360
        }

        public enum Origin360
        {
            Bottom,
            Top
        }

        [SerializeField] private float _fillAmount = 1f;

        public Sprite sprite;
        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public int fillOrigin;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = value < 0f ? 0f : value > 1f ? 1f : value; }
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }
}
