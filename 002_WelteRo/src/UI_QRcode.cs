/*
 * Dialog that shows the player's referral QR code with a progress bar toward the next referral
 * reward, and lets the player claim rewards or save the code by screen capture. m_Lev lists the
 * size of each reward step, and m_Count and m_Type give each step's label and icon at the same
 * index. Player.m_RecommondGet holds the running total of claimed steps, m_RecommondCur the size
 * of the step now being worked toward, and m_RecommondScore the current progress. Show derives the
 * current step from the claimed total, ReceiveGet moves it one step on, and SetSlider redraws the
 * bar, button and reward from those three fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_QRcode : BaseDialog {
    Slider m_Slider;
    Text m_SliderText;
    GameObject m_Panel_Msg;

    GameObject m_Panel_Screen;
    Transform m_Icon_Normal;
    Image m_Icon_Screen;

    Image m_Btn;
    Image m_Icon;
    GameObject m_Reward;
    Image m_RewardIcon;
    Text m_RewardText;

    Sprite m_Sprite;

    int m_Sum = 0;
    /// <summary>
    /// Step sizes; their sum, m_Sum = 3026, is the claimed total at which no reward remains.
    /// </summary>
    int[] m_Lev = new int[] { 0, 1, 5, 15, 30, 50, 75, 110, 150, 195, 245, 300, 360, 425, 495, 570 };
    string[] m_Count = new string[] { string.Empty, "10000金", "20000金", "30000金", "月卡", "40000金", "50000金", "7小时", "80000金", "100000金", "150000金", "20个", "月卡", "200000金", "300000金", "7天" };
    ProduceIconType[] m_Type = new ProduceIconType[] {
ProduceIconType.jingbi_2,
ProduceIconType.jingbi_2,
ProduceIconType.jingbi_2,
ProduceIconType.jingbi_2,
ProduceIconType.vip_30,
ProduceIconType.jingbi_2,
ProduceIconType.jingbi_2,
ProduceIconType.jipaiqi,
ProduceIconType.jingbi_2,
ProduceIconType.jingbi_2,
ProduceIconType.jingbi_2,
ProduceIconType.xiaolaba,
ProduceIconType.vip_30,
ProduceIconType.jingbi_2,
ProduceIconType.jingbi_2,
ProduceIconType.jipaiqi
    };

    void Awake() {
        base.Awake();
        GameObject item = null;

        m_Slider = transform.FindChild("Slider").GetComponent<Slider>();
        m_SliderText = transform.FindChild("Slider/Text").GetComponent<Text>();

        item = transform.FindChild("Msg").gameObject;
        EventTriggerListener.Get(item).onClick = ClickMsg;

        item = transform.FindChild("Get").gameObject;
        m_Btn = item.GetComponent<Image>();
        EventTriggerListener.Get(item).onClick = ClickGet;

        item = transform.FindChild("Save").gameObject;
        EventTriggerListener.Get(item).onClick = ClickSave;

        item = transform.FindChild("Close").gameObject;
        EventTriggerListener.Get(item).onClick = ClickClose;

        item = transform.FindChild("DarkBackground").gameObject;
        EventTriggerListener.Get(item).onClick = ClickClose;

        m_Panel_Msg = transform.FindChild("Panel_Msg").gameObject;
        EventTriggerListener.Get(m_Panel_Msg).onClick = ClickCloseMsg;
        item = transform.FindChild("Panel_Msg/Button").gameObject;
        EventTriggerListener.Get(item).onClick = ClickCloseMsg;

        m_Panel_Screen = transform.FindChild("Panel_Screen").gameObject;
        m_Icon_Screen = transform.FindChild("Panel_Screen/Image").GetComponent<Image>();
        m_Icon_Normal = transform.FindChild("Code");
        m_Icon = m_Icon_Normal.GetComponent<Image>();

        m_Reward = transform.FindChild("Reward").gameObject;
        m_RewardIcon = transform.FindChild("Reward/Icon").GetComponent<Image>();
        m_RewardText = transform.FindChild("Reward/Text").GetComponent<Text>();

        // Sums every step size into m_Sum; with the table above this gives 3026.
        for (int i = 0; i < m_Lev.Length; i++) {
            m_Sum += m_Lev[i];
        }
    }

    public void Show() {
        gameObject.SetActive(true);

        // The QR sprite is fetched once from the barcode camera and cached; if none is available
        // the dialog closes again without showing.
        if (m_Sprite == null) {
            m_Sprite = Global.Instance.m_barcodeCam.GetSprite();
        }

        if (m_Sprite == null) {
            gameObject.SetActive(false);
            return;
        }
        m_Icon.overrideSprite = m_Sprite;
        m_Icon.SetNativeSize();

        base.Show();

        int num = 0;
        // Adds step sizes until the running sum reaches the claimed total, then targets the next
        // step. For example a claimed total of 6 matches at index 2 (0+1+5) and sets the current
        // step to 15; a total of 0 matches at index 0 and sets it to 1. The last index keeps 570.
        for (int i = 0; i < m_Lev.Length; i++) {
            num += m_Lev[i];
            if (Player.Instance.m_RecommondGet <= num) {
                if (i < m_Lev.Length - 1) {
                    Player.Instance.m_RecommondCur = m_Lev[i + 1];
                }
                else {
                    Player.Instance.m_RecommondCur = m_Lev[m_Lev.Length - 1];
                }
                break;
            }
        }
        SetSlider();
    }

    public void ReceiveGet() {
        // The claimed total grows by the current step before the step advances, so a claimed total
        // of 6 with a current step of 15 becomes 21 with a step of 30.
        Player.Instance.m_RecommondGet += Player.Instance.m_RecommondCur;
        for (int i = 0; i < m_Lev.Length; i++) {
            // Step sizes are all distinct, so the first matching index is the current step; the
            // final step of 570 stays in place.
            if (Player.Instance.m_RecommondCur == m_Lev[i]) {
                if (i < m_Lev.Length - 1) {
                    Player.Instance.m_RecommondCur = m_Lev[i + 1];
                }
                else {
                    Player.Instance.m_RecommondCur = m_Lev[m_Lev.Length - 1];
                }
                break;
            }
        }
        SetSlider();
    }

    void SetSlider() {
        // Progress is the score divided by the current step, so a score of 10 against a step of 15
        // shows 0.67 and "10 / 15".
        m_Slider.value = (Player.Instance.m_RecommondScore * 1.0f) / Player.Instance.m_RecommondCur;
        m_SliderText.text = Player.Instance.m_RecommondScore.ToString() + " / " + Player.Instance.m_RecommondCur;
        // The claim button is greyed while progress is below one full step or once every step has
        // been claimed; ClickGet uses the same test.
        if ((m_Slider.value < 1) || Player.Instance.m_RecommondGet >= m_Sum) {
            m_Btn.material = Global.Instance.NumList.m_Material_Gray;
        }
        else {
            m_Btn.material = null;
        }
        if (Player.Instance.m_RecommondGet >= m_Sum) {
            m_Reward.SetActive(false);
        }
        else {
            m_Reward.SetActive(true);
            int id = 0;
            // The reward shown is the one at the current step's index; if no step matches, index 0
            // is used and its label is empty.
            for (int i = 0; i < m_Lev.Length; i++) {
                if (Player.Instance.m_RecommondCur == m_Lev[i]) {
                    id = i;
                    break;
                }
            }
            m_RewardText.text = m_Count[id];
            m_RewardIcon.overrideSprite = Global.Instance.NumList.FindProdeuceIcon(m_Type[id]);
        }
    }

    void ClickClose(GameObject btn) {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    void ClickMsg(GameObject btn) {
        m_Panel_Msg.SetActive(true);
    }

    void ClickCloseMsg(GameObject btn)
    {
        m_Panel_Msg.SetActive(false);
    }

    void ClickGet(GameObject btn) {
        // The local counters do not change here; a claim only sends the request under a waiting
        // dialog, and ReceiveGet moves the counters on.
        if ((m_Slider.value < 1) || Player.Instance.m_RecommondGet >= m_Sum) {
            return;
        }

        Global.Instance.Dialog.Show(DialogType.Waiting, 0);

        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.RecommondGet);
    }

    void ClickSave(GameObject btn) {
        // The code is shown enlarged in the screen panel during the capture, and the capture
        // callback hides the panel again.
        m_Panel_Screen.SetActive(true);
        m_Icon_Screen.overrideSprite = m_Sprite;
        m_Icon_Screen.SetNativeSize();
        Global.Instance.m_barcodeCam.CaptureScreen(() => { m_Panel_Screen.SetActive(false); return;});
    }
}
