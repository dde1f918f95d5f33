/*
 * Base for TLAS acts. An act is configured from a parameter table or a TLASActConfig row, runs
 * through Execute, and reports completion when ActEndProcess invokes the stored end callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace evleren.TLAS
{
[Serializable]
		public class ActBase 
	{
		//动作基类
		protected System.Action _actionActEnd;
		/// <summary>
		/// Sequences subscribe through this property with +=, so the field can hold several
		/// handlers.
		/// </summary>
		public System.Action ActionActEnd
		{
			set{ 
				_actionActEnd = value;
			}
			get{
				return _actionActEnd;
			}
		}
			
		public virtual void SetActData(System.Action actionActEnd, Hashtable tableParam)
		{
			_actionActEnd = actionActEnd;
		}

		public virtual void Clear()
		{
			_actionActEnd = null;
		}

		public virtual void ActEndProcess()
		{
			if (_actionActEnd != null)
			{
				_actionActEnd();
			}
		}

		public virtual void Execute()
		{

		}

		public virtual void FillDataFromConfig(TLASActConfig config)
		{

		}
	}
}
