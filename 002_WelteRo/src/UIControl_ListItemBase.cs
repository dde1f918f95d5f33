/*
 * Base element for list controls. It stores one integer as its data, where -1 means none has been
 * set, and reports zero width and height unless overridden.
 */
using UnityEngine;

/// <summary>
/// 通用UIControl_List的排列元素脚本
/// </summary>
public class UIControl_ListItemBase : MonoBehaviour 
{
    protected int _nData = -1;

    //view 初始化数据
    public virtual void SetItemData(int nData)
    {
        _nData = nData;
    }

    public virtual int GetItemData()
    {
        return _nData;
    }

    //返回自身所占位置尺寸
    public virtual float GetHeight()
    {
        return 0f;
    }

    //返回自身所占位置尺寸
    public virtual float GetWidth()
    {
        return 0f;
    }

}
