/*
 * Fills room code, owner name and room kind labels from overridable getters, skipping any
 * unassigned label. The room kind getter returns placeholder text meant to be overridden by each
 * game.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_RoomInfoBase : MonoBehaviour
{
    public Text _lbRoomCode;
    public Text _lbRoomHosterName;
    public Text _lbRoomKind;

    public virtual void Init()
    {
        SetLableText(_lbRoomCode, GetRoomCode());
        SetLableText(_lbRoomHosterName, GetHosterName());
        SetLableText(_lbRoomKind, GetRoomKind());
    }

    void SetLableText(Text lb, string strContent)
    {
        if (lb != null)
        {
            lb.text = strContent;
        }
    }

    public virtual string GetRoomCode()
    {
        // Reads the current room of the local player's personal room data.
        return Player.Instance.personalRoomData.CurRoomCode.ToString();
    }

    public virtual string GetHosterName()
    {
        return Player.Instance.personalRoomData.RoomHosterName;
    }

    public virtual string GetRoomKind()
    {
        return "各个游戏去自己实现吧";
    }
} 
