/*
 * Plain stand-in for the engine's UI components (UnityEngine.UI): Graphic with its colour and
 * material, Text, Image, RawImage, Button, Slider, Toggle and ScrollRect as plain values with their
 * events, and the Texture, Sprite and Font assets they refer to. No layout, no drawing: a cross fade
 * moves the colour's alpha over time, a click is what the host delivers with OnPointerClick.
 */
using System.Collections;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Sprite : Object { }

    public class Font : Object
    {
        public object[] characterInfo;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        int fade;

        public Color color = Color.white;
        public Material material;

        public virtual Texture mainTexture { get { return null; } }

        public virtual void SetAllDirty() { }

        // Moves color.a to alpha over duration seconds (scaled or not); a later call replaces a fade
        // under way.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            StartCoroutine(Fade(++fade, color.a, alpha, duration, ignoreTimeScale));
        }

        IEnumerator Fade(int id, float from, float to, float duration, bool ignoreTimeScale)
        {
            for (float t = 0f; t < duration && fade == id;)
            {
                yield return null;
                t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                color.a = Mathf.Lerp(from, to, t / duration);
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;

        public override Texture mainTexture { get { return texture; } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A click: onClick runs when the button is active, enabled and interactable.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        float valueField;

        // Kept within 0..1; onValueChanged runs when the value changes.
        public float value
        {
            get { return valueField; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == valueField) return;
                valueField = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool isOnField;

        // onValueChanged runs when the value changes.
        public bool isOn
        {
            get { return isOnField; }
            set
            {
                if (value == isOnField) return;
                isOnField = value;
                onValueChanged.Invoke(value);
            }
        }

        // A click flips isOn when the toggle is active, enabled and interactable.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) isOn = !isOn;
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;

        // 1 is the top, 0 the bottom; a plain value, as there is no layout.
        public float verticalNormalizedPosition = 1f;
    }
}
