// Stand-in for the Unity engine: UnityEngine.UI's Graphic, Image and Text. CrossFadeAlpha sets the
// canvas renderer's alpha over time, kept apart from color as in the engine.
using System.Collections;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        private Coroutine crossFade;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (crossFade != null)
                StopCoroutine(crossFade);
            crossFade = null;
            if (duration <= 0f || !gameObject.activeInHierarchy)
                canvasRenderer.SetAlpha(alpha);
            else
                crossFade = StartCoroutine(Fade(canvasRenderer.GetAlpha(), alpha, duration));
        }

        private IEnumerator Fade(float from, float to, float duration)
        {
            for (float t = 0f; t < duration; )
            {
                t += Time.deltaTime;
                canvasRenderer.SetAlpha(Mathf.Lerp(from, to, t / duration));
                yield return null;
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts import this namespace; none of its members is called.
    public static class SceneManager
    {
    }
}
