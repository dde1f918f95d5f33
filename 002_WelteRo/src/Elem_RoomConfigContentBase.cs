/*
 * Base for a room-creation settings panel that stores the scene id, with empty hooks and zero room
 * cards required by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_RoomConfigContentBase : MonoBehaviour
{
    protected int _nSceneId;

    public virtual void Init(int nSceneId)
    {
        _nSceneId = nSceneId;
    }

    public virtual void OnShow()
    { }

    public virtual void OnHide()
    { }

    public virtual void OnBnClickCreate()
    {

    }

    public virtual int GetNeedRoomCard()
    {
        return 0;
    }
}
