/*
 * Static coroutine helpers that run one action, or a list of actions, after a delay; callers must
 * start them with StartCoroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace evleren
{
    public class DelayToInvoke : MonoBehaviour
    {
		public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
		{
			yield return new WaitForSeconds(delaySeconds);
			action ();
		}

		public static IEnumerator DelayToInvokeDoList(List<Action> action, float delaySeconds)
		{
			yield return new WaitForSeconds(delaySeconds);
			foreach(Action p in action)
			{
				p ();
				// The first action runs right after the delay, and each following one runs after a
				// WaitForEndOfFrame.
				yield return new WaitForEndOfFrame ();
			}
		}
    }
}
