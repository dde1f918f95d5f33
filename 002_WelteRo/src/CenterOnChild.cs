// CenterOnChild: snaps a ScrollRect so that one child sits at the centre and reports that child.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CenterOnChild : MonoBehaviour, IEndDragHandler
{
    public delegate void OnCenterHandler(GameObject centerChild);
    public event OnCenterHandler onCenter;

    public ScrollRect _scrollRect;

    // Normalized scroll position that centres each active child, in child order.
    private List<float> _lstChildPos = new List<float>();
    /// <summary>
    /// Active children of content, index-aligned with _lstChildPos. ReGenerateChildrenPos fills
    /// both lists together.
    /// </summary>
    private List<Transform> _lstChild = new List<Transform>();

    private ScrollRect scrollRect
    {
        get
        {
            // With nothing assigned, it takes the ScrollRect on this object and caches it in the
            // field.
            if (_scrollRect == null) _scrollRect = GetComponent<ScrollRect>();
            return _scrollRect;
        }
    }

    public void ReGenerateChildrenPos()
    {
        _lstChildPos.Clear();
        _lstChild.Clear();
        Transform content = scrollRect.content;
        for (int i = 0; i < content.childCount; i++)
        {
            Transform child = content.GetChild(i);
            if (child.gameObject.activeSelf) _lstChild.Add(child);
        }
        for (int i = 0; i < _lstChild.Count; i++)
            _lstChildPos.Add(_lstChild.Count > 1 ? (float)i / (_lstChild.Count - 1) : 0f);
    }

    public void CenterChild(int nIndex)
    {
        // The lists are rebuilt only when empty. After children are added, removed or toggled, the
        // caller must call ReGenerateChildrenPos itself, or stale positions are used.
        if (_lstChild.Count == 0) ReGenerateChildrenPos();
        if (nIndex < 0 || nIndex >= _lstChild.Count) return;
        if (scrollRect.horizontal) scrollRect.horizontalNormalizedPosition = _lstChildPos[nIndex];
        else scrollRect.verticalNormalizedPosition = 1f - _lstChildPos[nIndex];
        if (onCenter != null) onCenter(_lstChild[nIndex].gameObject);
    }

    // After a drag the nearest child is centred.
    public void OnEndDrag(PointerEventData eventData)
    {
        if (_lstChild.Count == 0) ReGenerateChildrenPos();
        if (_lstChild.Count == 0) return;
        // The same flip as in CenterChild, so that pos and the stored positions share one scale.
        float pos = scrollRect.horizontal ? scrollRect.horizontalNormalizedPosition : 1f - scrollRect.verticalNormalizedPosition;
        int best = 0;
        for (int i = 1; i < _lstChildPos.Count; i++)
            if (Mathf.Abs(_lstChildPos[i] - pos) < Mathf.Abs(_lstChildPos[best] - pos)) best = i;
        CenterChild(best);
    }
}
