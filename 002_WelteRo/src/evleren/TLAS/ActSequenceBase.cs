/*
 * Chains acts so that each one starts when the previous one reports its end, and reports its own
 * end after the last. Acts come from the table key lstAct, or from config rows at IDs seqId*1000,
 * seqId*1000+1 and onward, up to the first missing ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using evleren.TLAS;

namespace evleren.TLAS
{
	//多个动作的序列
	public class ActSequenceBase :ActBase
	{
		/// <summary>
		/// Each sequence owns a block of 1000 config IDs; e.g. seqId 3 reads IDs 3000, 3001 and
		/// onward, and stops at the first gap.
		/// </summary>
		public static int ActSeqToIndexValue = 1000;	//每个序列格子数 ： 1000

		private List<ActBase> _lstActs = new List<ActBase>();

		private int _nCurRunIndex = 0;

		public void AddAct(ActBase act)
		{
			// Chaining depends on each act's end callback calling RunNextAct.
			act.ActionActEnd += RunNextAct;
			_lstActs.Add(act);
		}

		//根据SeqId加载
		public void LoadBySeqId(int nSeqId)
		{
			_lstActs.Clear();

			int nBaseIndexValue = nSeqId * ActSeqToIndexValue;

			// A gap ends loading, so rows after a missing ID are never read.
			while(TLASActConfig.dic.ContainsKey(nBaseIndexValue))
			{

				TLASActConfig moduleSingleAct =	TLASActConfig.dic[nBaseIndexValue];
				nBaseIndexValue++;

				// A type the factory doesn't map gives null here, and FillDataFromConfig then
				// throws.
				ActBase actInst		=ActFactory.CreateAct((ActType)moduleSingleAct.actType);
				actInst.FillDataFromConfig(moduleSingleAct);
				this.AddAct(actInst);
			}
		}

		public override void SetActData(System.Action actionActEndRun, Hashtable tableParam)
		{
			base.SetActData(actionActEndRun, tableParam);

			//传入动作列表
			if (ToolsUseful.GetTableParam<List<ActBase>>(tableParam, "lstAct", ref _lstActs) == false)
			{
				Debug.LogError("<color=red>[Error]</color>---没有lstAct !!!");
				return;
			}

			for (int i = 0; i < _lstActs.Count; i++)
			{
				ActBase actBase = _lstActs[i];
				actBase.ActionActEnd += RunNextAct;
			}
		}

		public override void Clear()
		{
			base.Clear ();
			_lstActs.Clear();
			_nCurRunIndex = 0;
		}

		//动作一个个往后执行
		public override void Execute()
		{
			// Resetting the cursor lets the same sequence be executed again.
			_nCurRunIndex = 0;

			if (_lstActs.Count == 0)
			{
				ActEndProcess();
				return;
			}

			ActBase actBase = _lstActs[0];
			actBase.Execute();
		}

		public override void ActEndProcess()
		{
			base.ActEndProcess();
		}
		
		/// <summary>
		/// E.g. with 3 acts: when act 0 ends, index 1 runs; when act 1 ends, index 2 runs; when act
		/// 2 ends, the index is 3, which is not below 3, so the sequence ends.
		/// </summary>
		private void RunNextAct()
		{
			_nCurRunIndex++;
			if (_nCurRunIndex >= _lstActs.Count)
			{
				ActEndProcess();
			}
			else
			{
				ActBase actBase = _lstActs[_nCurRunIndex];
				actBase.Execute();
			}
		}

	}
}
