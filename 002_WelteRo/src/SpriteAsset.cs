/*
 * Stores a source texture together with a list of sprite entries, each holding an ID, name, pivot,
 * rect and Sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteAsset : ScriptableObject {
    public Texture texSource;
    public List<SpriteAssetInfor> listSpriteAssetInfor;
}
[Serializable]
public class SpriteAssetInfor
{
    public int ID;
    public string name;
    public Vector2 pivot;
    public Rect rect;
    public Sprite sprite;
}
