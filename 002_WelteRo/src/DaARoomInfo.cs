/*
 * Shows the current round against the room's total as "current/total" on the table. The current
 * round comes from the rule data when it is non-zero, otherwise from RoomRound plus one, e.g.
 * RoomRound 2 and RoomTimes 8 show "3/8".
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN;
using DRAVOLIN.DaA;

/// <summary>
/// 牌桌UI右上角显示
/// </summary>
public class DaARoomInfo : Elem_RoomInfoBase
{

    public Text _currentRound;  //当前局数

    public override void Init()
    {
	    base.Init();
        SetLableText(_currentRound, string.Format("{0}/{1}", mcurrentRound, mRound));
    }


    void SetLableText(Text lb,string strContent)
    {
        // A missing label is skipped rather than failing.
        if (null != lb)
        {
            lb.text = strContent;
        }
    }


    int mcurrentRound
    {
        get
        {
            int round = DaAFriendResolveData.Instance._data._friendRule.m_iCurRound;

            UnityEngine.Debug.LogFormat("<size=32>设置当前局数 round={0}</size>", round);

            if (round != 0) {
                return round;
            }

            return Player.Instance.personalRoomData.RoomRound+1;
        }
    }
    int mRound
    {
        get
        {
            return Player.Instance.personalRoomData.RoomTimes;
        }
    }

}
