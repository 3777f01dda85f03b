// Stand-in for Unity's UI package (UnityEngine.UI): texts, images and buttons hold what the scripts
// set; nothing is drawn.
using System.Collections;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        float fill = 1;

        public Sprite sprite;
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        // Kept within 0..1.
        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }

        // The alpha moves to its target over the duration, frame by frame.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => StartCoroutine(Fade(alpha, duration, ignoreTimeScale));

        IEnumerator Fade(float alpha, float duration, bool ignoreTimeScale)
        {
            float from = canvasRenderer.GetAlpha();
            for (float t = 0; t < duration;)
            {
                yield return null;
                t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                canvasRenderer.SetAlpha(from + (alpha - from) * Mathf.Clamp01(t / duration));
            }
        }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
