/*
 * Plain stand-in for the engine's UI components (UnityEngine.UI): Graphic with its colour and
 * material, Text, Image, RawImage, Button, Slider, Toggle and ScrollRect as plain values with their
 * events, and the Texture, Sprite and Font assets they refer to. No layout, no drawing: a cross fade
 * moves the colour's alpha over time, a click is what the host delivers with OnPointerClick.
 */
using System.Collections;
using System.Collections.Generic;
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
        static Material defaultMaterial;
        Material materialValue;
        int fade;

        public Color color = Color.white;

        // Null gives the shared default material back, as the engine does.
        public virtual Material material
        {
            get { return materialValue ?? (defaultMaterial = defaultMaterial ?? new Material((Shader)null) { name = "Default UI Material" }); }
            set { materialValue = value; }
        }

        public virtual Texture mainTexture { get { return null; } }

        public virtual void SetAllDirty() { }

        // Moves color.a to alpha over duration seconds (scaled or not); at once when the graphic is
        // not active. A later call replaces a fade under way.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fade++;
            if (duration <= 0f || !isActiveAndEnabled) color.a = alpha;
            else StartCoroutine(Fade(fade, color.a, alpha, duration, ignoreTimeScale));
        }

        IEnumerator Fade(int id, float from, float to, float duration, bool ignoreTimeScale)
        {
            for (float t = 0f; t < duration;)
            {
                yield return null;
                if (fade != id) yield break;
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

        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent clickEvent;
        List<object> clickCalls;

        public ButtonClickedEvent onClick
        {
            get { return UnityEventBase.Bind(ref clickEvent, ref clickCalls); }
            set { clickEvent = value; clickCalls = value?.calls; }
        }

        // A click: onClick runs when the button is active, enabled and interactable.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        SliderEvent valueEvent;
        List<object> valueCalls;
        float valueField, minValueField, maxValueField = 1f;

        public SliderEvent onValueChanged
        {
            get { return UnityEventBase.Bind(ref valueEvent, ref valueCalls); }
            set { valueEvent = value; valueCalls = value?.calls; }
        }

        public float minValue { get { return minValueField; } set { minValueField = value; Set(valueField, true); } }

        public float maxValue { get { return maxValueField; } set { maxValueField = value; Set(valueField, true); } }

        // Kept within minValue..maxValue; onValueChanged runs when the kept value changes.
        public float value { get { return valueField; } set { Set(value, true); } }

        public void SetValueWithoutNotify(float input) { Set(input, false); }

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, minValueField, maxValueField);
            if (v == valueField) return;
            valueField = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        ToggleEvent valueEvent;
        List<object> valueCalls;
        bool isOnField;

        public ToggleEvent onValueChanged
        {
            get { return UnityEventBase.Bind(ref valueEvent, ref valueCalls); }
            set { valueEvent = value; valueCalls = value?.calls; }
        }

        // onValueChanged runs when the value changes.
        public bool isOn { get { return isOnField; } set { Set(value, true); } }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        void Set(bool value, bool notify)
        {
            if (value == isOnField) return;
            isOnField = value;
            if (notify) onValueChanged.Invoke(value);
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
