// Stand-in for DOTween's shortcut extensions (DOMove, DOScale, DOFade, DOPath, DOKill, ...) on Unity components.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Snap(Vector3 v, bool snap) => snap ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;

        static TweenerCore<Vector3, Vector3, VectorOptions> V3(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration, bool snapping = false, Func<Vector3, Vector3> read = null)
            => DOTween.Make(target, getter, setter, end, duration, read ?? (v => v), (a, b, k, o) => Snap(a + (b - a) * k, o.snapping), new VectorOptions { snapping = snapping });

        static TweenerCore<float, float, FloatOptions> F(object target, DOGetter<float> getter, DOSetter<float> setter, float end, float duration, bool snapping = false)
            => DOTween.Make(target, getter, setter, end, duration, v => v, (a, b, k, o) => DOTween.Lerp(a, b, k, o.snapping), new FloatOptions { snapping = snapping });

        static TweenerCore<Color, Color, ColorOptions> C(Graphic target, Color end, float duration, bool alphaOnly)
            => DOTween.Make(target, () => target.color, c => target.color = c, end, duration, c => c,
                (a, b, k, o) => o.alphaOnly ? new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * k) : a + (b - a) * k, new ColorOptions { alphaOnly = alphaOnly });

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => V3(t, () => t.position, v => t.position = v, endValue, duration, snapping);
        public static TweenerCore<float, float, FloatOptions> DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
            => F(t, () => t.position.x, x => { var p = t.position; p.x = x; t.position = p; }, endValue, duration, snapping);
        public static TweenerCore<float, float, FloatOptions> DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
            => F(t, () => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, endValue, duration, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => V3(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, snapping);
        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
            => F(t, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration, snapping);
        public static TweenerCore<float, float, FloatOptions> DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
            => F(t, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, Vector3 endValue, float duration)
            => V3(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, float endValue, float duration)
            => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<float, float, FloatOptions> DOScaleX(this Transform t, float endValue, float duration)
            => F(t, () => t.localScale.x, x => { var s = t.localScale; s.x = x; t.localScale = s; }, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOScaleY(this Transform t, float endValue, float duration)
            => F(t, () => t.localScale.y, y => { var s = t.localScale; s.y = y; t.localScale = s; }, endValue, duration);

        // Each axis turns the short way round, from the current angles to the end angles.
        static Vector3 Near(Vector3 c, Vector3 e) => new Vector3(e.x - Mathf.DeltaAngle(c.x, e.x), e.y - Mathf.DeltaAngle(c.y, e.y), e.z - Mathf.DeltaAngle(c.z, e.z));
        /// <summary>
        /// DOTween's DORotate and DOLocalRotate also take a RotateMode argument; here there is
        /// none, and every rotation takes the short way, as DOTween's default RotateMode.Fast does.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DORotate(this Transform t, Vector3 endValue, float duration)
            => V3(t, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration, false, c => Near(c, endValue));
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalRotate(this Transform t, Vector3 endValue, float duration)
            => V3(t, () => t.localEulerAngles, v => t.localRotation = Quaternion.Euler(v), endValue, duration, false, c => Near(c, endValue));

        /// <summary>
        /// The pathMode argument is taken but never read here, while DOTween uses it to orient the
        /// target along the path.
        /// </summary>
        public static TweenerCore<Vector3, Vector3[], PathOptions> DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            var way = (Vector3[])path.Clone();
            return DOTween.Make(t, () => t.position, v => t.position = v, way, duration, c => { var p = new Vector3[way.Length + 1]; p[0] = c; way.CopyTo(p, 1); return p; },
                (a, b, k, o) => PathPoint(a, k, o.pathType), new PathOptions { pathType = pathType });
        }

        // The path goes through every point at an even speed along its chords.
        static Vector3 PathPoint(Vector3[] p, float k, PathType type)
        {
            int n = p.Length - 1;
            if (n < 1) return p[0];
            var len = new float[n]; float total = 0;
            for (int j = 0; j < n; j++) total += len[j] = Vector3.Distance(p[j], p[j + 1]);
            float d = k * total; int i = 0;
            while (i < n - 1 && d > len[i]) d -= len[i++];
            float t = len[i] > 0 ? d / len[i] : 1;
            if (type == PathType.Linear) return p[i] + (p[i + 1] - p[i]) * t;
            Vector3 a = p[Math.Max(i - 1, 0)], b = p[i], c = p[i + 1], e = p[Math.Min(i + 2, n)];
            return 0.5f * (2 * b + (c - a) * t + (2 * a - 5 * b + 4 * c - e) * (t * t) + (3 * b - a - 3 * c + e) * (t * t * t));
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
            => DOTween.Make(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration, v => v, (a, b, k, o) => (Vector2)Snap(a + (b - a) * k, o.snapping), new VectorOptions { snapping = snapping });

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup g, float endValue, float duration)
            => F(g, () => g.alpha, a => g.alpha = a, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic g, float endValue, float duration)
            => C(g, new Color(0, 0, 0, endValue), duration, true);
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic g, Color endValue, float duration)
            => C(g, endValue, duration, false);
        public static TweenerCore<float, float, FloatOptions> DOFloat(this Material m, float endValue, string property, float duration)
            => F(m, () => m.GetFloat(property), v => m.SetFloat(property, v), endValue, duration);

        static int Each(object target, Action<Tween> act)
        {
            int n = 0;
            foreach (var t in DOTween.tweens.ToArray()) if (t.active && Equals(t.target, target)) { act(t); n++; }
            return n;
        }
        public static int DOKill(this Component target, bool complete = false) => Each(target, t => t.Kill(complete));
        public static int DOPlayForward(this Component target) => Each(target, t => t.PlayDir(false));
        public static int DOPlayBackwards(this Component target) => Each(target, t => t.PlayDir(true));
    }
}
