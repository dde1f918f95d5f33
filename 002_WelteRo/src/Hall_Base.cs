/*
 * Base for hall screens: two click-callback delegates, a room data reference, and three virtual
 * hooks that do nothing unless overridden.
 */
using UnityEngine;

public class Hall_Base : MonoBehaviour
{
    public delegate void ClickBtnEvent(GameObject btn);
    public ClickBtnEvent BackToHallEvent;
    public ClickBtnEvent ClickStart;

    public UI_RoomData m_RoomData;

    public virtual void InitUserInfo()
    {
    }
    public virtual void ShowMode()
    {
    }
    public virtual void DestoryLoad()
    {
    }
}
