/*
 * Base for fishing nets. It keeps the net fire point that created it, a buffer of hit fish ids
 * sized to the net's maximum, and a life timer. Update counts the timer down and destroys the net
 * when it reaches zero. A timer at or below zero does nothing, so subclasses must set _fCurLife on
 * creation.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
	public class FireThing_FishingNetBase : BaseFireThing 
	{
		public float _fDurLife = 1.0f ;
		
		public float _fNetRadius = 5.0f ;
		
		protected float _fCurLife ;
		
		protected FirePoint_Net _fpn ;
		
		protected int[] _hitedFishUId = new int[Define.Fishing_NetMaxCount];
		
		public override void OnThingCreate (BaseFirePoint pt)
		{
			base.OnThingCreate (pt);
			
			_fpn = pt as FirePoint_Net ;
		}
		
		protected virtual void Update()
		{
			if(_fCurLife <= 0.0f)
			{
				return ;
			}
			_fCurLife -= Time.deltaTime ;
			if(_fCurLife <= 0.0f)
			{
				OnThingDestroy() ;
			}
		}
	}	
}
