/*
 * Shows the player's goods-exchange history as one row per record, cloned from a hidden template.
 * Show activates the panel, makes Reflash the only refresh handler on Player, and on the first
 * open clears the records and asks the hall server for them. Reflash then builds a row for every
 * stored record. Each successful exchange received later appends a record and a row. The list
 * height grows by 27 units per record through the panel's bottom offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistorayPanelView : MonoBehaviour {

    RectTransform rect;
    GameObject item;
    bool m_bGetRecord;

    void Awake()
    {
        rect = transform.FindChild("List/Panel").GetComponent<RectTransform>();
        item = transform.FindChild("List/Panel/item").gameObject;
        item.SetActive(false);
        // The panel closes on press, not on release.
        EventTriggerListener.Get(transform.FindChild("CloseButton").gameObject).onDown = delegate (GameObject f)
        {
            gameObject.SetActive(false);
        };
        // Plain assignment replaces any handler set earlier for this callback.
        LobbyResolveData.Instance.ReceiveExChangeGoods = OnReceiveExChangeGoods;
    }

    private void OnReceiveExChangeGoods(CMD_GR_UserExChangeGoods exchangegoods)
    {
        // Only a zero return code adds a record, and any other result is ignored.
        if (exchangegoods.dwReturn == 0)
        {
            CMD_GR_ExChangeGoodsRecord serviceRecord;
            serviceRecord.dwPayLottery = exchangegoods.dwPayLottery;
            serviceRecord.szGoodsName = exchangegoods.szGoodsName;
            serviceRecord.szDateTime = exchangegoods.szDateTime;

            Player.Instance.m_ChangeRecordList.Add(serviceRecord);
            // The bottom offset is -27 per record; for example, 4 records give -108 so that all
            // rows fit.
            rect.offsetMin = new Vector2(0, Player.Instance.m_ChangeRecordList.Count * -27);
            GameObject obj = GameObject.Instantiate(item);
            obj.transform.SetParent(item.transform.parent);
            obj.transform.FindChild("time").GetComponent<Text>().text = serviceRecord.szDateTime;
            obj.transform.FindChild("Text").GetComponent<Text>().text = serviceRecord.szGoodsName;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
        }
    }

    void Reflash()
    {
        Debug.Log("Get Message Count: " + Player.Instance.m_ChangeRecordList.Count + "\n");
        rect.offsetMin = new Vector2(0, Player.Instance.m_ChangeRecordList.Count * -27);
        for (int i = 0; i < Player.Instance.m_ChangeRecordList.Count; i++)
        {
            GameObject obj = GameObject.Instantiate(item);
            obj.transform.SetParent(item.transform.parent);
            obj.transform.FindChild("time").GetComponent<Text>().text = Player.Instance.m_ChangeRecordList[i].szDateTime.ToString();
            obj.transform.FindChild("Text").GetComponent<Text>().text = Player.Instance.m_ChangeRecordList[i].szGoodsName.ToString();
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
        }
        m_bGetRecord = true;
    }

    public void Show(bool showOut = true)
    {
        gameObject.SetActive(showOut);
        // Clearing the event first leaves Reflash as its only handler, so repeated Show calls do
        // not stack handlers.
        Player.Instance.ReflashChangeRecordEvent = null;
        Player.Instance.ReflashChangeRecordEvent += Reflash;
        Debug.Log("Add  ReflashChangeRecordEvent Event!!!!! \n ");

        // The record request is sent only until the first Reflash; later opens keep the fetched
        // list and its rows.
        if (!m_bGetRecord)
        {
            // The stored list is emptied before the request, so Reflash builds rows only from the
            // new response.
            Player.Instance.m_ChangeRecordList.Clear();
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.ExchangeRecords);
        }
    }
}
