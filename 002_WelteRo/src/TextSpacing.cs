/*
 * Mesh effect for a UI Text that widens letter spacing: each character's quad is shifted right by
 * _textSpacing times its index.
 */
using System.Security.AccessControl;
using UnityEngine;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine.UI;

/// <summary>
/// 支持文字字符间距控制
/// 将文件直接挂到Text组件上,设置Inspector面板上的参数即可
/// </summary>
[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive() || vh.currentVertCount == 0)
            return;
        List<UIVertex> _uiList = new List<UIVertex>();
        vh.GetUIVertexStream(_uiList);
        int _indexCount = vh.currentIndexCount;

        UIVertex _tempVertex;
        // The stream holds six vertices per character (two triangles), while VertexHelper stores
        // four per quad. Starting at 6 leaves the first character in place, and character k moves
        // k * _textSpacing.
        for (int i = 6; i < _indexCount; ++i)
        {
            _tempVertex = _uiList[i];
            _tempVertex.position += new Vector3(_textSpacing * (i / 6), 0, 0);

            _uiList[i] = _tempVertex;

            // Stream slots 0–2 map to quad vertices 0–2 and slot 4 to vertex 3. Slots 3 and 5
            // repeat vertices already set. Example: i = 10 is character 1, slot 4, so it writes
            // vertex 1*4+3 = 7.
            if (i % 6 <= 2)
            {
                vh.SetUIVertex(_tempVertex, (i / 6) * 4 + i % 6);
            }
            else if (i % 6 == 4)
            {
                vh.SetUIVertex(_tempVertex, (i / 6) * 4 + i % 6 - 1);

            }
        }
    }
}
