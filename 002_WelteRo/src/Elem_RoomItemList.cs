/*
 * Tracks which room item a CenterOnChild scroller has centred, telling the old item it lost centre
 * and the new one it gained it. It also forwards relayout and centre-by-index requests to that
 * scroller.
 */
using UnityEngine;

public class Elem_RoomItemList : MonoBehaviour
{
    public Transform _trContent;
    public CenterOnChild _comCenterOnChild;

    private Elem_FishingRoomItem _lastCenterItem = null;
    public Elem_FishingRoomItem lastCenterItem
    {
        get { return _lastCenterItem; }
    }

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so a destroyed list stops receiving centre
        // callbacks.
        _comCenterOnChild.onCenter += this.OnCenterItem;
    }

    void OnDestroy()
    {
        _comCenterOnChild.onCenter -= this.OnCenterItem;
    }

    private void OnCenterItem(GameObject centerChild)
    {
        if (_lastCenterItem != null)
        {
            _lastCenterItem.ChangeToNotOnCenter();
        }
        Elem_FishingRoomItem fi = centerChild.GetComponent<Elem_FishingRoomItem>();
        // A centred child without Elem_FishingRoomItem leaves _lastCenterItem pointing at the
        // previous item, which has already been switched off centre.
        if (fi != null)
        {
            fi.ChangeToOnCenter();
            _lastCenterItem = fi;
        }
    }

    public void RegenerateList()
    {
        _comCenterOnChild.ReGenerateChildrenPos();
    }

    public void CenterChild(int nIndex)
    {
        _comCenterOnChild.CenterChild(nIndex);
    }


}
