// Stand-in for DOTween Pro's DOTweenAnimation component: builds its tween from its fields and plays it.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    /// <summary>
    /// DOTween Pro's animation types also include Text, the Punch and Shake types, camera types and
    /// more; this enum has only these eight, so only they can be built.
    /// </summary>
    public enum DOTweenAnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale, Fade, Color }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public float duration = 1, delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true, autoKill = true, isRelative;
        public Vector3 endValueV3;
        public float endValueFloat;
        public Color endValueColor = Color.white;
        public UnityEvent onComplete = new UnityEvent();
        public Tween tween;
        float _idle;

        void Start()
        {
            if (tween != null) return;
            CreateTween();
            if (autoPlay) tween.Play();
        }

        public void DOPlay()
        {
            if (tween == null || !tween.active) CreateTween();
            tween.Play();
        }

        void CreateTween()
        {
            var t = transform;
            var g = GetComponent<Graphic>();
            var cg = GetComponent<CanvasGroup>();
            Vector3 Rel(Vector3 from) => isRelative ? from + endValueV3 : endValueV3;
            Tween tw;
            switch (animationType)
            {
                case DOTweenAnimationType.Move: tw = t.DOMove(Rel(t.position), duration); break;
                case DOTweenAnimationType.LocalMove: tw = t.DOLocalMove(Rel(t.localPosition), duration); break;
                case DOTweenAnimationType.Rotate: tw = t.DORotate(Rel(t.eulerAngles), duration); break;
                case DOTweenAnimationType.LocalRotate: tw = t.DOLocalRotate(Rel(t.localEulerAngles), duration); break;
                case DOTweenAnimationType.Scale: tw = t.DOScale(Rel(t.localScale), duration); break;
                case DOTweenAnimationType.Fade when cg != null: tw = cg.DOFade(endValueFloat, duration); break;
                case DOTweenAnimationType.Fade when g != null: tw = g.DOFade(endValueFloat, duration); break;
                case DOTweenAnimationType.Color when g != null: tw = g.DOColor(endValueColor, duration); break;
                // None (or no target for the type): a timing-only tween, so onComplete still comes after delay + duration.
                default: tw = DOTween.To(() => _idle, v => _idle = v, 1, duration); tw.target = this; break;
            }
            tween = tw.SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType).SetAutoKill(autoKill).OnComplete(onComplete.Invoke).Pause();
        }
    }
}
