/*
 * Base for object animations: _opt selects whether Awake, Start or OnEnable calls Run, and Run,
 * RunBack and Stop do nothing here, so subclasses supply the behaviour.
 */
using UnityEngine;
using DG.Tweening;

namespace evleren
{
	public class ObjectAnimBase : MonoBehaviour
	{
		public enum RunOpportunity
		{
			Awake,
			Start,
			Enable
		}
		public RunOpportunity _opt = RunOpportunity.Start;

		virtual protected void Awake()
		{
			if (RunOpportunity.Awake == _opt)
			{
				Run();
			}
		}
		virtual protected void Start()
		{
			if (RunOpportunity.Start == _opt)
			{
				Run();
			}
		}
		virtual protected void OnEnable()
		{
			if (RunOpportunity.Enable == _opt)
			{
				Run();
			}
		}

		virtual public void Run()
		{
		}
		virtual public void RunBack()
		{
		}
		virtual public void Stop(bool bComplete = false)
		{
		}
	}
}
