/*
 * Runs another act sequence, chosen by ID, as a single act. The ID and end mode come from the
 * table keys seqId and playType, or from config intParams[0] and [1]; both paths load the inner
 * ActSequenceBase at once. With Immediate the act ends right after starting the inner sequence;
 * with AfterSeq it ends when the inner sequence ends.
 */
using System.Collections;
using UnityEngine;
using evleren;

namespace evleren.TLAS
{
	public class ActPlaySequence : ActBase 
	{
		private int _nSeqId;

		private PlaySequenceEndOp _ePlayType;

		private ActSequenceBase _seq = new ActSequenceBase();

		public enum PlaySequenceEndOp
		{
			Immediate	= 0,
			AfterSeq	= 1,
		}

		public override void SetActData(System.Action actionActEnd, Hashtable tableParam)
		{
			base.SetActData(actionActEnd, tableParam);

			if (ToolsUseful.GetTableParam<int>(tableParam, "seqId", ref _nSeqId) == false)
			{
				Debug.LogError("<color=red>[Error]</color>---找不到seqId");
			}

			int eType = 0;
			// playType is optional: when it is absent eType stays 0, which is Immediate.
			ToolsUseful.GetTableParam<int>(tableParam, "playType", ref eType);
			_ePlayType = (PlaySequenceEndOp)eType;
			_seq.LoadBySeqId(_nSeqId);
		}

		public override void Clear()
		{
			base.Clear ();
			_nSeqId = 0;
			_seq.Clear();	
		}

		public override void FillDataFromConfig(TLASActConfig config)
		{
			base.FillDataFromConfig(config);
			_nSeqId = config.intParams[0];
			_ePlayType = (PlaySequenceEndOp)(config.intParams[1]);
			_seq.LoadBySeqId(_nSeqId);
		}

		public override void Execute()
		{
			base.Execute();

			// The end handler is added once, before the inner sequence starts, so an empty or
			// synchronous sequence is still heard by AfterSeq.
			_seq.ActionActEnd -= OnSeqEnd;
			if (_ePlayType == PlaySequenceEndOp.AfterSeq)
			{
				_seq.ActionActEnd += OnSeqEnd;
			}

			_seq.Execute();

			// Immediate reports its end after _seq.Execute returns, so the acts that follow run
			// alongside the inner sequence.
			if (_ePlayType == PlaySequenceEndOp.Immediate)
			{
				ActEndProcess();
			}
		}

		private void OnSeqEnd()
		{
			ActEndProcess();
		}
	}
}
