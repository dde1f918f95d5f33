/*
 * Drives one toggle in the room-creation game list: it swaps between on and off visuals and
 * reports its scene id when switched on. Init stores the id and callback, loads the two title
 * sprites for that scene, then applies the starting state. Title sprites arrive asynchronously
 * from the loader.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Elem_RoomCreateToggle : UIControl_ListItemBase
{
    public Transform _trIsOn;
    public Transform _trNotOn;

    public Image _imgTitleIsOn;
    public Image _imgTitleNotOn;

    Toggle _toggle;

    private Toggle toggle
    {
        get
        {
            if (_toggle == null)
            {
                _toggle = GetComponent<Toggle>();
            }
            return _toggle;
        }
    }

    int _nTargetSceneId;

    Action<int> _actionTriggerToggle;

    public void Init(int nSceneId, bool bIsOn, Action<int> actionTriggerToggle)
    {
        _nTargetSceneId = nSceneId;
        _actionTriggerToggle = actionTriggerToggle;

        InitTitle(nSceneId);

        toggle.isOn = bIsOn;
        IsOnProcess(bIsOn);
    }

    /// <summary>
    /// The callback fires only on becoming on, with the stored scene id; the visuals follow both
    /// changes.
    /// </summary>
    public void OnToggleValueChanged()
    {
        if (toggle.isOn)
        {
            if (_actionTriggerToggle!=null)
            {
                _actionTriggerToggle(_nTargetSceneId);
            }
        }
        IsOnProcess(toggle.isOn);
    }

    void IsOnProcess(bool bIsOn)
    {
        _trIsOn.gameObject.SetActive(bIsOn);
        _trNotOn.gameObject.SetActive(!bIsOn);
    }

    void InitTitle(int nSceneId)
    {
        // Without a config for the scene, or with a base name of one character or fewer, the
        // titles stay as they are.
        if (!GameHallPrefabConfig.dic.ContainsKey(nSceneId))
        {
            return;
        }
        GameHallPrefabConfig config = GameHallPrefabConfig.dic[nSceneId];

        if (config.prefabPersonalContentToggleImg.Length <= 1)
        {
            return;
        }

        // The "_0" prefab supplies the selected title and "_1" the unselected one; only the sprite
        // of each prefab's Image is taken, and the image is resized to it.
        string strPrefabName = config.prefabPersonalContentToggleImg + "_0";
        Loader.Instance.LoadPrefab(config.moduleName, strPrefabName, (prefab) =>
        {
            if (prefab != null)
            {
                Image img = prefab.GetComponent<Image>();
                if (img != null)
                {
                    _imgTitleIsOn.sprite = img.sprite;                    
                    _imgTitleIsOn.SetNativeSize();
                }
            }
            else
            {
                // A missing prefab is only logged.
                Debug.LogWarning("<color=orange>[Warning]</color>---没有资源:" + config.moduleName + "/" + strPrefabName)        ;
            }
        });

        strPrefabName = config.prefabPersonalContentToggleImg + "_1";
        Loader.Instance.LoadPrefab(config.moduleName, strPrefabName, (prefab) =>
        {
            if (prefab != null)
            {
                Image img = prefab.GetComponent<Image>();
                if (img != null)
                {
                    _imgTitleNotOn.sprite = img.sprite;
                    _imgTitleNotOn.SetNativeSize();
                }
            }
            else
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---没有资源:" + config.moduleName + "/" + strPrefabName);
            }
        });
    }
}
