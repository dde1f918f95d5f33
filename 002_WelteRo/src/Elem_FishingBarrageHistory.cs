/*
 * Clickable history entry that forwards a click to the callback set by RegisterActionMethod,
 * passing its own GameObject; a click before any registration does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Elem_FishingBarrageHistory : MonoBehaviour
{
    public Text _tMyText;
    public int ownerId;
    public Action<GameObject> _sGiveMyContentToSlienceInputField;

    public void RegisterActionMethod(Action<GameObject> _action){
        _sGiveMyContentToSlienceInputField = _action;
    }


    public void OnBeClick()
    {
        if (_sGiveMyContentToSlienceInputField != null)
        {
            _sGiveMyContentToSlienceInputField(this.gameObject);
        }
    }

    void Update()
    {

    }
}
