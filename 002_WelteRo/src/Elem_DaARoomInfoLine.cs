/*
 * Fills one row of the room history list and enters that room when clicked. The public Init looks
 * up the room code in the created-room or joined-room records, depending on the line type, and
 * passes the record's fields to the private Init, which loads the game icon and sets the labels
 * from localized templates. OnBnClickLineEnter repeats the same lookup to get the logon address
 * and port, stores the room code and scene id on Player, then asks enterRoomCtrl to enter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间记录行
/// </summary>
public class Elem_DaARoomInfoLine : Elem_RoomInfoLineBase
{
    public Image _imgIcon;
    public Text _lbRoomName;
    public Text _lbRoomCode;
    public Text _lbDate;
    public Text _lbRoomTimes;
    public Text _lbSitCtrl;
    public Text _lbRule;
    public Transform _sitCtrlKind;
    public Transform _ruleKind;

    private int _nSceneId;

    /// <summary>
    /// Exposes the base field _nId as the room code.
    /// </summary>
    public int RoomCode
    {
        get
        {
            return _nId;
        }
    }

    public int SceneId
    {
        get
        {
            return _nSceneId;
        }
    }

    public override void Init(RoomInfoType lineType, int nRoomCode)
    {
        base.Init(lineType, nRoomCode);
        // If the code is not in the matching dictionary only base.Init runs, and the labels keep
        // whatever text they already had.
        if (lineType == RoomInfoType.MineOpen)
        {
            if (Player.Instance.personalRoomData.DictCreatedRecord.ContainsKey(nRoomCode))
            {
                DBR_GR_FriendRoomCreateRecord createRecord = Player.Instance.personalRoomData.DictCreatedRecord[nRoomCode];
                Init(createRecord.dwKindID, createRecord.szKindName, createRecord.dwRoomCode, createRecord.szCreatedTime,
                    createRecord.dwRoomKind, createRecord.dwRoomTimes, createRecord.cbAgree != 0, createRecord.dwRoomType);
            }
        }
        else if (lineType == RoomInfoType.MineJoin && Player.Instance.personalRoomData.DictRecordJoined.ContainsKey(nRoomCode))
        {
            DBR_GR_FriendRoomJoinRecord joinRecord = Player.Instance.personalRoomData.DictRecordJoined[nRoomCode];
            Init(joinRecord.dwKindID, joinRecord.szKindName, joinRecord.dwRoomCode, joinRecord.szJoinedTime,
                joinRecord.dwRoomKind, joinRecord.dwRoomTimes, joinRecord.cbAgree != 0, joinRecord.dwRoomType);
        }
    }

    private void Init(int nSceneId, string strRoomName, int nRoomCode, string strDateTime, int nRoomKind, int nRoomTimes, bool bSitAgreen, int nRoomType)
    {
        _nSceneId = nSceneId;

        //游戏图标
        if (GameHallPrefabConfig.dic.ContainsKey(_nSceneId))
        {
            GameHallPrefabConfig config = GameHallPrefabConfig.dic[_nSceneId];
            // The icon loads only when the scene has a config and an icon name longer than two
            // characters; the sprite is set whenever the asynchronous load calls back.
            if (config.gameIconName.Length > 2)
            {
                Loader.Instance.LoadSprite(config.moduleName, config.gameIconName, (Sprite sp) =>
                {
                    _imgIcon.sprite = sp;
                });
            }
        }

        // This scene id always shows a fixed name instead of the record's name.
        if (_nSceneId == Define.m_SceneID_DA)
        {
            strRoomName = "打大A";
        }
        _lbRoomName.text = strRoomName;
        _lbRoomCode.text = string.Format(Localization.GetValue("fanghao"), nRoomCode);
        _lbDate.text = strDateTime;
        // The keys are built from numbers, e.g. nRoomKind 1 reads "roomkind1" and nRoomTimes is
        // formatted into it; the rule label uses "roomrule" plus nRoomType the same way.
        _lbRoomTimes.text = string.Format(Localization.GetValue("roomkind" + nRoomKind), nRoomTimes);
        _lbSitCtrl.text = Localization.GetValue(bSitAgreen ? "kongzhizuoxia1" : "feikongzhizuoxia");
        _lbRule.text = Localization.GetValue("roomrule" + nRoomType);

        // Both sub-panels are hidden whatever the record holds.
        if (null != _sitCtrlKind)
        {
            _sitCtrlKind.gameObject.SetActive(false);
        }
        if (null != _ruleKind)
        {
            _ruleKind.gameObject.SetActive(false);
        }
    }

    public override void OnBnClickLineEnter()
    {
        base.OnBnClickLineEnter();

        // If no record is found, entering still goes ahead with an empty address and port 0.
        string strLogonUri = string.Empty;
        int nRoomPort = 0;
        if (lineType == RoomInfoType.MineOpen)
        {
            if (Player.Instance.personalRoomData.DictCreatedRecord.ContainsKey(RoomCode))
            {
                DBR_GR_FriendRoomCreateRecord createRecord = Player.Instance.personalRoomData.DictCreatedRecord[RoomCode];
                strLogonUri = createRecord.szLogonUri;
                nRoomPort = createRecord.dwRoomPort;
            }
        }
        else if (lineType == RoomInfoType.MineJoin && Player.Instance.personalRoomData.DictRecordJoined.ContainsKey(RoomCode))
        {
            DBR_GR_FriendRoomJoinRecord joinRecord = Player.Instance.personalRoomData.DictRecordJoined[RoomCode];
            strLogonUri = joinRecord.szLogonUri;
            nRoomPort = joinRecord.dwRoomPort;
        }

        //进入房间
        Player.Instance.personalRoomData.CurRoomCode = RoomCode;
        Player.Instance.m_SceneID = SceneId;
        Global.Instance.enterRoomCtrl.EnterRoom(strLogonUri, nRoomPort, SceneId);
    }
}
