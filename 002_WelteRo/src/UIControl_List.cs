// UIControl_List: a list that copies item templates under itself and lays them out in a row or column.
using System.Collections.Generic;
using UnityEngine;

public class UIControl_List : MonoBehaviour
{
    public bool _bHorizontal = false;
    public float _fSpace = 0f;

    /// <summary>
    /// Items in display order; Reposition lays them out in this order.
    /// </summary>
    private List<UIControl_ListItemBase> _lstItems = new List<UIControl_ListItemBase>();

    public UIControl_ListItemBase CreateAndAddItem(UIControl_ListItemBase prefab)
    {
        // The copy is activated whatever the template's state; SetParent with false keeps its
        // local position under the list, and its scale is then reset to one.
        GameObject go = Instantiate(prefab.gameObject);
        go.SetActive(true);
        go.transform.SetParent(transform, false);
        go.transform.localScale = Vector3.one;
        UIControl_ListItemBase item = go.GetComponent<UIControl_ListItemBase>();
        _lstItems.Add(item);
        Reposition();
        return item;
    }

    public void Remove(UIControl_ListItemBase item)
    {
        // An item not in this list is left alone.
        if (item == null || !_lstItems.Remove(item)) return;
        // Detached first because Destroy only takes effect at the end of the frame, so the list's
        // children change at once.
        item.transform.SetParent(null);
        Destroy(item.gameObject);
        Reposition();
    }

    public void ResetContent()
    {
        foreach (UIControl_ListItemBase item in _lstItems)
        {
            if (item == null) continue;
            item.transform.SetParent(null);
            Destroy(item.gameObject);
        }
        // No Reposition is needed because no item remains.
        _lstItems.Clear();
    }

    public int ElemCount()
    {
        return _lstItems.Count;
    }

    // Items follow each other from the list's origin: rightwards, or downwards.
    private void Reposition()
    {
        // Vertical with heights 50 and 30 and space 10: the items sit at y 0 and y -60.
        float offset = 0;
        foreach (UIControl_ListItemBase item in _lstItems)
        {
            item.transform.localPosition = _bHorizontal ? new Vector3(offset, 0, 0) : new Vector3(0, -offset, 0);
            offset += (_bHorizontal ? item.GetWidth() : item.GetHeight()) + _fSpace;
        }
    }
}
