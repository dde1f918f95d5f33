/*
 * Blinks a target on a loop by tweening a timer linearly from 0 to the sum of both segment
 * durations over that many seconds; past the first segment the target takes the opposite of the
 * active state it had at Run, and each loop's end restores that state and resets the timer.
 */
using UnityEngine;
using DG.Tweening;

namespace evleren
{
	//激活切换表现
	public class ObjectAnim_ActiveObj : ObjectAnimBase
	{
		public Transform _trTarget;

		public float _fSegment1Dur = 1;
		public float _fSegment2Dur = 1;
		public int _nLoopCount = -1;

		public TweenCallback _actionComplete;

		private float _fCurDur;
		private float _fTotalDur;
		private bool _bTargetIsInitActive;

		private Tweener _tw;

		public override void Run()
		{
			_bTargetIsInitActive = _trTarget.gameObject.activeInHierarchy;

			_fCurDur = 0;
			// With both segments at 1, the timer runs from 0 to 2 over 2 seconds: the target flips
			// at 1 and is restored at 2.
			_fTotalDur = _fSegment1Dur + _fSegment2Dur;

			_tw = DOTween.To(
				() => { return _fCurDur; },
				(v) => 
				{
					_fCurDur = v;
					if (_fCurDur >= _fSegment1Dur)
					{
						this.TriggerActive(1);
					}
				},
                _fTotalDur, _fTotalDur).SetEase(Ease.Linear).SetLoops(_nLoopCount, LoopType.Restart).OnStepComplete(
				() => 
				{
					this.TriggerActive(2);
					_fCurDur = 0;
				}).OnComplete(
				() => 
				{
					if (_actionComplete != null)
					{
						_actionComplete();
					}
				});
			base.Run();
		}

		public override void Stop(bool bComplete = false)
		{
			base.Stop(bComplete);

			if (_tw != null)
			{
				_tw.Kill(bComplete);
			}
		}

		private void TriggerActive(int nTriggerSeg)
		{
			if (nTriggerSeg == 1)
			{
				_trTarget.gameObject.SetActive(!_bTargetIsInitActive);
			}
			else if (nTriggerSeg == 2)
			{
				_trTarget.gameObject.SetActive(_bTargetIsInitActive);
			}
		}
	}
}
