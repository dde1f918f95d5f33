/*
 * Holds the chosen round count for room creation and shows its room-card cost, one card per four
 * rounds with integer division, e.g. 8 rounds cost 2 and 6 cost 1. Init resets the default toggle,
 * stores the given count as the selected length, shows the free marker, and hides the share button
 * when cards were already gained by sharing or when the room is free.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.DaA;

public class Elem_DaARoomLength : MonoBehaviour
{
    public Text _lbTextNeedRoomCardCount;
    public Transform _trFree;
    public Transform _btnShare;

    private int _nSelectedLength = 1;               //选择局数
    private bool _bFree = false;                    //免费

    /// <summary>
    /// 默认选项
    /// </summary>
    public Toggle _defaultToggle;


    public int SelectedLength
    {
        get
        {
            return _nSelectedLength;
        }
        set
        {
            _nSelectedLength = value;
        }
    }

    public bool IsFree
    {
        get
        {
            return _bFree;
        }
    }

    public void Init(int nRoomCardCount, bool bFree)
    {
        _defaultToggle.isOn = true;

        // The value passed in is used as the round count and goes through the same divide-by-four
        // display as a toggle choice.
        _nSelectedLength = nRoomCardCount;
        SetRoomCardCount(nRoomCardCount);

        _bFree = bFree;
        if (null != _trFree)
        {
            _trFree.gameObject.SetActive(bFree);
        }

        if(Player.Instance.m_bGainCardByShared)
        {
            if (null != _btnShare)
            {
                _btnShare.gameObject.SetActive(false);
            }
        }else if (null != _btnShare)
        {
            _btnShare.gameObject.SetActive(!bFree);
        }
    }

    public void OnSelectedLength(int nLength)
    {
        Debug.Log("<color=green>[log]</color>---CurLength:" + nLength);
        _nSelectedLength = nLength;
        SetRoomCardCount(nLength);
    }

    private void SetRoomCardCount(int nCount)
    {
        if (null != _lbTextNeedRoomCardCount)
        {
            //按牌局计算   4局1张房卡
            _lbTextNeedRoomCardCount.text = (nCount/4).ToString();
        }
    }

    public void OnBnClickShare()
    {
        FrameCreateRoom.OpenShareGainCardMessageBox();
    }

    public void hideShareBtn()
    {
        _btnShare.gameObject.SetActive(false);
    }

}
