/*
 * Shows the list of small-horn broadcast messages in an expandable panel, lets the player send a
 * new one, and keeps the list current while it is open. Awake finds the UI parts, hides the big
 * panel by scaling it to zero, and subscribes Reflash to the room data's broadcast event.
 * ShowBigPanel rebuilds the list from RoomResolveData.Instance.LittleBroadcastList. Reflash
 * appends single messages while the panel is open. Both go through SetItem, which clones a
 * template row and returns its height. The running height in positiony places each next row and
 * sizes the scroll content. CloseBigPanel destroys the clones and hides the panel again.
 */
using DRAVOLIN;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// 小喇叭
/// </summary>
public class LittleBroadcast : MonoBehaviour
{
    // 小喇叭面板
    private GameObject bigPanel;
    private Button closeBigPanelButton;
    private GameObject contentRoot;
    private GameObject contentTemple;
    private InputField input;
    private Text messageCounter;
    private Button send;
    /// <summary>
    /// Every row clone made by SetItem is kept here so that CloseBigPanel can destroy them all.
    /// </summary>
    private List<GameObject> contentList = new List<GameObject>();
    private string closeTimer;
    /// <summary>
    /// ShowBigPanel resets only positiony, not this counter, so index % 3 keeps counting from the
    /// last opening.
    /// </summary>
    private int index; // 消息下标
    private float positiony; // 消息放置坐标

    void Awake()
    {
        GameObject smallPanel = transform.FindChild("Line").gameObject;

        // 小喇叭面板
        bigPanel = transform.FindChild("BigPanel").gameObject;
        // Scale stands in for visibility: Vector3.zero means hidden, and Reflash treats exactly
        // Vector3.one as open.
        bigPanel.transform.localScale = Vector3.zero;
        closeBigPanelButton = bigPanel.transform.FindChild("Background/Close").gameObject.GetComponent<Button>();
        closeBigPanelButton.onClick.AddListener(delegate
            {
                CloseBigPanel();
            });
        contentRoot = bigPanel.transform.FindChild("Background/Content/Content/Viewport/Content").gameObject;
        contentTemple = contentRoot.transform.FindChild("item").gameObject;
        // The template row stays inactive so that only the activated clones appear in the list.
        contentTemple.SetActive(false);
        input = bigPanel.transform.FindChild("Background/InputField").GetComponent<InputField>();
        messageCounter = input.transform.FindChild("Count").GetComponent<Text>();
        send = bigPanel.transform.FindChild("Background/SendButton").GetComponent<Button>();
        send.onClick.AddListener(delegate
            {
                SendMessageToServer();
            });

        // 小喇叭消息接收事件注册，每当有新消息进来，大、小小喇叭面板上的数据都会进行实时更新
        EventTriggerListener.Get(smallPanel).onClick = ShowBigPanel;

        // Until OnDestroy removes it, the singleton's event holds this handler.
        RoomResolveData.Instance._event._eventOnReflashLittleBroadcast += Reflash;
    }

    void OnDestroy()
    {
        // Without this removal the event would keep calling Reflash on a destroyed component.
        RoomResolveData.Instance._event._eventOnReflashLittleBroadcast -= Reflash;
    }

    private void Reflash(CMD_GR_SPEAKER_ToClient data)
    {
        // Messages that arrive while the panel is closed are not added here; ShowBigPanel picks
        // them up from the stored list on the next opening.
        if (bigPanel.transform.localScale == Vector3.one)
        {
            positiony += SetItem(positiony, index, "TODO系统消息", index % 3, data.szChatMessage);
            index++;

            messageCounter.text = RoomResolveData.Instance.LittleBroadcastList.Count.ToString();

            // Content height is at least 264; past that it grows and is scrolled to the bottom,
            // e.g. positiony 400 gives height 400 and offset 136.
            contentRoot.GetComponent<RectTransform>().sizeDelta = new Vector2(0, positiony < 264 ? 264 : positiony);
            contentRoot.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, positiony < 264 ? 0 : positiony - 264);
        }
    }

    private void SendMessageToServer()
    {
        // The trimmed copy is only used for the empty test; the untrimmed input.text is what gets
        // sent.
        var str = input.text.Trim();
        if (!string.IsNullOrEmpty(str))
        {
            RoomResolveData.Instance.SendBroadcast(input.text);
            input.text = string.Empty;
        }
    }

    private void ShowBigPanel(GameObject o)
    {
        // Starts the layout again from the top, because CloseBigPanel destroyed all earlier rows.
        positiony = 0;
        var list = RoomResolveData.Instance.LittleBroadcastList;
        for (int i = 0; i < list.Count; i++)
        {
            positiony += SetItem(positiony, index, "系统消息", index % 3, list[i].szChatMessage);
            index++;
        }

        messageCounter.text = list.Count.ToString();

        contentRoot.GetComponent<RectTransform>().sizeDelta = new Vector2(0, positiony < 264 ? 264 : positiony);

        bigPanel.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Clones the template under the same parent at x 10, y -positiony, and writes head as its
    /// text. It lays out icon, colon and content after the head's width, wraps the content by hand,
    /// and returns the row height plus a 15 gap for the next row.
    /// </summary>
    private float SetItem(float positiony, int index, string head, int vip, string content)
    {
        Text t = Instantiate(contentTemple).GetComponent<Text>();

        t.transform.parent = contentTemple.transform.parent;
        t.transform.localScale = Vector3.one;
        t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(10, positiony * -1, 0);
        t.gameObject.SetActive(true);
        t.text = head;
        contentList.Add(t.gameObject);

        Image i = t.transform.FindChild("icon").GetComponent<Image>();
        // A vip value of 0 removes the icon sprite, and the next line then makes the icon fully
        // transparent.
        if (vip == 0)
        {
            i.sprite = null;
        }
        i.color = new Color(1, 1, 1, i.sprite == null ? 0 : 1);

        Text split = t.transform.FindChild(":").GetComponent<Text>();

        Text content2 = t.transform.FindChild("Content").GetComponent<Text>();

        float iwidth = i == null ? 0 : t.preferredWidth + 15;
        float splitWidth = t.preferredWidth + (i == null ? 0 : i.preferredWidth) - 15;
        float contentWidth = t.preferredWidth + (i == null ? 0 : i.preferredWidth) + split.preferredWidth - 12;
        i.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(iwidth, 0, 0);
        split.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(splitWidth, 0, 0);
        content2.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(contentWidth + 15, -9.6f, 0);

        float charLinesWidth = t.preferredWidth + (i == null ? 0 : i.preferredWidth) + split.preferredWidth;
        // 680 is the row width, so what is left after head, icon and colon is the width the
        // content may use on one line.
        float contentWidthFring = 680 - charLinesWidth;
        content2.text = content;
        // If the content fits, there is one line; otherwise the count is floored, e.g. width 1000
        // in 400 gives 2 lines.
        int charLines = contentWidthFring > content2.preferredWidth ? 1 : (int)(content2.preferredWidth / contentWidthFring);
        string msg = content;
        for (int j = 1; j < charLines; j++)
        {
            // Each inserted newline shifts later text right by one, hence + j - 1. With length 40
            // and 3 lines, breaks go at 13 and 27.
            msg = msg.Insert(content.Length * j / charLines + j - 1, "\n");
        }

        content2.text = msg;

        return content2.preferredHeight + 15;
    }

    private void CloseBigPanel()
    {
        for (int i = 0; i < contentList.Count; i++)
        {
            Destroy(contentList[i]);
        }
        contentList.Clear();

        bigPanel.transform.localScale = Vector3.zero;
    }
}
