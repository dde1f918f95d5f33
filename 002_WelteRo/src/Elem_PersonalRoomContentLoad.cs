/*
 * Creates one copy of the content prefab under this object when it awakes.
 */
using UnityEngine;

//预加载控件：（不能写成静态，否则预加载无效，因为实例化的物体是在logo场景）
public class Elem_PersonalRoomContentLoad : MonoBehaviour
{
    public Elem_InPersonalRoomContent _prefabContent;

    void Awake()
    {
        GameObject.Instantiate(_prefabContent.gameObject, this.transform, false);
    }
}
