/*
 * Shows up to three stacked join-room notification pops, in bottom, middle and top slots, and
 * drives them from a JoinRoomPopMoudleManager. Init subscribes to the manager's add and remove
 * events. Adding a module creates a pop at posWait and tweens it to posBottom, while pops already
 * on screen move up. Removing one brings the next off-screen pop or queued module in, or shifts
 * the remaining pops down a slot. popList is shared with every created Elem_JoinRoomPop through
 * its list field, and isMax records that the three slots are full.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class JoinRoomPopViewContainer :MonoBehaviour
{
    /// <summary>
    /// Backing field for the static Instace property; nothing in this class assigns it.
    /// </summary>
    private static JoinRoomPopViewContainer instace;
    public RectTransform posWait;
    public RectTransform posTop;
    public RectTransform posMiddle;
    public RectTransform posBottom;
    /// <summary>
    /// One entry per instantiated pop. The same list object is handed to each pop, so changes are
    /// visible on both sides.
    /// </summary>
    public List<Elem_JoinRoomPop> popList = new List<Elem_JoinRoomPop>();
    public GameObject popPrefab;

    /// <summary>
    /// Set by MovePop once its counter reaches 3. Only ClearMax resets it, and CallMovePop calls
    /// that before moving pops again.
    /// </summary>
    public bool isMax = false;
    private float coldtime = 0;
    float timer;

    JoinRoomPopMoudleManager _mgr;
    public void Init(JoinRoomPopMoudleManager mgr)
    {
        _mgr = mgr;
        // Must be paired with UnInit, which OnDestroy calls, so the manager stops calling into a
        // destroyed container.
        _mgr.AddMoudleEvent += CallNewPop;
        _mgr.RemoveMoudleEvent += CallMovePop;
    }

    public void UnInit()
    {
        // The null check lets UnInit run before Init or a second time without throwing.
        if (_mgr != null)
        {
            _mgr.AddMoudleEvent -= CallNewPop;
            _mgr.RemoveMoudleEvent -= CallMovePop;
        }
        _mgr = null;
    }

    public static JoinRoomPopViewContainer Instace
    {
        get
        {
            return instace;
        }
        set
        {
            instace = value;
        }
    }

    private void OnDestroy()
    {
        UnInit();
    }
    public void CallNewPop(JoinRoomPopMoudle pm,bool isAdd)
    {
        // isAdd true is the manager's normal add: a pop is built only while at most two are on
        // screen, so a fourth module stays queued in the manager. isAdd false comes from
        // CallMovePop and builds the pop regardless of the count.
        if (isAdd == true)
        { 
            int num = GetPopInScreenCount();
            if (num <= 2)
            {
                InsNewPop(pm);
            }
        }
        else
        {
            InsNewPop(pm);
        }
    }

    void InsNewPop(JoinRoomPopMoudle pm)
    {
        GameObject obj = Instantiate(popPrefab) as GameObject;
        obj.transform.SetParent(this.gameObject.transform);
        Elem_JoinRoomPop elem = obj.GetComponent<Elem_JoinRoomPop>();
        elem.UpdateMessage(pm);
        RectTransform srfTf = obj.GetComponent<RectTransform>();
        var mgr = this._mgr;
        // The pop gets the manager's remove and lookup delegates, so it can remove its own module
        // later. That removal comes back here through RemoveMoudleEvent.
        elem.Init(mgr.RemoveMoudleMessage, mgr.GetMoudleList, mgr.GetMouleMessage);
        elem.list = popList;
        srfTf.anchoredPosition = posWait.anchoredPosition;
        // Added to the list before MovePop, so the list MovePop walks already contains the new
        // pop.
        popList.Add(elem);
        srfTf.localScale = Vector3.one;
        // false means entering the screen: the pop is sent to the bottom slot and in-screen pops
        // move up.
        MovePop(obj, false);
    }
    public void ClearMax()
    {
        isMax = false;
    }
    public void MovePop(GameObject go,bool isinscreen)
    {
        int number = 0;
        Tweener move;
        Elem_JoinRoomPop elem = go.GetComponent<Elem_JoinRoomPop>();
        RectTransform srfTr = go.GetComponent<RectTransform>();

        foreach (var tt in popList)
        {
            if (elem.Isinscreen == true)
            {
                number++;
            }
            if (number >= 3)
            {
                isMax = true;
            }
        }
        if (isinscreen == false && isMax == false)
        {
            // Tweens over 0.3 seconds with snapping off, towards the bottom slot's anchored
            // position.
            move = srfTr.DOLocalMove(posBottom.anchoredPosition, 0.3f, (false));
            srfTr.anchoredPosition = posBottom.anchoredPosition;
            srfTr.localScale = Vector3.one;
            if (popList != null)
            {
                foreach (var tt in popList)
                {
                    if (tt.Isinscreen == true)
                    {
                        // Each pop already on screen is re-entered with isinscreen true, which
                        // moves it up one slot through the else branch.
                        MovePop(tt.gameObject, true);
                    }
                }
            }
            // The new pop is marked in-screen only after the loop above.
            elem.Isinscreen = true;
        }
        else
        {
            if (elem.popen == pospop.middle)
            {
                foreach (var tt in popList)
                {
                    if (tt.popen == pospop.bottom)
                    {
                        srfTr = posTop;
                    }
                    else
                    {
                        move = srfTr.DOLocalMove(posTop.anchoredPosition, 0.3f, (false));
                        srfTr = posTop;
                        srfTr.localScale = Vector3.one;
                        return;
                    }
                }
            }
            if (elem.popen == pospop.bottom)
            {
                // A bottom pop moves to the middle slot over 0.3 seconds.
                move = srfTr.DOLocalMove(posMiddle.anchoredPosition, 0.3f, (false));
                srfTr = posMiddle;
                srfTr.localScale = Vector3.one;
            }
        }

    }

    public void UpdatePop(pospop popen)
    {
        // Only a removal from the middle or top slot shifts the stack down. A removal from the
        // bottom, or of an id that is not found, moves nothing.
        if (popen != pospop.bottom)
        {
            foreach (var obj in popList)
            {
                DownPop(obj);
            }
        }        
    }
    void DownPop(Elem_JoinRoomPop pc)
    {
        pospop pop = pc.popen;
        RectTransform srfTr = pc.GetComponent<RectTransform>();
        // Moves a pop one slot down: top to middle, middle to bottom. A bottom pop stays where it
        // is.
        switch (pop)
        {
            case pospop.bottom:
                {
                    break;
                }
            case pospop.middle:
                {
                    Tweener move = srfTr.DOLocalMove(posBottom.anchoredPosition, 0.3f, false);
                    srfTr = posBottom;
                    srfTr.localScale = Vector3.one;
                    break;
                }
            case pospop.top:
                {
                    Tweener move = srfTr.DOLocalMove(posMiddle.anchoredPosition, 0.3f, false);
                    srfTr = posMiddle;
                    srfTr.localScale = Vector3.one;
                    break;
                }
            default:
                break;
        }        
    }
    void CallMovePop(JoinRoomPopMoudle pm)
    {
        List<JoinRoomPopMoudle> theList = _mgr.GetMoudleList();
        // Index 3 is the first module beyond the three visible slots. It is instantiated with
        // isAdd false so the on-screen limit does not block it.
        if (theList.Count > 3)
        {
            CallNewPop(theList[3],false);
        }
        pospop po;
        int b_OnNew = 0;
        // The removed pop's slot is read before anything moves. GetPopFromDicKey falls back to
        // bottom when the id is unknown.
        po = GetPopFromDicKey(pm.Id);
        ClearMax();
        foreach (var toTop in popList)
        {
            
            // Only the first off-screen pop is brought in, and b_OnNew records that. When none
            // exists, the remaining pops are shifted down instead.
            if (toTop.Isinscreen == false)
            {
                b_OnNew++;
                MovePop(toTop.gameObject, false);
                break;
            }
        }
        if (b_OnNew == 0)
        {
            UpdatePop(po);
        }        
    }

    public pospop GetPopFromDicKey(int id)
    {
        for(int i=0; i < popList.Count; i++)
        {
            if(popList[i].id == id)
            {
                return popList[i].popen;
            }
        }
        return pospop.bottom;
    }
    /// <summary>
    /// Counts pops whose Isinscreen flag is set, from 0 up to popList.Count.
    /// </summary>
    public int GetPopInScreenCount()
    {
        int i = 0;
        for (int j = 0; j < popList.Count;j++)
        {
            if (popList[j].Isinscreen == true)
            {
                i++;
            }
        }
        return i;
    }



}
