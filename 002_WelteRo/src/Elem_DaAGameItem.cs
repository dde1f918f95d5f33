/*
 * Runs Start as a coroutine to switch on the assigned spine animation object 0.3 seconds after the
 * component starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;  

public class Elem_DaAGameItem : MonoBehaviour {
    /// <summary>
    /// 动画
    /// </summary>
    public GameObject _spineAnimation;

	// Use this for initialization
	IEnumerator Start () {
        yield return new WaitForSeconds(0.3f);
        _spineAnimation.gameObject.SetActive(true);   
	}
	
}
