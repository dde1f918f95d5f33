/*
 * A UI graphic that draws with the texture of a sprite asset handed back by NumList.LoadVipTalk,
 * falling back to Unity's white texture while none is set. Also declares serializable records for
 * inline sprite tags and their mesh data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SpriteTagInfor
{
    public string name;                   //表情名字
    public int index;                     //表情索引
    public Vector2 size;                  //表情大小
}

[Serializable]
public class InlineSpriteInfor
{
    public Vector3 textpos;       //插入文葛始坐标位置   
    public Vector3[] vertices;               //原始表情网格顶点位置信息
    public Vector2[] uv;                     //贴图的uv原始信息
    public int[] triangles;                  //三角面索引
}

public class SpriteGraphic : MaskableGraphic
{
    public SpriteAsset m_spriteAsset;
#region UNITY_CALLBACKS

    private void Awake()
    {
        base.Awake();

        // When no Global exists the request is skipped, and the asset stays as assigned in the
        // inspector.
        if (Global.Instance != null && Global.Instance.NumList != null)
        {
            Global.Instance.NumList.LoadVipTalk(m =>
            {
                m_spriteAsset = m;
            });
        }

        this.enabled = true;
    }

    public override Texture mainTexture
    {
        get
        {
            if (m_spriteAsset == null)
                return s_WhiteTexture;

            if (m_spriteAsset.texSource == null)
                return s_WhiteTexture;

            return m_spriteAsset.texSource;
        }
    }

    /// <summary>
    /// This empty override means a size change does not mark the vertices dirty the way the base
    /// Graphic would.
    /// </summary>
    protected override void OnRectTransformDimensionsChange()
    {
      
    }

    /// <summary>
    /// Public so outside code can push the material and texture again, for example after the asset
    /// arrives from the callback.
    /// </summary>
    public void UpdateMaterial()
    {
        base.UpdateMaterial(); 
    }



#endregion
}
