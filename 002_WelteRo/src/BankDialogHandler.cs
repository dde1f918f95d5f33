/*
 * Lets the player split a fixed total of gold between carried gold and the bank, then submit the
 * change. show reads the player's score and bank balance and stores their sum in TotalGold. The
 * add and reduce buttons, reset and show all pass a new bank amount through SetGoldWidhDependency,
 * which rewrites both labels and moves the slider. The two Text labels hold the working state:
 * submit and Send_UserBankOp parse the carried label and compare it with the player's score to
 * find the transfer. A deposit goes straight to the network request, while a withdrawal first
 * opens the password input dialog, whose text Send_UserBankOp reads later.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class BankDialogHandler : BaseDialog
{
    private GameObject m_close;

    private Text gold;
    private Text bankGold;
    private GameObject reduce;
    private GameObject add;
    private GameObject slider;

    private GameObject reset;
    private GameObject submit;

    private BankInputDialog m_BankInputDialog;

    /// <summary>
    /// Carried plus bank gold, fixed when show runs; every split keeps the two labels summing to
    /// this value.
    /// </summary>
    private int _TotalGold;


    /// <summary>
    /// Caches the labels and controls by hierarchy path and wires the handlers; show reads gold, so
    /// the dialog must have awoken before it is shown.
    /// </summary>
    void Awake()
    {
        base.Awake();
        gold = transform.FindChild("Content/TextContainer/GoldNow/GoldNumber").GetComponent<Text>();
        bankGold = transform.FindChild("Content/TextContainer/GoldBank/GoldNumber").GetComponent<Text>();


        reduce = transform.FindChild("Content/AddSubContainer/Sub").gameObject;
        add = transform.FindChild("Content/AddSubContainer/Add").gameObject;
        slider = transform.FindChild("Content/SliderContainer/Slider").gameObject;

        m_close = transform.FindChild("Close").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_close);
        Assist.GetComponentForce<ButtonScal>(transform.FindChild("Content/SubmitResetContainer/Reset").gameObject);
        Assist.GetComponentForce<ButtonScal>(transform.FindChild("Content/SubmitResetContainer/Submit").gameObject);

        EventTriggerListener.Get(m_close).onClick = OnClickClose;
        EventTriggerListener.Get(add).onClick = OnClickAdd;
        EventTriggerListener.Get(reduce).onClick = OnClickReduce;
        // Only drag events are handled, so the labels follow the slider only while it is being
        // dragged.
        EventTriggerListener.Get(slider).onDrag = OnDragSlider;

        reset = gameObject.transform.FindChild("Content/SubmitResetContainer/Reset").gameObject;
        submit = gameObject.transform.FindChild("Content/SubmitResetContainer/Submit").gameObject;

        EventTriggerListener.Get(reset).onClick = OnClickReset;
        EventTriggerListener.Get(submit).onClick = OnClickSubmit;
    }

    /// <summary>
    /// Returns the label as displayed, which can differ from the player's stored score until a
    /// transfer is made.
    /// </summary>
    public string GetGold()
    {
        return gold.text;
    }

    public string GetBankGold()
    {
        return bankGold.text;
    }

    // 显示
    public void show()
    {
        // The player's stored values are written into the labels and then parsed back, so they
        // must be plain integers.
        gameObject.SetActive(true);

        if (gold == null)
        {
            Global.Instance.Dialog.ShowOne("BankDialog not awake!", null);
        }

        // 获取 总金币
        gold.text = Player.Instance.lUserScore.ToString();
        bankGold.text = Player.Instance.lUserBank.ToString();

        // 1,赋值 总金额
        TotalGold = int.Parse(gold.text) + int.Parse(bankGold.text);

        gameObject.SetActive(true);
        // Starting at the current bank balance puts the slider at bank / total; for example, 3000
        // carried and 7000 banked gives 0.7.
        SetGoldWidhDependency(int.Parse(bankGold.text));
        Show();

    }

    private void Close()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    /// <summary>
    /// Steps the bank amount down to the next lower multiple of 1000.
    /// </summary>
    void OnClickReduce(GameObject go)
    {
        // 1, 获取当前游戏币
        int CurrentBankGold = TotalGold;
        // If the whole total is under 1000 there is no full step, so everything moves to the
        // carried side.
        if (CurrentBankGold < 1000)
        {
            SetGoldWidhDependency(0); // 游戏币设置为 0 
            return;
        }

        // 2, 获取保险柜 数值
        int BankGold1000 = int.Parse(bankGold.text) % 1000;
        int BankGold1 = int.Parse(bankGold.text) / 1000;

        int BankGold = 0;
        // An exact multiple must drop a whole step, because truncating it alone would leave it
        // unchanged.
        if (BankGold1000 == 0 && BankGold1 > 0)
        {
            BankGold = (BankGold1 - 1) * 1000;
        }
        else
        {
            BankGold = BankGold1 * 1000;
        }
        SetGoldWidhDependency(BankGold);
    }

    /// <summary>
    /// Steps the bank amount up to the next multiple of 1000, capped at the total.
    /// </summary>
    void OnClickAdd(GameObject go)
    {
        // 1, 获取当前游戏币
        int CurrentBankGold = TotalGold;
        // If the total is under 1000 there is no full step, so all of it goes to the bank.
        if (CurrentBankGold < 1000)
        {
            SetGoldWidhDependency(CurrentBankGold);
            return;
        }

        // 2, 获取保险柜 数值
        int BankGold1000 = int.Parse(bankGold.text) / 1000;

        // Example: bank 3500 gives quotient 3 and then 4000. Bank 8000 with total 8200 gives 9000,
        // which the cap below cuts to 8200.
        int BankGold = (BankGold1000 + 1) * 1000;

        if (BankGold > CurrentBankGold)
        {
            BankGold = CurrentBankGold;
        }

        SetGoldWidhDependency(BankGold);

    }

    /// <summary>
    /// Reloads the player's stored values and discards the unsubmitted split; TotalGold is not
    /// recomputed here and keeps the sum from show.
    /// </summary>
    void OnClickReset(GameObject go)
    {
        gold.text = Player.Instance.lUserScore.ToString();
        bankGold.text = Player.Instance.lUserBank.ToString();

        SetGoldWidhDependency(int.Parse(bankGold.text));
    }

    void OnClickSubmit(GameObject go)
    {
        /// 赋值金币
        int CurGold = int.Parse(gold.text);
        // TransGold is how much the carried gold shrank: positive is a deposit and negative a
        // withdrawal. For example, score 5000 and carried label 2000 gives 3000 to deposit.
        int TransGold = Player.Instance.lUserScore - CurGold;
        if (TransGold == 0)
        {
            return;
        }

        if (TransGold > 0) // 存金币
        {
            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
            // Deposits show the waiting dialog and start the BankOp connection; Send_UserBankOp
            // recomputes the same difference when it builds the request.
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.BankOp);
        }
        else // 取金币  小于0
        {
            // Withdrawals need the bank password, so the input dialog opens first, and its OK
            // button makes the same BankOp connect call.
            Global.Instance.Dialog.Show(DialogType.Bank_Input, 0);
        }
    }

    /// <summary>
    /// Rebuilds the transfer from the current labels instead of a stored value, so the labels must
    /// not change between submit and this call.
    /// </summary>
    public void Send_UserBankOp()
    {

        int CurGold = int.Parse(gold.text);
        int TransGold = Player.Instance.lUserScore - CurGold;

        if (TransGold == 0)
        {
            // With nothing to transfer, it only dismisses the waiting dialog opened before the
            // connect call.
            Global.Instance.Dialog.Hide(DialogType.Waiting);
            return;
        }


        CMD_GP_UserBankOp msg = new CMD_GP_UserBankOp();
        msg.dwUserID = Player.Instance.dwUserID;
        // The direction goes in cbType, so the amount is sent as an absolute value. For example,
        // carried 8000 against score 5000 gives -3000, sent as 3000 with type 1.
        msg.dwScore = System.Math.Abs(TransGold);

        if (TransGold > 0) // 存金币
        {
            msg.cbType = 0;
            msg.szBankPass = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(GlobalLobby.HashString("111111")), 33);
        }
        else if (TransGold < 0) // 取金币
        {
            msg.cbType = 1;

            if (m_BankInputDialog == null)
            {
                // The input dialog is found lazily by its clone name under the same parent and
                // then cached, so it must still exist in the hierarchy when this runs.
                m_BankInputDialog = transform.parent.FindChild("BankInputDialog(Clone)").GetComponent<BankInputDialog>();
            }

            string PassWord = m_BankInputDialog.GetPassword();

            // The typed password is hashed twice with HashString, then passed through
            // Get4scalPassword with 33, the same chain the other bank dialogs use.
            string PassWord_Hash1 = GlobalLobby.HashString(GlobalLobby.HashString(PassWord));
            string PassWord_Hash2 = RoomResolveData.Instance.Get4scalPassword(PassWord_Hash1, 33);
            msg.szBankPass = PassWord_Hash2;
        }

        msg.Init(1, 504);

    }

    /// <summary>
    /// Maps the slider value to a bank amount of TotalGold times the value, truncated. At 1 or
    /// above it uses the total exactly. Example: total 10000 at 0.25 gives 2500 banked. It does not
    /// move the slider.
    /// </summary>
    void OnDragSlider(GameObject go, Vector2 delta)
    {
        Slider slider = go.GetComponent<Slider>();


        int InGold = TotalGold;
        float empiricalValue = slider.value >= 1 ? 1 : slider.value;

        int SliderMax = empiricalValue == 1 ? InGold : (int)(InGold * empiricalValue);

        SetGoldWidhBankGold(SliderMax);
    }

    // 设置金币
    void SetGoldWidhBankGold(int nGankGold)
    {
        // Carried gold is the rest of the total, floored at 0 when the bank amount reaches or
        // exceeds it.
        int gold = TotalGold <= nGankGold ? 0 : TotalGold - nGankGold;

        this.gold.text = gold.ToString();
        this.bankGold.text = nGankGold.ToString();
    }

    void SetSlider(int nGold)
    {
        Slider SliderValue = slider.GetComponent<Slider>();

        // The slider shows the bank's share of the total; for example, 2500 of 10000 gives 0.25.
        float v = (float)nGold / (float)TotalGold;
        SliderValue.value = v;
    }

    /// <summary>
    /// Shared by the buttons, reset and show to keep the labels and slider in step; dragging skips
    /// it because the slider has already moved.
    /// </summary>
    void SetGoldWidhDependency(int nGold)
    {
        SetGoldWidhBankGold(nGold);
        SetSlider(nGold);
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }

    private int TotalGold { get { return _TotalGold; } set { _TotalGold = value; } }
}
