/*
 * Plays one Animator state and ends when that state's length has passed. The animator and state
 * name come from the table keys animtorObj and stateName. Otherwise they come from config
 * strParams[0], a GameObject name looked up with GameObject.Find, and strParams[1].
 */
using System.Collections;
using UnityEngine;
using evleren;

namespace evleren.TLAS
{
	//播放动画
	public class ActPlayAnimator :ActBase 
	{
		//实际动作影响者
		private Animator _tor;

		private string _strStateName = string.Empty;

		public override void SetActData(System.Action actionActEnd, Hashtable tableParam)
		{
			base.SetActData(actionActEnd, tableParam);

			GameObject aniObj = null;
			// A missing key only logs an error; aniObj stays null, and the next line then throws.
			if (ToolsUseful.GetTableParam<GameObject>(tableParam, "animtorObj", ref aniObj) == false)
			{
				Debug.LogError("<color=red>[Error]</color>---没有找到animtorObj");
			}

			_tor = aniObj.GetComponent<Animator>();

			if (_tor == null)
			{
				Debug.LogError("<color=red>[Error]</color>---没有找到ObjectAnim_Move对象");
			}

			if (ToolsUseful.GetTableParam<string>(tableParam, "stateName", ref _strStateName) == false)
			{
				Debug.LogError("<color=red>[Error]</color>---没有找到stateName");
			}
		}

		public override void Clear()
		{
			base.Clear ();
			_tor = null;
			_strStateName = string.Empty;
		}

		public override void Execute()
		{
			base.Execute();

			if (_tor != null && _strStateName.Length > 0)
			{
				_tor.Play(_strStateName);
				// A zero-time update applies the switch at once, so the length read is the new state's.
				_tor.Update(0f);
				// vp_Timer calls ActEndProcess after the layer-0 state's length in seconds; e.g. a
				// 2.5 s state ends the act 2.5 s later.
				vp_Timer.In(_tor.GetCurrentAnimatorStateInfo(0).length, ActEndProcess);
			}
			else
			{
				// Without an animator or a state name the act ends at once, so an owning sequence
				// doesn't stall.
				ActEndProcess();
			}
		}

		public override void FillDataFromConfig(TLASActConfig config)
		{
			base.FillDataFromConfig(config);
			GameObject aniObj = GameObject.Find(config.strParams[0]);
			_tor =aniObj.GetComponent<Animator>();
			_strStateName = config.strParams[1];
		}
	}
}
