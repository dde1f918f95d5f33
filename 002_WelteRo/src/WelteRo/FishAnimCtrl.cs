/*
 * Wrapper over a fish's child Animator. It fires the swim, attacked and die triggers by name and
 * pauses by turning the Animator off. It can also slow the animation for a set time before setting
 * the speed back to 1.
 */
using UnityEngine;
using System.Collections;
using evleren;

namespace WelteRo
{
	public class FishAnimCtrl : MonoBehaviour
	{
		private static string TriggerName_Swim = "swim" ;
		private static string TriggerName_Attacked = "attacked" ;
		private static string TriggerName_Die = "die" ;
		
		Animator _animTor ;
		
		void Awake()
		{
			_animTor = GetComponentInChildren<Animator>() ;
			if(_animTor == null)
			{
				Debug.LogWarning("<color=orange>[Warning]</color>---这条鱼没有Animator！！！") ;
			}
		}
		
		public void Init()
		{
			PauseAnim(false) ;
		}
		
		public void PauseAnim(bool bPaused)
		{
			// Turning the Animator off freezes it on its current pose; Init turns it back on.
			_animTor.enabled = !bPaused ;
		}
		
		public void PlayDie()
		{
			_animTor.SetTrigger(TriggerName_Die) ;
		}
		
		public void PlayAttacked()
		{
			_animTor.SetTrigger(TriggerName_Attacked) ;
		}
		
		public void PlaySwim()
		{
			_animTor.SetTrigger(TriggerName_Swim) ;
		}
		
		public void SlowAnimInDur(float fDur, float fSpeed)
		{
			StartCoroutine(OnSlowAnimInDur(fDur, fSpeed)) ;
		}
		
		IEnumerator OnSlowAnimInDur(float fDur, float fSpeed)
		{
			// Overlapping calls are not cancelled. Whichever wait ends first sets the speed back
			// to 1, even while a later slow is still running.
			_animTor.speed = fSpeed; 
			yield return new WaitForSeconds(fDur) ;
			_animTor.speed = 1.0f ;
		}
	}
    
    
}
