// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems), which can't be had
// here. Only what the game's scripts call.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour { }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
        public bool raycastTarget = true;
        float fadeFrom, fadeTo, fadeTime, fadeElapsed = -1;
        bool fadeUnscaled;

        /// <summary>The alpha moves to the target over the duration.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = color.a;
            fadeTo = alpha;
            fadeTime = duration;
            fadeElapsed = 0;
            fadeUnscaled = ignoreTimeScale;
        }

        void Update()
        {
            if (fadeElapsed < 0) return;
            fadeElapsed += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = fadeTime > 0 ? Math.Min(1, fadeElapsed / fadeTime) : 1;
            // This stub fades color.a itself, unlike Unity, where CrossFadeAlpha fades the
            // CanvasRenderer's alpha and leaves the Image's color unchanged.
            color.a = fadeFrom + (fadeTo - fadeFrom) * t;
            if (t >= 1) fadeElapsed = -1;
        }
    }

    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1;
        float current;

        /// <summary>Kept between minValue and maxValue.</summary>
        public float value
        {
            get => current;
            set => current = Math.Max(minValue, Math.Min(maxValue, value));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
