/*
 * Loads the shared in-personal-room panel and gives game code access to its room-info views.
 * LoadInPersonalRoomPrefab loads the prefab from the lobby path, creates it through the object
 * pool, parents it, links it back to this loader and initializes it with the given game state.
 * PersonalRoomHeadResult pairs a transform with a left-side flag, and None is the empty pairing.
 */
using System;
using UnityEngine;

/// <summary>
/// 私人房使用到该功能的UI集合，现有ERMJ
/// </summary>
public struct PersonalRoomHeadResult
{
    public Transform _trPos;
    public bool _bIsLeft;
    public PersonalRoomHeadResult(Transform trPos, bool bIsLeft)
    {
        _trPos = trPos;
        _bIsLeft = bIsLeft;
    }
    /// <summary>
    /// None pairs a null transform with false.
    /// </summary>
    public static PersonalRoomHeadResult None = new PersonalRoomHeadResult(null,false);
}

public class InPersonalRoomLoadBase : MonoBehaviour, IInPersonalRoomLoader
{
    private Elem_InPersonalRoomContent _content;
    private System.Func<int, PersonalRoomHeadResult> _actionGetShowPopPosInPlaying;
    /// <summary>
    /// Both getters read _content, which is null until the load callback has set it, so reading
    /// them earlier throws.
    /// </summary>
    public virtual Elem_RoomInfoBase infoPlaying { get { return _content._roomInfoPlaying; } }
    public virtual Elem_RoomInfoBase infoPrepare { get { return _content._roomInfoPrepare; } }
    public virtual void LoadInPersonalRoomPrefab(Transform parent, PersonalRoomData.PersonalGameState initState)
    {
        Loader.Instance.LoadPrefab(Define.PathName_Lobby, "UI/InPersonalRoomContent",
            (GameObject assetGo) =>
            {
                GameObject go = ObjectPoolController.Instantiate(assetGo);
                _content = go.GetComponent<Elem_InPersonalRoomContent>();
                // If the prefab has no Elem_InPersonalRoomContent, only an error is logged and
                // _content stays null.
                if (_content != null)
                {
                    _content.transform.SetParent(parent, false);
                    _content.SetLoader(this);
                    _content.Init(initState);
                }
                else
                {
                    Debug.LogError("<color=red>[Error]</color>---没有找到私人房通用界面！！");
                }
            }, null, false);
    }

    /// <summary>
    /// A settable function from an int to a PersonalRoomHeadResult, stored with no other logic;
    /// derived loaders can override the property.
    /// </summary>
    public virtual Func<int, PersonalRoomHeadResult> actionOverrideGetShowPopPosInPlaying
    {
        get
        {
            return _actionGetShowPopPosInPlaying;
        }

        set
        {
            _actionGetShowPopPosInPlaying = value;
        }
    }
}
