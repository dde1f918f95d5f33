/*
 * Fills one room row from the player's created or joined room record, found by room code, and
 * enters that room on click. The public Init uses the line type to pick which record dictionary to
 * read, then hands the record's fields to the private Init, which sets the icon and labels.
 * OnBnClickLineEnter looks up the same record again to get the logon address and port. It then
 * stores the room code and scene id on Player before calling EnterRoom. Both lookups need the room
 * code passed to Init, which the base class keeps as _nId.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_RoomInfoLineCreateOrJoin : Elem_RoomInfoLineBase {

	public Image _imgIcon;
	public Text _lbRoomName;
	public Text _lbRoomCode;
	public Text _lbDate;
	public Text _lbRoomTimes;
	public Text _lbSitCtrl;
	public Text _lbRule;
	public Transform _sitCtrlKind;


	/// <summary>
	/// Stays 0 until a matching record is found, so SceneId reports 0 for rows whose code is in
	/// neither dictionary.
	/// </summary>
	int _nSceneId = 0;
	public int RoomCode{get{return _nId;}}
	public int SceneId{get{return _nSceneId;}}
	override public void Init(RoomInfoType lineType, int nRoomCode){
		base.Init(lineType, nRoomCode);
		if ( lineType == RoomInfoType.MineOpen ){
			// If the code is missing from the dictionary, no label is set and the row keeps
			// whatever text its prefab had.
			if ( Player.Instance.personalRoomData.DictCreatedRecord.ContainsKey(nRoomCode) ){
				DBR_GR_FriendRoomCreateRecord recordCreate = Player.Instance.personalRoomData.DictCreatedRecord[nRoomCode];
				Init((int)recordCreate.dwKindID, recordCreate.szKindName, recordCreate.dwRoomCode, recordCreate.szCreatedTime, (int)recordCreate.dwRoomKind, (int)recordCreate.dwRoomTimes, recordCreate.cbAgree == 0?false:true, (int)recordCreate.dwRoomType);
			}
		}
		else if ( lineType == RoomInfoType.MineJoin){
			if ( Player.Instance.personalRoomData.DictRecordJoined.ContainsKey(nRoomCode) ){
				DBR_GR_FriendRoomJoinRecord recordJoin = Player.Instance.personalRoomData.DictRecordJoined[nRoomCode];
				Init((int)recordJoin.dwKindID,recordJoin.szKindName, recordJoin.dwRoomCode, recordJoin.szJoinedTime, recordJoin.dwRoomKind, recordJoin.dwRoomTimes, recordJoin.cbAgree == 0?false:true, (int)recordJoin.dwRoomType);
			}
		}
	}

	void Init(int nSceneId, string strRoomName, int nRoomCode, string strDateTime, int nRoomKind, int nRoomTimes, bool bSitAgreen, int nRoomType){
		_nSceneId = nSceneId;
		if ( GameHallPrefabConfig.dic.ContainsKey(_nSceneId) ){
			GameHallPrefabConfig gameHallCfg = GameHallPrefabConfig.dic[_nSceneId];
			// The sprite is assigned in the loader callback, which may run after Init returns, so
			// the icon can show the prefab sprite for a while.
			if ( gameHallCfg.gameIconName.Length > 2)
				Loader.Instance.LoadSprite(gameHallCfg.moduleName, gameHallCfg.gameIconName, delegate(Sprite sp) {
					_imgIcon.sprite = sp;
				});
		}
		_lbRoomName.text = strRoomName;
		_lbRoomCode.text = string.Format(Localization.GetValue("fanghao", LocaliztionLan.CN), nRoomCode);
		_lbDate.text = strDateTime;
		// The format key depends on the room kind; for example kind 1 reads "roomkind1" and fills
		// it with the room times.
		_lbRoomTimes.text = string.Format(Localization.GetValue("roomkind" + nRoomKind.ToString(), LocaliztionLan.CN), nRoomTimes);
		_lbSitCtrl.text = (bSitAgreen)?Localization.GetValue("kongzhizuoxia1", LocaliztionLan.CN):Localization.GetValue("feikongzhizuoxia", LocaliztionLan.CN);
		// The rule text key is built from the room type; for example type 2 reads "roomrule2".
		_lbRule.text = Localization.GetValue("roomrule" + nRoomType, LocaliztionLan.CN);
		if ( _sitCtrlKind != null ){
			_sitCtrlKind.gameObject.SetActive(false);
		}
	}

	override public void OnBnClickLineEnter(){
		base.OnBnClickLineEnter();
		string strLogonUri = string.Empty;
		int nLogonPort = 0;
		if ( lineType == RoomInfoType.MineOpen ){
			if ( Player.Instance.personalRoomData.DictCreatedRecord.ContainsKey(RoomCode) ){
				DBR_GR_FriendRoomCreateRecord recordCreate = Player.Instance.personalRoomData.DictCreatedRecord[RoomCode];
				strLogonUri = recordCreate.szLogonUri;
				nLogonPort = recordCreate.dwRoomPort;
			}
		}
		else if ( lineType == RoomInfoType.MineJoin){
			if ( Player.Instance.personalRoomData.DictRecordJoined.ContainsKey(RoomCode) ){
				DBR_GR_FriendRoomJoinRecord recordJoin = Player.Instance.personalRoomData.DictRecordJoined[RoomCode];
				strLogonUri = recordJoin.szLogonUri;
				nLogonPort = recordJoin.dwRoomPort;
			}
		}

		// These are set even when no record matched, in which case EnterRoom gets an empty address
		// and port 0.
		Player.Instance.personalRoomData.CurRoomCode = RoomCode;
		Player.Instance.m_SceneID = SceneId;
		Global.Instance.enterRoomCtrl.EnterRoom(strLogonUri, nLogonPort, SceneId);
	}

	// 点击了进入概况
	public void OnBnClickEnter(){


	}
}
