/*
 * Tracks whether card counts are shown, set by whichever event toggle turns on: id 0 means hidden
 * and any other id means shown. Turning a toggle off changes nothing, and the value starts as
 * true.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_DaARoomShowCardNum : MonoBehaviour
{
    public Toggle _defaultToggle;
    private bool _bShowNum = true;
	public bool showNum
	{
		get
		{
			return _bShowNum;
		}
	}

    public void Init ()
    {
        _defaultToggle.isOn = true;
	}

    /// <summary>
    /// Show/NotShow
    /// </summary>
    /// <param name="toggle"></param>
    /// <param name="bIsOn"></param>
    public void OnSelectedShowNum(UIControl_EventToggle toggle, bool bIsOn)
    {
        if(bIsOn)
        {
			_bShowNum = toggle._nId == 0 ? false : true;
			Debug.Log("<color=green>[log]</color>---_bShowNum : " + _bShowNum);
        }
    }
}
