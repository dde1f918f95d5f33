/*
 * Fills one row of the player's room log list from a record and opens the room log frame for that
 * room when clicked. Init must run first: it stores the room index that OnBnClick later passes to
 * the frame, then sets icon, title, score and time.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using evleren;
using DG.Tweening;

public class Elem_MineLogFrameItem : UIControl_ListItemBase
{
    public Image _icon;
    public Text _lbTimer;
    public Text _lbName;
    public Text _lbScoreValue;
    public Font _fontPositive;
    public Font _fontNegtive;

    protected int _nRoomIndex;
    protected int _nRoomKind;
    protected int _nSceneId;

    public virtual void Init(int nSceneId, int roomIndex, int nRoomKind, int nScore, string strRoomName, string strTime, int nRoomTimes)
    {
        _nSceneId = nSceneId;
        _nRoomIndex = roomIndex;
        _nRoomKind = nRoomKind;

        SetIcon(nSceneId);
        SetRoomName(nRoomKind, strRoomName, nRoomTimes);
        SetScore(nScore);
        _lbTimer.text = strTime;
    }

    /// <summary>
    /// The localized text for key "roomkind" plus the kind number is used as a format string with
    /// the play count as {0}, and is appended to the room name.
    /// </summary>
    void SetRoomName(int nRoomKind, string strRoomName, int nRoomTimes)
    {
        string strText = strRoomName + string.Format(Localization.GetValue("roomkind" + nRoomKind), nRoomTimes);
        _lbName.text = strText;
    }

    void SetScore(int nScore)
    {
        // Zero counts as positive: 0 shows "+0" in the positive font, 12 shows "+12", and -5 shows
        // "-5" in the negative font.
        if (nScore >= 0)
        {
            _lbScoreValue.font = _fontPositive;
        }
        else
        {
            _lbScoreValue.font = _fontNegtive;
        }
        _lbScoreValue.text = string.Format("{0}{1}", nScore >= 0 ? "+" : string.Empty, nScore.ToString());
    }

    void SetIcon(int nSceneId)
    {
        // Scenes without a config, or with an icon name of two characters or fewer, keep the
        // current sprite; otherwise the sprite is set when the loader calls back.
        if (GameHallPrefabConfig.dic.ContainsKey(nSceneId))
        {
            GameHallPrefabConfig config = GameHallPrefabConfig.dic[nSceneId];
            if (config.gameIconName.Length > 2)
            {
                Loader.Instance.LoadSprite(config.moduleName, config.gameIconName, (sp) =>
                {
                    _icon.sprite = sp;
                });
            }
        }
    }

    public void OnBnClick()
    {
        UGUIManager.Instance.ShowUI(UGUIFrameID.ID_FrameRoomLog, frame =>
        {
            FrameRoomLog frameRoomLog = frame as FrameRoomLog;
            frameRoomLog.Init(_nRoomIndex);
        });
    }
}
