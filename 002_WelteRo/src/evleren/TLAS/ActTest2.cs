/*
 * Test act that waits _fDelay seconds (1 by default, or intParams[0]/1000 from config) and then
 * ends; config also stores strParams[0] in _strLog.
 */
using UnityEngine;
using evleren;
namespace evleren.TLAS
{
public class ActTest2:ActBase 
	{
		public float _fDelay = 1;
		public string _strLog = string.Empty;

		public override void Execute()
		{
			vp_Timer.In( _fDelay, delegate() {
				ActEndProcess();
			});
		}

		public override void FillDataFromConfig(TLASActConfig config)
		{
			base.FillDataFromConfig(config);
			_fDelay = config.intParams[0]/1000f;
			_strLog = config.strParams[0];

		}
		
	}
}
