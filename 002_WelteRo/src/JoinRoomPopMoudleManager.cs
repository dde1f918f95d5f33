/*
 * JoinRoomPopMoudle is a value type that holds one join-request popup's data: id, player and room
 * names, message, room number, gender, face address, table and chair. JoinRoomPopMoudleManager
 * keeps a list of these and raises events when one is added or removed. Because the type is a
 * struct, the list and its callers hold copies, and removal matches entries by value on every
 * field. MakePopMoudle numbers entries from an incrementing counter and fills them with fixed
 * sample text.
 */
using System.Collections.Generic;

public struct JoinRoomPopMoudle
{
    private int id;
    private string playerName;
    private string roomName;
    private string requestMessage;
    private string roomNumber;
    private int nGender;
    private string _strFaceURL;
    private int _nTableId;
    private int _nChairId;
    public int Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }
    public string PlayerName
    {
        get
        {
            return playerName;
        }

        set
        {
            playerName = value;
        }
    }
    public string RoomName
    {
        get
        {
            return roomName;
        }

        set
        {
            roomName = value;
        }
    }
    public string RequestMessage
    {
        get
        {
            return requestMessage;
        }

        set
        {
            requestMessage = value;
        }
    }
    public string RoomNumber
    {
        get
        {
            return roomNumber;
        }

        set
        {
            roomNumber = value;
        }
    }
    public int NGender
    {
        get
        {
            return nGender;
        }

        set
        {
            nGender = value;
        }
    }
    public string FaceURL
    {
        get
        {
            return _strFaceURL;
        }

        set
        {
            _strFaceURL = value;
        }
    }
    public int TableId
    {
        get
        {
            return _nTableId;
        }

        set
        {
            _nTableId = value;
        }
    }
    public int ChairId
    {
        get
        {
            return _nChairId;
        }

        set
        {
            _nChairId = value;
        }
    }
}

public class  JoinRoomPopMoudleManager
{
    public delegate void AddMoudleDelegate(JoinRoomPopMoudle pm, bool isAdd);
    public event AddMoudleDelegate AddMoudleEvent;
    public delegate void RemoveMoudleDelegate(JoinRoomPopMoudle pm);
    public event RemoveMoudleDelegate RemoveMoudleEvent;
    /// <summary>
    /// Incremented before use, so the first id is 1 and the ids from MakePopMoudle are never 0.
    /// </summary>
    private int id = 0;
    List<JoinRoomPopMoudle> moudleList = new List<JoinRoomPopMoudle>();

    public void AddNewPop()
    {
        JoinRoomPopMoudle pm = MakePopMoudle();
        AddMoudleMessage(pm,true);
    }

    /// <summary>
    /// Returns the live list rather than a copy, so callers can change what the manager holds.
    /// </summary>
    public List<JoinRoomPopMoudle> GetMoudleList()
    {
        return moudleList;
    }
    public void AddMoudleMessage(JoinRoomPopMoudle pm,bool isAdd)
    {
        moudleList.Add(pm);
        // The event is raised only when a handler is attached; the item is kept in the list either way.
        if (AddMoudleEvent != null) AddMoudleEvent(pm,isAdd);
    }
    public void RemoveMoudleMessage(JoinRoomPopMoudle pm)
    {
        // Unlike the add path, this event is raised without a null check, so a RemoveMoudleEvent
        // handler must be attached. The handler runs before the item leaves the list.
        RemoveMoudleEvent(pm);
        // Removes the first entry whose fields all equal pm's, so a copy with any field changed is
        // not found and nothing is removed.
        moudleList.Remove(pm);
    }

    /// <summary>
    /// Returns a copy of the first entry with a matching Id. If none matches, it returns a default
    /// value with Id 0, which MakePopMoudle never assigns.
    /// </summary>
    public JoinRoomPopMoudle GetMouleMessage(int id) {
        foreach (JoinRoomPopMoudle item in moudleList)
        {
            if (item.Id == id) {
                return item;
            }
        }
        return new JoinRoomPopMoudle();
    }


    /// <summary>
    /// Fills the fixed sample text and appends the id to the player name. The face address, table
    /// and chair are left at their defaults.
    /// </summary>
    public JoinRoomPopMoudle MakePopMoudle() {
        id++;
        JoinRoomPopMoudle pm = new JoinRoomPopMoudle
        {
            PlayerName = "张三" + id,
            RoomName = "麻将321",
            RoomNumber = "5123",
            RequestMessage = "请求加入",
            Id = id,
        };
        // Odd ids get gender 1 and even ids get 0, e.g. id 1 gives 1 and id 2 gives 0.
        if (id%2!=0)
        {
            pm.NGender = 1;
        }
        else
        {
            pm.NGender = 0;
        }
        return pm;
    }

}
