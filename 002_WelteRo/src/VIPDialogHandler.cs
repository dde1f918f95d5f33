/*
 * Buy panel offering VIP for a number of days: each of three buttons passes a day count to BuyVIP,
 * which looks up the matching item in the lobby's prop list and asks the network manager to buy
 * it. When the list has not been loaded yet, BuyVIP requests it and asks the user to try again
 * instead of buying.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPDialogHandler : BaseDialog
{
    void Awake()
    {
        base.Awake();

        GameObject go = transform.FindChild("BuyPanel").gameObject;

        GameObject UI_TrendClose = go.transform.FindChild("Close").gameObject;
        EventTriggerListener.Get(UI_TrendClose).onClick = CloseBuyPanel;
        UI_TrendClose.AddComponent<ButtonScal>();

        GameObject go30 = go.transform.FindChild("30").gameObject;
        EventTriggerListener.Get(go30).onClick = Buy30;

        GameObject go60 = go.transform.FindChild("60").gameObject;
        EventTriggerListener.Get(go60).onClick = Buy60;

        GameObject go360 = go.transform.FindChild("360").gameObject;
        EventTriggerListener.Get(go360).onClick = Buy360;
    }

    void Buy30(GameObject go)
    {
        BuyVIP(30);
    }

    void Buy60(GameObject go)
    {
        BuyVIP(90);
    }

    void Buy360(GameObject go)
    {
        BuyVIP(360);
    }

    void BuyVIP(int time)
    {
        Debug.Log("Buy " + time + " day VIP !\n");

        List<DBR_GR_GameProps> GamePropList = LobbyResolveData.Instance.GamePropList;
        if (GamePropList.Count < 1)
        {
            Global.Instance.Dialog.ShowOne("未取得数据，买" + time + " 天会员，请重试！", null);
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.GetPropList);
            return;
        }
        else
        {
            Debug.Log("买" + time + " 天会员.\n");
            // Only the first entry whose wPropsID is 16 and whose dwPropsTimes equals the
            // requested days is bought, with its wID stored in CurPropID before the request; if no
            // entry matches, nothing is sent.
            for (int index = 0; index < GamePropList.Count; index++)
            {
                if (GamePropList[index].wPropsID == 16)
                {
                    if (GamePropList[index].dwPropsTimes == time)
                    {
                        LobbyResolveData.Instance.CurPropID = GamePropList[index].wID;
                        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.BuyGameProp);
                        Debug.Log("买" + time + " 天会员，索引ID：" + GamePropList[index].wID + ".\n");
                        break;
                    }
                }
            }
        }

    }

    void CloseBuyPanel(GameObject go)
    {
        // Hides through the dialog manager and also calls the base Hide on this object.
        Global.Instance.Dialog.Hide(DialogType.None);
        Hide();
    }
}
