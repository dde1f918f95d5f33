/*
 * Shows one chair of a personal room, either empty or holding a seated player, and sends sit and
 * kick requests for it. A seat container calls Init once, then switches the seat with SetFaceNull
 * and SetFaceSitid; UserId is -1 while the seat is empty. The kick button stays hidden until the
 * room owner taps another player's face.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using evleren;
using DG.Tweening;

public class Elem_PersonalSeat : MonoBehaviour
{
    public int ChairIndex
    {
        get { return _nChairIndex; }
    }

    public int PosIndex
    {
        get { return _nPosIndex; }
        set { _nPosIndex = value; }
    }

    public int UserId
    {
        get { return _nUserId; }
    }

    public Image _imgBg;

    public Transform _trFaceNull;
    public Transform _trFaceSited;


    public Elem_PlayerFace _face;
    public Text _lbScore;

    public Transform _trBtnKickUser;  //仅房主可见


    public Transform _trImgReady;   //谁准备了，谁显示


    int _nChairIndex;
    /// <summary>
    /// Position slot the seat currently occupies, which can change while the chair index stays
    /// fixed.
    /// </summary>
    int _nPosIndex;

    int _nUserId;

    Action _actionClickSit;

    public void Init(int nChairIndex, int nPosIndex, Action actionClickSit)
    {
        _actionClickSit = actionClickSit;

        _nChairIndex = nChairIndex;
        _nPosIndex = nPosIndex;

        SetFaceNull();
    }

    public void SetFaceNull()
    {
        _nUserId = -1;
        _trFaceNull.gameObject.SetActive(true);
        _imgBg.enabled = true;
        _trFaceSited.gameObject.SetActive(false);
        _trBtnKickUser.gameObject.SetActive(false);

        SetReady(false);

    }

    public void SetFaceSitid(int nUserId, string strNickName, int nGender, string strFaceURL, int nScore, bool bReady)
    {
        _nUserId = nUserId;
        _trFaceNull.gameObject.SetActive(false);
        _imgBg.enabled = false;
        _trFaceSited.gameObject.SetActive(true);
        _trBtnKickUser.gameObject.SetActive(false);

        SetReady(bReady);

        _lbScore.text = nScore.ToString(); ;
        _face.Init(strNickName, nGender, strFaceURL, OnBnClickFace);

        // The particle effect is bound to this seat's transform and plays only when the player
        // arrives already ready.
        if (bReady) 
        {
            OneShotEffectMgr.Instance().OneShotParticleEffect(ToolsUseful.Hash("name", "2DEffect/touxiang", "folder", Define.PathName_MaJiang, "bindPoint", this.transform),
                                null,
                                null);
        }
    }

    public void SetReady(bool bReady)
    {
        if (_trImgReady != null)
        {
            _trImgReady.gameObject.SetActive(bReady);
        }
    }

    public void OnBnClickSit()
    {
        // The sit request names this chair; the click callback runs right after sending, without
        // waiting for a reply.
        Player.Instance.personalRoomData.Send_SitReq(_nChairIndex);
        if (_actionClickSit != null) _actionClickSit();
    }

    public void OnBnClickKickUser()
    {
        Player.Instance.personalRoomData.Send_KickUser(_nUserId, Player.Instance.personalRoomData.TableId);
        _trBtnKickUser.gameObject.SetActive(false);
    }

    void OnBnClickFace()
    {
        if (Player.Instance.personalRoomData.RoomOwner == Player.Instance.dwUserID && _nUserId != Player.Instance.dwUserID)       //自己为房主且点击的非自己
        {
            // Each qualifying tap flips the kick button between shown and hidden.
            _trBtnKickUser.gameObject.SetActive(!_trBtnKickUser.gameObject.activeInHierarchy);
        }
    }
}
