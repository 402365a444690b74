// Stand-in for DOTween: the shortcut extension methods the game calls on Transform, RectTransform,
// Graphic (Image, Text), Image, CanvasGroup and Material, and DOKill. Each tween's target is the
// receiver, so it dies silently with it.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Kills the tweens that the shortcuts started on target.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>
        /// DOTween's position shortcuts (DOMove, DOMoveX, DOLocalMove, DOAnchorPos and the rest)
        /// also take an optional snapping argument that rounds values to whole numbers; these stubs
        /// have none, so tweened positions are never snapped.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make<Vector3, VectorOptions>(() => target.position, v => target.position = v, endValue, duration, Lerp.V3, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.position, v => target.position = v, true, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make<Vector3, VectorOptions>(() => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp.V3, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.localPosition, v => target.localPosition = v, true, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.localPosition, v => target.localPosition = v, false, endValue, duration);
        }

        /// <summary>Tweens one axis (x, else y) of a position; the other axes keep the values they have each frame.</summary>
        static TweenerCore<Vector3, Vector3, VectorOptions> Axis(Transform target, System.Func<Vector3> get, System.Action<Vector3> set, bool x, float endValue, float duration)
        {
            return DOTween.Make<Vector3, VectorOptions>(() => get(), v =>
            {
                var p = get();
                if (x) p.x = v.x; else p.y = v.y;
                set(p);
            }, x ? new Vector3(endValue, 0, 0) : new Vector3(0, endValue, 0), duration, Lerp.V3, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make<Vector3, VectorOptions>(() => target.localScale, v => target.localScale = v, endValue, duration, Lerp.V3, target);
        }

        /// <summary>Fast takes the shortest way per axis; FastBeyond360 turns from the current angles to endValue as given.</summary>
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration,
            RotateMode mode = RotateMode.Fast)
        {
            var t = DOTween.Make<Quaternion, Vector3, QuaternionOptions>(() => target.localRotation, q => target.localRotation = q, endValue, duration,
                q => q.eulerAngles, (s, e, f) =>
                {
                    if (mode == RotateMode.Fast) e = new Vector3(s.x + Shortest(e.x - s.x), s.y + Shortest(e.y - s.y), s.z + Shortest(e.z - s.z));
                    return Quaternion.Euler(Lerp.V3(s, e, f));
                }, target);
            t.plugOptions.rotateMode = mode;
            return t;
        }

        static float Shortest(float delta)
        {
            delta %= 360;
            if (delta > 180) delta -= 360;
            else if (delta < -180) delta += 360;
            return delta;
        }

        /// <summary>Walks the waypoints from the current local position; resolution only matters for curved paths.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            var end = new Path(pathType, path);
            var t = DOTween.Make<Vector3, Path, PathOptions>(() => target.localPosition, v => target.localPosition = v, end, duration,
                start => end.StartingAt(start), (s, e, f) => s.GetPoint(f), target);
            t.plugOptions.mode = pathMode;
            return t;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Make<Vector2, VectorOptions>(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Lerp.V2, target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Make<Vector2, VectorOptions>(() => target.anchoredPosition, v =>
            {
                var p = target.anchoredPosition;
                p.y = v.y;
                target.anchoredPosition = p;
            }, new Vector2(0, endValue), duration, Lerp.V2, target);
        }

        /// <summary>Tweens the alpha only; the colour channels stay as they are.</summary>
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Make<Color, ColorOptions>(() => target.color, c =>
            {
                var k = target.color;
                k.a = c.a;
                target.color = k;
            }, new Color(0, 0, 0, endValue), duration, Lerp.Col, target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make<Color, ColorOptions>(() => target.color, c => target.color = c, endValue, duration, Lerp.Col, target);
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Make<float, FloatOptions>(() => target.alpha, a => target.alpha = a, endValue, duration, Lerp.Float, target);
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = endValue > 1 ? 1 : endValue < 0 ? 0 : endValue;
            return DOTween.Make<float, FloatOptions>(() => target.fillAmount, a => target.fillAmount = a, endValue, duration, Lerp.Float, target);
        }

        /// <summary>
        /// DOTween returns null and logs a warning when the material has no such property; this
        /// stub makes no check and tweens it anyway.
        /// </summary>
        public static TweenerCore<Vector4, Vector4, VectorOptions> DOVector(this Material target, Vector4 endValue, string property, float duration)
        {
            return DOTween.Make<Vector4, VectorOptions>(() => target.GetVector(property), v => target.SetVector(property, v), endValue, duration, Lerp.V4, target);
        }
    }
}
