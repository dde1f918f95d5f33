/*
 * One seat-request popup: it shows a requester's name, message and face, and sends the host's
 * accept or refuse for that table and chair. Init wires in three callbacks from the owning
 * container: removing a request module, reading the module list and looking up a module by id.
 * Update counts the popup's lifetime and closes it after lifeTime seconds. It also sorts the popup
 * into a top, middle or bottom slot by its vertical anchored position. Every close goes through
 * RemovePopMethod, which drops the module, takes this view out of the shared list and deactivates
 * it.
 */
using System;
using System.Collections.Generic;
using DRAVOLIN;
using UnityEngine;
using UnityEngine.UI;

public class Elem_JoinRoomPop : MonoBehaviour
{
    bool isinscreen;
    public pospop popen;
    public Text playerName;
    public Text requestMessage;
    public Elem_PlayerFace icon;
    public int id;
    public Button okButton;
    public Button refuseButton;
    float life;
    public RectTransform retr;
    /// <summary>
    /// Seconds of unscaled-by-code Time.deltaTime before the popup closes itself without sending
    /// any reply.
    /// </summary>
    private float lifeTime = 60;

    JoinRoomPopMoudle _popData;
    Action<JoinRoomPopMoudle> _actionReMoveData;
    Func<List<JoinRoomPopMoudle>> _funcGetMoudleList;
    Func<int, JoinRoomPopMoudle> _funcGetMoudle;

    /// <summary>
    /// Shared list of live popups; RemovePopMethod removes this entry from it.
    /// </summary>
    public List<Elem_JoinRoomPop> list;
    List<JoinRoomPopMoudle> moudleList;

    public bool Isinscreen
    {
        get { return this.isinscreen; }
        set { isinscreen = value; }
    }

    void Awake()
    {
        retr = GetComponent<RectTransform>();
        // Resets scale to 1 so the popup is not left at a parent's scale.
        retr.localScale = new Vector3(1f, 1f, 1f);
    }

    public void Init(Action<JoinRoomPopMoudle> remove, Func<List<JoinRoomPopMoudle>> getmou, Func<int, JoinRoomPopMoudle> pm)
    {
        _actionReMoveData = remove;
        _funcGetMoudleList = getmou;
        _funcGetMoudle = pm;
    }

    /// <summary>
    /// Keeps the module so the OK and refuse handlers can send its id, table and chair; id is also
    /// used later to look the module up on removal.
    /// </summary>
    public void UpdateMessage(JoinRoomPopMoudle pm)
    {
        _popData = pm;
        playerName.text = pm.PlayerName;
        requestMessage.text = pm.RequestMessage;
        id = pm.Id;
        icon.Init(pm.PlayerName, pm.NGender, string.Empty, null, true);
    }
    public void OkButtonOnClick()
    {
        // Sends acceptance for the stored table and chair, then closes this popup.
        Player.Instance.personalRoomData.Send_SitRoomOP(_popData.Id, _popData.TableId, _popData.ChairId, true);
        RemovePopMethod();
        print("OK");
    }

    public void RefuseButtonOnClick()
    {
        // Same as accept but sends false, refusing the seat.
        Player.Instance.personalRoomData.Send_SitRoomOP(_popData.Id, _popData.TableId, _popData.ChairId, false);
        RemovePopMethod();
        print("Refuse");

    }

    // Update is called once per frame
    void Update()
    {
        // Once the sum passes lifeTime the popup removes itself and is deactivated, which stops
        // further Update calls.
        life = life + Time.deltaTime;
        if (life >= lifeTime)
        {
            RemovePopMethod();
        }
        // Thresholds leave gaps: a y of exactly 80, exactly -80, or between -130 and -80 (for
        // example -100) keeps the previous slot.
        if (retr.anchoredPosition.y > 80f)
        {
            popen = pospop.top;
        }
        if (retr.anchoredPosition.y < 80f)
        {
            if (retr.anchoredPosition.y > -80f)
            {
                popen = pospop.middle;
            }
        }
        if (retr.anchoredPosition.y < -130f)
        {
            popen = pospop.bottom;
        }
    }

    /// <summary>
    /// In each branch the module found by id is passed to the remove callback, this view leaves the
    /// list and the object is switched off. Only the bottom slot with four or more modules removes
    /// the view before the data.
    /// </summary>
    private void RemovePopMethod()
    {
        if (popen == pospop.bottom)
        {
            List<JoinRoomPopMoudle> list = _funcGetMoudleList();
            if (list.Count >= 4)
            {
                this.list.Remove(this);
                gameObject.SetActive(false);
                if (_actionReMoveData != null)
                {
                    JoinRoomPopMoudle mou = _funcGetMoudle(id);
                    _actionReMoveData(mou);
                }
            }
            else
            {
                if (_actionReMoveData != null)
                {
                    JoinRoomPopMoudle mou = _funcGetMoudle(id);
                    _actionReMoveData(mou);
                }
                this.list.Remove(this);
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (_actionReMoveData != null)
            {
                JoinRoomPopMoudle mou = _funcGetMoudle(id);
                _actionReMoveData(mou);
            }
            this.list.Remove(this);
            gameObject.SetActive(false);
        }
    }
}
