/*
 * Runs an ObjectAnim_Move component as an act, taken from the table key moveObj or from the object
 * named in config strParams[0].
 */
using System.Collections;
using UnityEngine;
using evleren;
namespace evleren.TLAS
{
public class ActRunObjectAnim_Move:ActBase 
	{
		//位移动画
		private ObjectAnim_Move _move;

		public override void SetActData(System.Action actionActEndRun, Hashtable tableParam)
		{
			base.SetActData(actionActEndRun, tableParam);

			GameObject moveObj = null;
			if (ToolsUseful.GetTableParam<GameObject>(tableParam, "moveObj", ref moveObj) == false)
			{
				Debug.LogError("<color=red>[Error]</color>---没有找到moveObj");
			}

			_move = moveObj.GetComponent<ObjectAnim_Move>();

			if (_move == null)
			{
				Debug.LogError("<color=red>[Error]</color>---没有找到ObjectAnim_Move对象");
			}
		}

		public override void Clear()
		{
			base.Clear ();
			_move = null;
		}

		public override void Execute()
		{
			// Setting the component's completion callback to this act's end before Run lets the
			// finished move advance any owning sequence. The assignment replaces any earlier
			// callback on that component.
			_move._actionComplete = this.ActEndProcess;
			_move.Run();
		}

		public override void FillDataFromConfig(TLASActConfig config)
		{
			base.FillDataFromConfig(config);
			GameObject moveObj = GameObject.Find(config.strParams[0]);
			_move = moveObj.GetComponent<ObjectAnim_Move>();
		}
		
	}
}
