/*
 * Shows a timed chat bubble for one seat. Awake subscribes to incoming room chat and hides the
 * object, and messages from the local user are skipped. Show draws either an animated emoji or a
 * text bubble on the left or right child, using the side given to Setup. Setup and SetSex should
 * be called before messages arrive, because Show uses the seat id, the side and the sex for
 * sounds. Each new message cancels any pending hide timer, so the bubble hides 3 seconds after the
 * latest message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChatShow_GDY : MonoBehaviour
{
    private int playerID;
    private bool isLeft;
    private int m_sex;
    private Transform left;
    private Transform right;
    /// <summary>
    /// Handle of the pending hide timer. It is kept so that a newer message can cancel it before
    /// scheduling its own.
    /// </summary>
    private string timer;
    /// <summary>
    /// Invoked with the parsed number and m_sex for text messages. FaceSound receives only the
    /// number, for emoji messages.
    /// </summary>
    public System.Action<int, int> SoundEvent;
    public System.Action<int> FaceSound;
    void Awake()
    {
        left = transform.FindChild("left");
        right = transform.FindChild("right");
        // The handler is added before the object is deactivated, so it stays registered while the
        // bubble is hidden and can switch the bubble back on.
        RoomResolveData.Instance.ReceiveChatEvent += ReceiveChat;
        gameObject.SetActive(false);
    }

    public void Setup(int playerID, bool left, RectTransform chatPanel = null)
    {
        this.playerID = playerID;
        isLeft = left;
    }

    public void SetSex(int sex)
    {
        this.m_sex = sex;
    }
    void OnDestroy()
    {
        RoomResolveData.Instance.ReceiveChatEvent -= ReceiveChat;
    }
    private void ReceiveChat(CMD_GR_UserChat_Client msg)
    {
        // The local user's own messages arrive here too and are dropped.
        if (msg.dwSendUserID == Player.Instance.dwUserID)
        { return; }
        Show(msg.dwSendUserID, msg.szContent);
    }

    public void Show(int id, string content, bool islocal = false)
    {
print("Get chat: " + content + "\n");
        if (string.IsNullOrEmpty(content))
        { return; }
        // Every instance receives every chat message. Only the one whose playerID matches the
        // sender shows it.
        if (id == playerID)
        {
            if (timer != null)
            {
                TimerManager.RemoveTimer(timer);
            }
            // Example: "/:vip12" strips "/:vip" to "12", giving c = 12 as a VIP emoji. "/:5"
            // strips "/:" to give 5 as a plain emoji. "s:7" is not an emoji, so "s:" is removed
            // and it gives 7.
            var isVIP = content.Contains("/:vip");
            var isEmoji = content.Contains("/:") || content.Contains("/:vip");
            var c = 0;
            string value;
            if (isVIP)
            {
                value = isEmoji ? content.Replace("/:vip", string.Empty) : content.Replace("s:", string.Empty);
            }
            else
            {
                value = isEmoji ? content.Replace("/:", string.Empty) : content.Replace("s:", string.Empty);
            }
            // If the leftover text fails the digit check, c stays 0 and index 0 is used for the
            // lookup.
            if (Define.IsDigitCheck(value))
            {
                c = int.Parse(value);
            }
            gameObject.SetActive(true);
            // Both sides are hidden first, so only the side chosen in Setup is visible.
            left.gameObject.SetActive(false);
            right.gameObject.SetActive(false);
            var dir = right;
            if (isLeft) dir = left;
            dir.gameObject.SetActive(true);

            var icon = dir.FindChild("Icon");
            var ani = dir.FindChild("Animation");
            if (isEmoji)
            {
                icon.gameObject.SetActive(false);
                ani.gameObject.SetActive(true);
                var image = ani.FindChild("Image");
                // Define.DeleteChild runs on Image before GetIcon places the icon for this
                // message.
                Define.DeleteChild(image);
                Chator_GDY.GetIcon(c, isVIP, image);

                if (FaceSound != null)
                {
                    FaceSound(c);
                }
            }
            else
            {
                icon.gameObject.SetActive(true);
                ani.gameObject.SetActive(false);
                // The text shown comes from Chator_GDY.GetContent(c), not from the raw message.
                content = Chator_GDY.GetContent(c);
                var text = icon.FindChild("Text").GetComponent<Text>();
                var rect = icon.GetComponent<RectTransform>();
                text.text = content;
                // The bubble width follows the text: preferred width plus 60, with height fixed at
                // 70. It is then moved left by half the text width plus 60. For example, a text
                // 100 wide gives a 160x70 bubble at x = -110.
                rect.sizeDelta = new Vector2(text.preferredWidth + 60, 70);
                var x = text.preferredWidth / 2 * -1;
                x -= 60;
                icon.localPosition = new Vector3(x, 0, 0);
                if (SoundEvent != null)
                {
                    SoundEvent(c, m_sex);
                }
            }

            // A one-shot 3-second timer hides the whole bubble. Its handle is stored so that the
            // next message can cancel it.
            timer = TimerManager.AddTimer(3.0f, (index) =>
            {
                gameObject.SetActive(false);
            }, 1);
        }
    }
}
