/*
 * Fills one row of the player's game log, using the game's fixed title for this scene and setting
 * the icon, localized room label, signed score and time.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;

public class Elem_DaAMineLogFrameItem : Elem_MineLogFrameItem
{
    public override void Init(int nSceneId, int roomIndex, int nRoomKind, int nScore, string strRoomName, string strTime, int nRoomTimes)
    {
        _nSceneId = nSceneId;
        _nRoomIndex = roomIndex;
        _nRoomKind = nRoomKind;

        strRoomName = _nSceneId == Define.m_SceneID_DA ? "打大A" : strRoomName;
       

        SetIcon(nSceneId);
        SetRoomName(nRoomKind, strRoomName,nRoomTimes);
        SetScore(nScore);
        _lbTimer.text = strTime;
    }

    private void SetRoomName(int nRoomKind, string strRoomName,int nRoomTimes)
    {
        // The format comes from the key "roomkind" plus the kind, read in Chinese; for example,
        // kind 2 reads "roomkind2", with nRoomTimes as argument {0}.
        string strRoomNewName = strRoomName + string.Format(Localization.GetValue("roomkind" + nRoomKind, LocaliztionLan.CN), nRoomTimes);
        _lbName.text = strRoomNewName;
    }

    private void SetScore(int nScore)
    {
        if (nScore >= 0)
        {
            _lbScoreValue.font = _fontPositive;

        }
        else
        {
            _lbScoreValue.font = _fontNegtive;
        }
        // Zero counts as positive: 0 shows "+0" in the positive font and -5 shows "-5" in the
        // negative font, because negative numbers carry their own sign.
        _lbScoreValue.text = string.Format("{0}{1}", nScore >= 0 ? "+" : string.Empty, nScore.ToString());
    }

    private void SetIcon(int nSceneId)
    {
        if (GameHallPrefabConfig.dic.ContainsKey(nSceneId))
        {
            GameHallPrefabConfig value = GameHallPrefabConfig.dic[nSceneId];
            // The icon loads only for configured scenes whose icon name is longer than two
            // characters; the sprite is set in the callback, so it may appear later.
            if (value.gameIconName.Length > 2)
            {
                Loader.Instance.LoadSprite(value.moduleName, value.gameIconName, (Sprite sp) =>
                {
                    _icon.sprite = sp;
                });
            }
        }
    }
}
