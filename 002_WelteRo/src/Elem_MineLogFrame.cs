/*
 * Lists the player's private-room records. Init asks the network manager for the hall's
 * friend-room record data, and the record-received event then rebuilds the list from
 * Player.Instance.personalRoomData.lstRecord. Each record needs an item prefab chosen by its kind
 * id from GameHallPrefabConfig; prefabs are loaded once and cached in _dictPrefab. The handler is
 * subscribed in Awake and removed in OnDestroy, and the list is emptied whenever the frame is
 * disabled.
 */
using System.Collections.Generic;
using DRAVOLIN;
using UnityEngine;

public class Elem_MineLogFrame : MonoBehaviour
{
    public Transform _trListContent;

    public Transform _imgNone;

    public UIControl_List _lstContent;

    public Elem_MineLogFrameItem _prefabItem;

    //已加载好的预制缓存
    protected Dictionary<int, Elem_MineLogFrameItem> _dictPrefab = new Dictionary<int, Elem_MineLogFrameItem>();

    void Awake()
    {
        Player.Instance.personalRoomData._event._eventOnFriendRoomRecordGeted += _event__eventOnFriendRoomRecordGeted;
    }
    void OnDisable()
    {
        _lstContent.ResetContent();
    }

    void OnDestroy()
    {
        Player.Instance.personalRoomData._event._eventOnFriendRoomRecordGeted -= _event__eventOnFriendRoomRecordGeted;
    }

    void _event__eventOnFriendRoomRecordGeted()
    {
        RefreshRecordList();
    }

    public void Init()
    {
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FriendRoomRecord);
    }

    void RefreshRecordList()
    {
        _lstContent.ResetContent();
        // An empty record list shows the "none" image in place of the list.
        bool bHaveData = Player.Instance.personalRoomData.lstRecord.Count == 0 ? false : true;

        if (!bHaveData)
        {
            _trListContent.gameObject.SetActive(false);
            _imgNone.gameObject.SetActive(true);
        }
        else
        {
            _trListContent.gameObject.SetActive(true);
            _imgNone.gameObject.SetActive(false);
            for (int i = 0; i < Player.Instance.personalRoomData.lstRecord.Count; i++)
            {
                DBR_GR_FriendRoomRecord record = Player.Instance.personalRoomData.lstRecord[i];
                AddNewLog(record,i);
            }
        }
    }

    protected virtual void AddNewLog(DBR_GR_FriendRoomRecord record,int indx)
	{
        // The lambda parameter is the loaded or cached prefab, not the _prefabItem field it
        // shadows.
        LoadLogPrefab(record.dwKindID, _prefabItem =>
		{
		    Elem_MineLogFrameItem tmp = _lstContent.CreateAndAddItem(_prefabItem) as Elem_MineLogFrameItem;
            tmp.Init(record.dwKindID, record.dwRoomIndex, record.dwRoomKind, record.dwExScore, record.szRoomName,
                record.szDateTime,record.dwRoomTimes);
            // Places each item at its record's index, so the order follows lstRecord when load
            // callbacks run in a different order from the records.
            tmp.transform.SetSiblingIndex(indx);
        });
    }

	protected virtual void LoadLogPrefab(int nSceneId, System.Action<Elem_MineLogFrameItem> actionAfterLoad)
	{
		// Kinds with no config entry are skipped with a warning, and the callback is never run for
		// them.
		if (!GameHallPrefabConfig.dic.ContainsKey(nSceneId))
		{
			UnityEngine.Debug.LogWarning("<color=orange>[Warning]</color>---找不到" + nSceneId + "的配置" );
			return;
		}


		// A cached prefab runs the callback at once with no load.
		if (_dictPrefab.ContainsKey(nSceneId))
		{
			if (actionAfterLoad != null)
			{
			    actionAfterLoad(_dictPrefab[nSceneId]);
			}

			return;
		}

		GameHallPrefabConfig record = GameHallPrefabConfig.dic[nSceneId];
	    // A prefablogitem of length 1 is treated as unconfigured: a warning is logged and nothing
	    // is added.
	    if (record.prefablogitem.Length == 1)
	    {
	        UnityEngine.Debug.LogWarning("<color=orange>[Warning]</color>---" + nSceneId + "没有配置prefabRoomInfoLine");
	        return;
	    }
        Loader.Instance.LoadPrefab(record.moduleName, record.prefablogitem, (GameObject prefab) =>
		{
		    Elem_MineLogFrameItem mllf = prefab.GetComponent<Elem_MineLogFrameItem>();
            _dictPrefab[nSceneId] = mllf;
			if (actionAfterLoad != null)
			{
			    actionAfterLoad(mllf);
			}
		});

	}

}
