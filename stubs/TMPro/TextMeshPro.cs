// Stand-in for TextMesh Pro's UI text and input field (Unity package replacement): TMP_Text and TextMeshProUGUI hold their text and colour; TMP_InputField holds its text.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";

        public virtual string text { get { return m_text; } set { m_text = value; } }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";

        /// <summary>The text (null is kept as "").</summary>
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
