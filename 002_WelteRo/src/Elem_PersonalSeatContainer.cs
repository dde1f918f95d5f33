/*
 * Lays out the seat widgets of a personal room on fixed anchor points and keeps them in step with
 * who sits where. Init builds or resets the seats, seats every user from the table list and then
 * the local player; when the local player sits, every seat is tweened round so that player's seat
 * lands on anchor 0. Chair indexes stay fixed after creation, while each seat's PosIndex tracks
 * the anchor it moves to. Seat contents change through PlayerSited and PlayerFree, and
 * ShowOrHideFadeAnim fades the whole group through its CanvasGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using evleren;
using DG.Tweening;

public class Elem_PersonalSeatContainer : MonoBehaviour
{
    public Elem_PersonalSeat _prefabSeat;

    [Header("按默认座位号拖进来")]
    public Transform[] _seatPoses;

    CanvasGroup _canvasGroup;
    Action _actionClickSit;

    List<Elem_PersonalSeat> _lstSeats = new List<Elem_PersonalSeat>();

    public CanvasGroup canvasGroup
    {
        get
        {
            if (_canvasGroup == null)
            {
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }

    //获得指定椅子号坐下的玩家
    public Elem_PersonalSeat GetPersonalSeat(int nChairId)
    {
        for (int i = 0; i < _lstSeats.Count; i++)
        {
            if (_lstSeats[i].ChairIndex == nChairId)
            {
                return _lstSeats[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns true only when no seat has UserId -1; with no seats created yet it returns true.
    /// </summary>
    public bool IsAllSited()
    {
        bool bAll = true;
        for (int i = 0; i < _lstSeats.Count; i++)
        {
            bAll &= _lstSeats[i].UserId == -1 ? false : true;
        }
        return bAll;
    }

    public void Init(Action actionClickSit)
    {
        canvasGroup.alpha = 1;
        _actionClickSit = actionClickSit;

        ResetAllFace();

        ToolsUseful.TravelDict<int, tagUserInfoHead>(Player.Instance.m_TableUserList, info =>
        {
            PlayerSited(info.dwUserID, info.wChairID, info.szNickName, info.cbGender, info.strUserHeadURL, info.lScore, info.cbUserStatus == 3);
        });

        if (Player.Instance.nSeatID >= 0)
        {
            PlayerSited(Player.Instance.dwUserID, Player.Instance.nSeatID, Player.Instance.szNickName, Player.Instance.cbGender, Player.Instance.m_strFaceURL, Player.Instance.lUserScore, Player.Instance.m_UserState == 3);
        }
    }

    public void PlayerSited(int nUserId, int nChairIndex, string strNickName, int nGender, string strFaceURL, int nScore, bool bReady)
    {
        // Chairs map one-to-one to list positions, because ResetAllFace creates chair i as the
        // i-th seat; an index outside 0..Count-1 is logged and ignored.
        if (nChairIndex < 0 || nChairIndex >= _lstSeats.Count)
        {
            Debug.LogWarning("<color=orange>[Warning]</color>---椅子索引有问题：" + nChairIndex);
            return;
        }

        for (int i = 0; i < _lstSeats.Count; i++)
        {
            if (_lstSeats[i].ChairIndex == nChairIndex)
            {
                _lstSeats[nChairIndex].SetFaceSitid(nUserId, strNickName, nGender, strFaceURL, nScore, bReady);
                break;
            }
        }

        // Only the local player's own seat triggers the rotation, so other players' arrivals do
        // not move the layout.
        if (nUserId == Player.Instance.dwUserID)
        {
            MoveSeatsByChairToPos(nChairIndex, 0);
        }
    }

    public void PlayerFree(int nUserId)
    {
        for (int i = 0; i < _lstSeats.Count; i++)
        {
            if (_lstSeats[i].UserId == nUserId)
            {
                _lstSeats[i].SetFaceNull();
                break;
            }
        }
    }

    public void ShowOrHideFadeAnim(bool bShow)
    {
        // A coroutine cannot start on an inactive object, so nothing happens and the alpha stays
        // as it was.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        StartCoroutine(
            ToolsUseful.OnFadeInOrOutValue(
                0.3f,
                bShow ? 0 : 1,
                bShow ? 1 : 0,
                fPercent =>
                {
                    canvasGroup.alpha = fPercent;
                }));
    }

    void ResetAllFace()
    {
        // Seats are created once, one per anchor in _seatPoses, with chair and position both equal
        // to the anchor index; later calls only empty them.
        if (_lstSeats.Count > 0)
        {
            for (int i = 0; i < _lstSeats.Count; i++)
            {
                _lstSeats[i].SetFaceNull();
            }
            return;
        }
        for (int i = 0; i < _seatPoses.Length; i++)
        {
            GameObject go = ObjectPoolController.Instantiate(_prefabSeat.gameObject);
            go.SetActive(true);
            Elem_PersonalSeat face = go.GetComponent<Elem_PersonalSeat>();
            face.Init(i, i, _actionClickSit);
            go.name += i;
            face.transform.SetParent(_seatPoses[i], false);
            face.transform.localPosition = Vector3.zero;
            _lstSeats.Add(face);
        }
    }

    //============== 座位mover相关
    void MoveSeatToPlayerHead(IPlayerHeadInGame[] targetHeads)
    {
        int nCount = Mathf.Min(_lstSeats.Count, targetHeads.Length);
        for (int seatLoop = 0; seatLoop < nCount; seatLoop++)
        {
            for (int headLoop = 0; headLoop < targetHeads.Length; headLoop++)
            {
                if (_lstSeats[seatLoop].UserId == targetHeads[headLoop].UserIdOwner)
                {
                    _lstSeats[seatLoop].transform.DOMove(targetHeads[headLoop].trPlayerHeadInGame.position, 0.5f);
                }
            }
        }        
    }
    //nChairSrc移入nPosIndex
    void MoveSeatsByChairToPos(int nChairSrc, int nPosIndex)
    {
        // If no seat has chair nChairSrc, the move starts from position 0.
        int nFromIndex = 0;
        int nToIndex = nPosIndex;

        for (int i = 0; i < _lstSeats.Count; i++)
        {
            if (_lstSeats[i].ChairIndex == nChairSrc)
            {
                nFromIndex = _lstSeats[i].PosIndex;
            }
        }
        MoveSeats(nFromIndex, nToIndex);
    }

    //nFromPosIndex移入nToPosIndex
    void MoveSeats(int nFromPosIndex, int nToPosIndex)
    {
        if (nFromPosIndex == nToPosIndex)
        {
            return;
        }
        // Every seat shifts by the same step: moving chair 2 at position 2 to position 0 gives -2
        // for all seats.
        int nCount = nToPosIndex - nFromPosIndex;
        for (int i = 0; i < _lstSeats.Count; i++)
        {
            MoveSeat(_lstSeats[i], nCount);
        }
    }

    //将座位从posIndex移入目标几个位置，正数顺时针
    void MoveSeat(Elem_PersonalSeat seat, int nCount)
    {
        int nPosIndex = seat.PosIndex;
        // The new slot comes from ToolsUseful.ClampCircleData given the shifted index and the
        // number of anchors.
        nPosIndex = ToolsUseful.ClampCircleData(nPosIndex + nCount, _seatPoses.Length);

        seat.transform.DOMove(_seatPoses[nPosIndex].transform.position, 0.5f).
                      OnComplete(() =>
                      {
                          // PosIndex is updated only when the 0.5 s tween completes, so a move
                          // started before then is computed from the old positions.
                          seat.PosIndex = nPosIndex;
                      });
    }
}
