/*
 * Sits on a round-count toggle: when it turns on it raises _onToggleIsOn with _nLength, and on
 * every change it recolours the label for the on or off state. The Toggle is fetched lazily and
 * cached, and the listener added in Awake is removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 房间局数切换Class
/// </summary>
[RequireComponent(typeof(Toggle))]
public class Elem_DaARoomLengthToggle : MonoBehaviour
{

    [SerializeField]
    public OnToggleIsOn _onToggleIsOn;
    public int _nLength = 1;
    public Text _lbToggleText;
    public Color _colorToggleOn = Color.white;
    public Color _colorToggleOff = Color.white;

    private Toggle _toggle;
    public Toggle toggle
    {
        get
        {
            if(_toggle == null)
            {
                _toggle = GetComponent<Toggle>();
            }
            return _toggle;
        }
    }
    public int Length
    {
        get
        {
            return _nLength;
        }
    }

    public void Awake()
    {
        toggle.onValueChanged.AddListener(OnToggleValueChanged);
    }

    public void OnDestroy()
    {
        toggle.onValueChanged.RemoveListener(OnToggleValueChanged);
    }

    public void OnToggleValueChanged(bool bIsOn)
    {
        if(bIsOn)
        {
            _onToggleIsOn.Invoke(_nLength);
        }
        _lbToggleText.color = bIsOn ? _colorToggleOn : _colorToggleOff;
    }


    #region 事件集合

    /// <summary>
    /// Serializable so the int event can be wired to a handler such as OnSelectedLength in the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class OnToggleIsOn:UnityEvent<int>
    {

    }

    #endregion

}
