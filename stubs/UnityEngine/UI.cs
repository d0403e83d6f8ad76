// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Something drawn on the UI: a colour (white by default).</summary>
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic
    {
    }

    /// <summary>A sprite on the UI; fillAmount (0 to 1, default 1) is how much of it shows.</summary>
    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Filled = 3 }

        public Sprite sprite;
        public Type type = Type.Simple;
        [SerializeField] float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    /// <summary>Base of the controls: interactable.</summary>
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>A click on it stops here and runs nothing.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }

    /// <summary>A value between 0 and 1.</summary>
    public class Slider : Selectable
    {
        [SerializeField] float m_Value;

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } }

        public virtual float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
