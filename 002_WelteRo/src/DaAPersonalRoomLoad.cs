/*
 * Loads the room's table UI prefab asynchronously and attaches it under the given parent.
 * LoadInPersonalRoomPrefab asks Loader for the asset, then in the callback instantiates it and
 * initialises it with the starting game state, so the content field is set only once that callback
 * has run.
 */
using UnityEngine;

public class DaAPersonalRoomLoad : InPersonalRoomLoadBase
{
    private Elem_InPersonalRoomContent content;


    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    public override void LoadInPersonalRoomPrefab(Transform parent,PersonalRoomData.PersonalGameState initState)
    {
        Loader.Instance.LoadPrefab(Define.PathName_DaDaA+"/aFriendRoom", "friendroom/UI/DaAPersonalRoomContent", delegate (GameObject assetGo)
        {
            //实例化
            GameObject go = GameObject.Instantiate(assetGo);

            // The lookup asks for DaAPersonalRoomUIContent specifically; if the prefab root lacks
            // it, the clone stays unparented and an error is logged.
            content = go.GetComponent<DaAPersonalRoomUIContent>();
            if (content != null)
            {
                content.transform.SetParent(parent,false);
                content.Init(initState);
            }
            else
            {
                Debug.LogError("<color=red>[Error]</color>---没有找到私人房通用界面！！");
            }
        }, null, false);
        
    }
    



}
