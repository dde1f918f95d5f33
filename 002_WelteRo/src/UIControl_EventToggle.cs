// UIControl_EventToggle: a Toggle with an id that reports itself when switched.
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIControl_EventToggle : MonoBehaviour
{
    public int _nId;
    public event Action<UIControl_EventToggle, bool> _eventValueChanged;

    void Awake()
    {
        Toggle toggle = GetComponent<Toggle>();
        if (toggle != null) toggle.onValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(bool bIsOn)
    {
        if (_eventValueChanged != null) _eventValueChanged(this, bIsOn);
    }
}
