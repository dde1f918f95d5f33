/*
 * Test act that waits _fDelay seconds (0.5 by default, or intParams[0] milliseconds from config)
 * and then ends.
 */
using UnityEngine;
using evleren;
namespace evleren.TLAS
{
public class ActTest:ActBase 
	{
		public float _fDelay = 0.5f;

		public override void Execute()
		{
			vp_Timer.In( _fDelay, delegate() {
				ActEndProcess();
			});
		}

		public override void FillDataFromConfig(TLASActConfig config)
		{
			base.FillDataFromConfig(config);
			// E.g. intParams[0] of 1500 gives a 1.5 s delay.
			_fDelay = (config.intParams[0])/1000f;

		}
		
	}
}
