/*
 * Fills pre-placed fishing room cards from the server list each time the hall is enabled, and
 * again whenever the fishing room list changes. Init pairs each card with the server whose wSortID
 * matches the card's _eType. Matched cards move into the scroll list's content, and unmatched
 * cards are parked under this object and hidden. Quick start clicks the centred card, and Back
 * hides the hall and raises BackToHallEvent.
 */
using UnityEngine;
using System.Collections;

public class Hall_Fishing : Hall_Base {
    public Transform _trQuickBtn;
    public Elem_PlayerFace _face;

    private CanvasGroup _cgroup;
    private Elem_RoomItemList _roomList;
    private Elem_FishingRoomItem[] _children;
	// Use this for initialization
    void Awake()
    {
        _cgroup = GetComponent<CanvasGroup>();
        _roomList = GetComponentInChildren<Elem_RoomItemList>();
        // Collected once; without the includeInactive flag, cards already inactive at Awake are
        // left out of the array.
        _children = GetComponentsInChildren<Elem_FishingRoomItem>();
    }

    public override void ShowMode()
    {
        this.gameObject.SetActive(true);
        
    }

    void OnEnable()
    {
        StartCoroutine(Init());
        Player.Instance._event._eventOnAddRoomList += new Player.PlayerEvent.OnAddRoomList(_event__eventOnAddRoomList);
        _cgroup.alpha = 1;
        _trQuickBtn.gameObject.SetActive(true);
    }

    void _event__eventOnAddRoomList(int gameID)
    {
        if(gameID == Define.m_SceneID_Fishing)
            StartCoroutine(Init());
    }

    void OnDisable()
    {
        // Removal works with a new delegate instance because delegates compare equal by target and
        // method.
        Player.Instance._event._eventOnAddRoomList -= new Player.PlayerEvent.OnAddRoomList(_event__eventOnAddRoomList);
    }

    IEnumerator Init()
    {
        _face.Init(Player.Instance.szNickName, Player.Instance.cbGender, Player.Instance.m_strFaceURL, null, true);
        int nIndex = 0;
        var lst = Player.Instance.FindRoomList(Player.Instance.m_SceneID);
        if (lst == null)
            yield break;

        bool bActive = false;
        for (int m = 0; m < _children.Length; m++)
        {
            bActive = false;
            if (lst != null)
            {
                for (int n = 0; n < lst.Count; n++)
                {
                    // Each card takes the first server with a matching sort ID, and nIndex numbers
                    // the matched cards in order.
                    if (_children[m]._eType == (FishingRoomType)(lst[n].wSortID))
                    {
                        bActive = true;
                        _children[m].InitData((int)(lst[n].dwOnLineCount * GameMainWindowModule.GetLineRatByHour()), nIndex++, lst[n]);
                        break;
                    }
                }
            }

            // Unmatched cards are taken out of the list content, so the regenerated list holds
            // only the active ones.
            _children[m].transform.SetParent(bActive ? _roomList._trContent.transform : this.transform);
            _children[m].gameObject.SetActive(bActive);
        }
        yield return 0;
        _roomList.RegenerateList();
        // lst.Count counts servers, not matched cards; with more than one server, the second list
        // item is centred.
        if (lst.Count > 1)
        {
            _roomList.CenterChild(1);
        }
        else
        {
            _roomList.CenterChild(0);
        }
        
    }

    public void OnBnClickQuickStart()
    {
        if (_roomList.lastCenterItem != null)
        {
            _roomList.lastCenterItem.OnBnClick();
        }
    }

    public void OnBnClickBack()
    {
        gameObject.SetActive(false);
        if (null != BackToHallEvent)
        {
            BackToHallEvent(gameObject);
        }
    }
	
}
