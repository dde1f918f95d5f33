// UIControl_EventToggle: a Toggle with an id that reports itself when switched (to the calls the prefab wires).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIControl_EventToggle : MonoBehaviour
{
    [Serializable]
    public class EventToggle : UnityEvent<UIControl_EventToggle, bool> { }

    public int _nId;
    public EventToggle _eventValueChanged = new EventToggle();

    void Awake()
    {
        Toggle toggle = GetComponent<Toggle>();
        if (toggle != null) toggle.onValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(bool bIsOn)
    {
        _eventValueChanged.Invoke(this, bIsOn);
    }
}
