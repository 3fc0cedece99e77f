// Stand-in for Unity's UI graphics (UnityEngine.UI): Image, Text and Button state, with
// CrossFadeAlpha fading the canvas renderer's alpha over its duration in scaled or unscaled time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1f;

        public float GetAlpha() { return alpha; }

        public void SetAlpha(float value) { alpha = value; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        class Fade
        {
            public Graphic graphic;
            public float from, to, duration, elapsed;
            public bool ignoreTimeScale;
        }

        static readonly List<Fade> fades = new List<Fade>();

        static Graphic()
        {
            Engine.resets.Add(fades.Clear);
            Engine.tickers.Add(Tick);
        }

        public Color color = Color.white;

        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        /// <summary>Fades the canvas renderer's alpha to alpha over duration seconds; a new fade replaces a running one.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fades.RemoveAll(f => f.graphic == this);
            if (duration <= 0) { canvasRenderer.SetAlpha(alpha); return; }
            fades.Add(new Fade { graphic = this, from = canvasRenderer.GetAlpha(), to = alpha, duration = duration, ignoreTimeScale = ignoreTimeScale });
        }

        static void Tick(float scaled, float unscaled)
        {
            foreach (Fade f in fades.ToList())
            {
                f.elapsed += f.ignoreTimeScale ? unscaled : scaled;
                float t = Mathf.Clamp01(f.elapsed / f.duration);
                f.graphic.canvasRenderer.SetAlpha(f.from + (f.to - f.from) * t);
                if (t >= 1 || f.graphic.destroyed) fades.Remove(f);
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        /// <summary>Sizes the image to its sprite; placeholder sprites carry no size, so nothing changes.</summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
