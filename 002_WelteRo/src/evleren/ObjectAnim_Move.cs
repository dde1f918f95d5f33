// ObjectAnim_Move: moves the object to _endValue over _fDur seconds, and back with RunBack.
using UnityEngine;
using DG.Tweening;

namespace evleren
{
	public class ObjectAnim_Move : ObjectAnimBase
	{
		public Vector3 _endValue;
		public float _fDur = 1;
		public Ease _ease = Ease.Linear;
		public TweenCallback _actionComplete;

		private Vector3 _startValue;
		private Tweener _tw;

		public override void Run()
		{
			Stop();
			_startValue = transform.position;
			_tw = transform.DOMove(_endValue, _fDur).SetEase(_ease).OnComplete(OnComplete);
			base.Run();
		}

		// Back to where the last Run started.
		public override void RunBack()
		{
			Stop();
			_tw = transform.DOMove(_startValue, _fDur).SetEase(_ease).OnComplete(OnComplete);
			base.RunBack();
		}

		public override void Stop(bool bComplete = false)
		{
			base.Stop(bComplete);
			if (_tw != null)
			{
				Tweener tw = _tw;
				_tw = null;
				tw.Kill(bComplete);
			}
		}

		private void OnComplete()
		{
			_tw = null;
			if (_actionComplete != null) _actionComplete();
		}
	}
}
