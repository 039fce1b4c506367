// Stand-in for TextMesh Pro (TMPro): a text component that holds its text; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [UnityEngine.SerializeField] private string _text = "";

        public float outlineWidth;
        public UnityEngine.Color32 outlineColor;

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
