/*
 * Shows one player's chat bubble. Awake hooks the room's chat event, and every message runs
 * through Show, which drops it unless the sender matches the ID given to Setup. A message is drawn
 * either as an icon animation or as a resized text bubble on the chosen side, and it hides itself
 * again after three seconds. Setup must run before messages arrive, or the stored ID stays 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChatShow : MonoBehaviour {

    private int playerID;
    private bool isLeft;
    private Transform left;
    private Transform right;

    private string timer;


    void Awake() {
        left = transform.FindChild("left");
        right = transform.FindChild("right");
        // The handler is removed again in OnDestroy so the event does not keep calling a destroyed
        // bubble.
        RoomResolveData.Instance.ReceiveChatEvent += ReceiveChat;
        gameObject.SetActive(false);
    }

    public void Setup(int playerID, bool left, RectTransform chatPanel = null) {

        this.playerID = playerID;
        isLeft = left;
    }

    void OnDestroy() {
        RoomResolveData.Instance.ReceiveChatEvent -= ReceiveChat;
    }

    void ReceiveChat(CMD_GR_UserChat_Client msg) {
        Show(msg.dwSendUserID, msg.szContent);
    }


    public void Show(int id, string content, bool islocal = false) {

        print("Get chat: " + content + "\n");
        if (id != playerID) {
            return;
        }

        // Cancelling the pending hide lets a new message get its full three seconds instead of
        // vanishing when the older timer fires.
        if (timer != null) {
            TimerManager.RemoveTimer(timer);
        }

        // "/:vip" also contains "/:", so a VIP message always counts as an icon. Examples:
        // "/:vip3" gives icon 3 with IsVip, "/:12" gives icon 12, and "s:5" gives text entry 5.
        bool IsVip = content.Contains("/:vip");
        bool isIcon = content.Contains("/:") || content.Contains("/:vip");
        int resultat = 0;
        string icon;
        if (IsVip) {
            if (isIcon) {
                icon = content.Replace("/:vip", string.Empty);
            } else {
                icon = content.Replace("s:", string.Empty);
            }
        } else {
            if (isIcon) {
                icon = content.Replace("/:", string.Empty);
            } else {
                icon = content.Replace("s:", string.Empty);
            }
        }

        // Text that is not all digits leaves resultat at 0.
        if (Define.IsDigitCheck(icon)) {
            resultat = int.Parse(icon);
        }

        gameObject.SetActive(true);
        left.gameObject.SetActive(false);
        right.gameObject.SetActive(false);

        Transform trans = right;
        if (isLeft) {
            trans = left;
        }

        trans.gameObject.SetActive(true);

        Transform Icontrans = trans.FindChild("Icon");
        Transform Animationtrans = trans.FindChild("Animation");
        if (isIcon) {

            Icontrans.gameObject.SetActive(false);
            Animationtrans.gameObject.SetActive(true);
            trans = Animationtrans.FindChild("Image");
            Define.DeleteChild(trans);
            Chator.GetIcon(resultat, IsVip, trans);
        } else {
            Icontrans.gameObject.SetActive(true);
            Animationtrans.gameObject.SetActive(false);
            // A line that names no quick phrase (free text) shows as it was sent.
            if (Define.IsDigitCheck(icon)) content = Chator.GetContent(resultat);
            Text text = Icontrans.FindChild("Text").GetComponent<Text>();
            RectTransform rect = Icontrans.GetComponent<RectTransform>();
            text.text = content;
            // The bubble is 60 wider than the text and is shifted left by half the text width plus
            // 60. With preferredWidth 100 it is 160 wide at x = -110.
            rect.sizeDelta = new Vector2(text.preferredWidth + 60, 70);
            float _x = text.preferredWidth / 2  * -1;
            _x -= 60;
            Icontrans.localPosition = new Vector3(_x, 0, 0);
        }
        // The handle is kept so the next Show can cancel this hide.
        timer = TimerManager.AddTimer(3f, delegate { gameObject.SetActive(false); }, 1);
    }


    /// <summary>
    /// The same order goes to the Canvas, when there is one, and to Chator, so both draw at one
    /// layer.
    /// </summary>
    public void SetChatOrder(int order = 1) {
        Canvas can = GetComponent<Canvas>();
        if (can != null) {
            can.sortingOrder = order;
        }
        Chator.InitOrder(order);
    }

}
