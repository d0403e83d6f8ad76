// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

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

    /// <summary>A value between 0 and 1; onValueChanged runs when it changes.</summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } }

        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }
}
