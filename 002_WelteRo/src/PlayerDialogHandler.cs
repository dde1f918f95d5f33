/*
 * Drives the player profile dialog. Awake caches child widgets by path, wires click handlers and
 * hides the dialog; show() activates it, and InitUserInfo copies fields from Player.Instance into
 * the labels. Nickname editing swaps a read-only label for a text input through ChangeToUpdate and
 * ChangeToNormal, and OnSaveInfo validates the input before showing a waiting dialog and sending a
 * UserName request. The gender toggles choose which of two lazily loaded Spine models is shown,
 * and GetSex and Send_UpdateUserInfo read the toggle and input state. Clicking the model plays a
 * short idle animation that falls back to the looping stand.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
public class PlayerDialogHandler : MonoBehaviour
{
    GameObject m_updatePassword;
    GameObject m_bindingAccount;
    GameObject m_bandkPassword;
    /// <summary>
    /// Public but hidden from the Inspector. Awake fills it from the ModifyInfo child, and other
    /// methods null-check it because Awake can stop early.
    /// </summary>
    [HideInInspector]
    public TextInput m_updateNiceName;
    GameObject m_save;
    GameObject m_update;
    /// <summary>
    /// Spine models created on first use by ShowMan and ShowWoman. Each stays null until its load
    /// callback runs, and OnDestroy destroys whichever ones exist.
    /// </summary>
    GameObject m_Mode_Man;
    GameObject m_Mode_Woman;

    /// <summary>
    /// Selection marks inside the two gender toggles; whichever one is active is the gender that
    /// GetSex reports.
    /// </summary>
    GameObject m_T_Man;
    GameObject m_T_Woman;

    Text m_niceName;
    Text m_gold;
    Text m_bank;
    Text m_id;
    Text m_Rmb;
    Text m_Reward;
    Image vipIcon;
    void Awake()
    {
        // All lookups sit in one try block, so a missing child path stops Awake at that point,
        // leaves the later fields null and only logs the message.
        try
        {
            vipIcon = transform.FindChild("ModeFram/VIPIcon").GetComponent<Image>();
            m_updateNiceName = Assist.GetComponentForce<TextInput>(transform.FindChild("Top/Center/NicknameContainer/ModifyInfo").gameObject);
            m_updateNiceName.gameObject.SetActive(false);
            GameObject temp;
            m_save = transform.FindChild("Top/Right/Save").gameObject;
            m_update = transform.FindChild("Top/Right/Modify").gameObject;
            EventTriggerListener.Get(m_save).onClick = OnSaveInfo;
            EventTriggerListener.Get(m_update).onClick = OnUpdateInfo;
            m_updatePassword = transform.FindChild("BottomList/ModifyPassword").gameObject;
            m_bindingAccount = transform.FindChild("BottomList/BindingAccount").gameObject;
            m_bandkPassword = transform.FindChild("BottomList/ModifyBankPassword").gameObject;
            EventTriggerListener.Get(m_bandkPassword).onClick = OnBankUpdatePassword;

            m_T_Man = transform.FindChild("ModeFram/Image/T_Man/Image").gameObject;
            m_T_Woman = transform.FindChild("ModeFram/Image/T_Woman/Image").gameObject;
            temp = transform.FindChild("ModeFram/Image/T_Man").gameObject;
            EventTriggerListener.Get(temp).onClick = ClickMan;
            temp = transform.FindChild("ModeFram/Image/T_Woman").gameObject;
            EventTriggerListener.Get(temp).onClick = ClickWoman;
            temp = transform.FindChild("ModeFram/Shadow").gameObject;
            EventTriggerListener.Get(temp).onClick = ClickMode;


            //nickname
            m_niceName = transform.FindChild("Top/Center/NicknameContainer/Info").GetComponent<Text>();
            m_gold = transform.FindChild("Top/Center/Gold/Info").GetComponent<Text>();
            m_bank = transform.FindChild("Top/Center/Bank/Info").GetComponent<Text>();
            m_id = transform.FindChild("Top/Center/ID/Info").GetComponent<Text>();
            m_Rmb = transform.FindChild("Top/Center/RMB/Info").GetComponent<Text>();
            m_Reward = transform.FindChild("Top/Center/Reward/Info").GetComponent<Text>();
            // The dialog starts hidden; only show() activates it.
            gameObject.SetActive(false);
            // The bank row and the bank password button are hidden. The two remaining bottom
            // buttons are moved to x = -150 and x = 150, keeping their y and z, so they share the
            // row.
            transform.FindChild("Top/Center/Bank").gameObject.SetActive(false);

            m_bandkPassword.SetActive(false);
            m_updatePassword.transform.localPosition = new Vector3(-150, m_updatePassword.transform.localPosition.y, m_updatePassword.transform.localPosition.z);
            m_bindingAccount.transform.localPosition = new Vector3(150, m_bindingAccount.transform.localPosition.y, m_bindingAccount.transform.localPosition.z);

            // When m_bPhone is 0 under the SK or BJ rule IDs, both remaining bottom buttons are
            // hidden too, which leaves the row empty.
            if (Player.Instance.m_bPhone == 0)
            {
                if (Define.m_RuleID == Define.m_SceneID_SK || Define.m_RuleID == Define.m_SceneID_BJ)
                {
                    m_updatePassword.SetActive(false);
                    m_bindingAccount.SetActive(false);
                }
            }
        }
        catch (System.Exception e)
        {
            DRAVOLIN.Debug.LogError("<color=red>[Error]</color>---PlayerDialogHandler_Awake:" + e.Message);
        }
    }

    public void show()
    {
        try
        {
            // Activation comes before InitUserInfo. An exception in either one is logged and
            // leaves the dialog in whatever state it had reached.
            gameObject.SetActive(true);
            InitUserInfo();
        }
        catch (System.Exception e)
        {
            DRAVOLIN.Debug.LogError("<color=red>[Error]</color>---PlayerDialogHandler_show:" + e.Message);
        }
         
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void InitUserInfo()
    {
        // Returns to the read-only nickname view first, so reopening the dialog discards an
        // unfinished edit.
        ChangeToNormal();
        // A null input means Awake failed before assigning it, so no labels are filled.
        if (m_updateNiceName == null)
            return;
        // The input is seeded with the current nickname because Send_UpdateUserInfo reads it, even
        // when the packet follows a gender click without any editing.
        m_updateNiceName.Value = Player.Instance.szNickName;
        m_niceName.text = Player.Instance.szNickName;
        m_gold.text = Player.Instance.lUserScore.ToString();
        m_Reward.text = Player.Instance.m_ExchangeNum.ToString();
        m_Rmb.text = Player.Instance.m_RmbNum.ToString();
        m_id.text = Player.Instance.dwUserID.ToString();
        m_bank.text = Player.Instance.lUserBank.ToString();
        DRAVOLIN.Debug.Log("<color=green>[log]</color>---PlayerDialogHandler_InitUserInfo:" + m_updateNiceName.Value + "==>>>>" + Player.Instance.cbGender);
        // cbGender 1 selects the male model and toggle; every other value, including 0, falls to
        // the female branch.
        if (Player.Instance.cbGender == 1)
        {
            ShowMan();
            m_T_Man.SetActive(true);
            m_T_Woman.SetActive(false);
        }
        else
        {
            ShowWoman();
            m_T_Man.SetActive(false);
            m_T_Woman.SetActive(true);
        }
        Material m = Global.Instance.NumList.m_Material_Gray;
        // The password button stays clickable in both branches, and OnUpdatePassword checks
        // bConfirmAccounts again itself. Only the binding button changes: it is clickable with no
        // material while unbound. Once bound, its handler is removed and the gray material from
        // NumList marks it as disabled.
        if(Player.Instance.bConfirmAccounts == 0)
        {
			//未绑定账号
			EventTriggerListener.Get (m_updatePassword).onClick = OnUpdatePassword;
			m_updatePassword.GetComponent<Image>().material = null;

			EventTriggerListener.Get (m_bindingAccount).onClick = OnBindingAccount;
			m_bindingAccount.GetComponent<Image>().material = null;            
        }else
        {
			//绑定账号
			EventTriggerListener.Get (m_updatePassword).onClick = OnUpdatePassword;
			m_updatePassword.GetComponent<Image>().material = null;

			EventTriggerListener.Get (m_bindingAccount).onClick = null;
			m_bindingAccount.GetComponent<Image>().material = m;
        }

		// The icon is shown only when both the remaining time and the level are positive. Its
		// sprite and full alpha are set in the FindVipTip callback, so it becomes visible only
		// after that callback runs. Otherwise alpha 0 hides it while the object stays active.
		if (Player.Instance.VIP_ResidueTime > 0 && Player.Instance.VIP_Level > 0) {
			Global.Instance.NumList.FindVipTip (Player.Instance.VIP_Level, (Sprite icon) => {
				vipIcon.sprite = icon;
				vipIcon.color = new Color (1, 1, 1, 1);      

			});

		} else {
			vipIcon.color = new Color (1, 1, 1, 0); 

		}
    }

    void ShowMan()
    {
        // The model is instantiated once from the prefab loader's callback and parented under
        // ModeFram with a fixed position, zero rotation and a scale of 90. Later calls only
        // reactivate it and reset the stand animation.
        if (m_Mode_Man == null)
        {
            Global.Instance.PrefabManager.Load_Mode_Man((GameObject item) => {
                m_Mode_Man = GameObject.Instantiate<GameObject>(item);
                Transform temp = transform.FindChild("ModeFram");
                m_Mode_Man.transform.SetParent(temp);
                m_Mode_Man.name = "Man";
                m_Mode_Man.transform.localPosition = new Vector3(-3.2f, -145.1f, 0);
                m_Mode_Man.transform.localEulerAngles = Vector3.zero;
                m_Mode_Man.transform.localScale = new Vector3(90, 90, 90);
                m_Mode_Man.SetActive(true);
                m_Mode_Man.GetComponent<SkeletonAnimation>().AnimationName = "stand";
            });
        }
        else
        {
            m_Mode_Man.SetActive(true);
            m_Mode_Man.GetComponent<SkeletonAnimation>().AnimationName = "stand";
        }
        // Hiding the other model runs straight away rather than inside the callback, so neither
        // model may be visible until the load completes.
        if (m_Mode_Woman != null)
        {
            m_Mode_Woman.SetActive(false);
        }
        
    }

    void ShowWoman()
    {
        // Mirrors ShowMan with the female prefab and its own position offset.
        if (m_Mode_Woman == null)
        {
            Global.Instance.PrefabManager.Load_Mode_Woman((GameObject item) =>
            {
                m_Mode_Woman = GameObject.Instantiate<GameObject>(item);
                Transform temp = transform.FindChild("ModeFram");
                m_Mode_Woman.transform.SetParent(temp);
                m_Mode_Woman.name = "Woman";
                m_Mode_Woman.transform.localPosition = new Vector3(2f, -145.7f, 0);
                m_Mode_Woman.transform.localEulerAngles = Vector3.zero;
                m_Mode_Woman.transform.localScale = new Vector3(90, 90, 90);
                m_Mode_Woman.SetActive(true);
                m_Mode_Woman.GetComponent<SkeletonAnimation>().AnimationName = "stand";
            });
        }else
        {
            m_Mode_Woman.SetActive(true);
            m_Mode_Woman.GetComponent<SkeletonAnimation>().AnimationName = "stand";
        }
        if (m_Mode_Man != null)
        {
            m_Mode_Man.SetActive(false);
        }
        
    }

    void OnClickClose(GameObject go)
    {
        Close();
    }

    void OnUpdateInfo(GameObject go)
    {
        ChangeToUpdate();
    }

    void OnSaveInfo(GameObject go)
    {
        // Checks run in order and stop at the first failure with a notice: empty name, surrogate
        // characters, ASCII space, then a weighted length outside 4 to 12.
        string name = m_updateNiceName.Value;
        if(string.IsNullOrEmpty(name))
        {
            Global.Instance.m_UI_Hall.ShowNotice("名字不能为空！");
            return;
        }
        // 表情符号的正则
        if(System.Text.RegularExpressions.Regex.IsMatch(name, @"\p{Cs}"))
        {
            Global.Instance.m_UI_Hall.ShowNotice("名字不能含有表情!");
            return;
        }
        if(FindSpace(name))
        {
            Global.Instance.m_UI_Hall.ShowNotice("名字不能含有空格!");
            return;
        }
        // Using trueLength, "abcd" scores 4 and passes, and two CJK characters also score 4. "abc"
        // scores 3 and is rejected, and seven CJK characters score 14 and are rejected.
        int length = trueLength(name);
        if (length < 4)
        {
            Global.Instance.m_UI_Hall.ShowNotice("名字不能少于2个汉字或者英文不能少于4个！");
            return;
        }
        if (length > 12)
        {
            Global.Instance.m_UI_Hall.ShowNotice("名字不能超过6个汉字或者英文不能超过12个！");
            return;
        }
        // On success, only a waiting dialog and a UserName request on the hall connection follow;
        // the label is not updated here.
        Global.Instance.Dialog.Show(DialogType.Waiting);
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserName);
    }

    /// <summary>
    /// 判断字符的真实长度,一个英文等于半个汉字
    /// </summary>
    /// <param name="str"></param>
    /// <returns>返回长度</returns>
    public int trueLength(string str)
    {
        // Each UTF-16 code unit above 127 adds 2 and each ASCII unit adds 1, so "ab中文" gives 1 + 1
        // + 2 + 2 = 6. A surrogate pair would count as 4, but OnSaveInfo rejects those first.
        int lenTotal = 0;
        int str_length = str.Length;
        string tempS = "";
        int ascnum = 0;
        for (int i = 0; i < str_length; i++)
        {
            tempS = str.Substring(i, 1);
            ascnum = System.Convert.ToChar(tempS);
            if (ascnum < 0 || ascnum > 127)
            {
                lenTotal = lenTotal + 2;
            }
            else
            {
                lenTotal = lenTotal + 1;
            }

        }
        return lenTotal;
    }

    /// <summary>
    /// 查询并返回
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public bool FindSpace(string str)
    {
        // Only code 32, the ASCII space, is detected; tabs and other whitespace characters pass
        // this check.
        string tempS = "";
        int ascnum = 0;
        for (int i = 0; i < str.Length; i++)
        {
            tempS = str.Substring(i, 1);
            ascnum = System.Convert.ToChar(tempS);
            if (ascnum == 32)
            {
                return true;
            }
        }
        return false;
    }


    /************************************************************************/
    // 发送更新昵称
    /************************************************************************/
    public void Send_UpdateUserInfo()
    {
		// Gender comes from the toggle state through GetSex, and the nickname comes from the text
		// input rather than Player.Instance. Both strings pass through Get4scalPassword with their
		// own size arguments before Init is called on the packet.
		new CMD_GP_UpdateUserInfo(){ 
			dwUserID = Player.Instance.dwUserID , 
			cbGender = GetSex(), 
			szPassWord = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 33), 
			szUserNickName = RoomResolveData.Instance.Get4scalPassword(m_updateNiceName.Value, 32)}.Init(1, 501);
    }

    private void ClickMan(GameObject btn)
    {
        // The toggle is switched before sending because GetSex reads m_T_Man at send time. The
        // request is the same UserName request that OnSaveInfo sends, so it goes out alongside
        // whatever the nickname input holds.
        m_T_Man.SetActive(true);
        m_T_Woman.SetActive(false);
        ShowMan();
        Global.Instance.Dialog.Show(DialogType.Waiting);
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserName);
    }

    private void ClickWoman(GameObject btn)
    {
        m_T_Man.SetActive(false);
        m_T_Woman.SetActive(true);
        ShowWoman();
        Global.Instance.Dialog.Show(DialogType.Waiting);
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserName);
    }

    /// <summary>
    /// 获取性别
    /// </summary>
    /// <returns></returns>
    public byte GetSex()
    {
        // Returns 1 when the male mark is active and 0 otherwise, matching the cbGender test in
        // InitUserInfo.
        return (byte)(m_T_Man.activeSelf ? 1 : 0);
    }

    /// <summary>
    /// 关闭界面回调
    /// </summary>
    void Close()
    {
        // Hiding goes through the hall UI by DialogType.PlayerSet instead of deactivating this
        // object directly.
        Global.Instance.m_UI_Hall.Hide(DialogType.PlayerSet);
    }

    //绑定账号
    void OnBindingAccount(GameObject go)
    {
        Global.Instance.Dialog.Show(DialogType.BindAccount);
    }

    //更改登陆密码
    void OnUpdatePassword(GameObject go)
    {
        // Checked again here so that unbound accounts see the notice, since InitUserInfo leaves
        // this button clickable in both states.
        if (Player.Instance.bConfirmAccounts == 0)//未绑定账号
        {
            Global.Instance.Dialog.ShowOne("修改密码需要先绑定账号！");
            return;
        }
        Global.Instance.Dialog.Show(DialogType.NotifyPassword);
    }

    void OnBankUpdatePassword(GameObject go)
    {
        // A bBankExists of 0 opens the create-password dialog; any other value opens the modify
        // dialog.
        if (Player.Instance.bBankExists == 0)//未创建过密码
        {
            Global.Instance.Dialog.Show(DialogType.Bank_CreatPassword);
        }
        else
        {
            Global.Instance.Dialog.Show(DialogType.Bank_NotifyPassword);
        }
    }

    // 修改为修改信息状态
    void ChangeToUpdate()
    {
        // Entering edit mode swaps Save in for Modify, hides the label and clears the input, so
        // the user starts from an empty name.
        m_save.SetActive(true);
        m_update.SetActive(false);
        m_updateNiceName.show();
        m_niceName.gameObject.SetActive(false);
        m_updateNiceName.Value = string.Empty;
    }

    // 修改为普通状态
    public void ChangeToNormal()
    {
        // Each widget is null-checked because InitUserInfo calls this even when Awake stopped
        // early.
        if(m_save != null)
        {
            m_save.SetActive(false);
        }
        if(m_update != null)
        {
            m_update.SetActive(true);
        }
        if(m_updateNiceName != null)
        {
            m_updateNiceName.hide();
        }            
        if(m_niceName != null)
        {
            m_niceName.gameObject.SetActive(true);
        }
    }


    private void ClickMode(GameObject btn)
    {
            // Random.Range with int bounds excludes the maximum, so it returns 0 or 1 and picks
            // "stand2" or "stand3" with equal odds, played once without looping.
            PlayStand("stand"+(Random.Range(0,2) == 0 ? "2" : "3"),false);
    }

    //播放动画
    void PlayStand(string name, bool loop)
    {

        // The model is chosen by the stored cbGender, not by the toggle. If that model has not
        // loaded yet, nothing plays and no return to stand is scheduled.
        SkeletonAnimation sa = null;
        if (Player.Instance.cbGender == 1)
        {
            if (m_Mode_Man == null)
                return;
            sa = m_Mode_Man.GetComponent<SkeletonAnimation>();
        }else
        {
            if (m_Mode_Woman == null)
                return;
            sa = m_Mode_Woman.GetComponent<SkeletonAnimation>();
        }
        sa.loop = loop;
        sa.AnimationName = name;
        // After 1.7 seconds, ChangeStand returns the model to the looping stand animation.
        Invoke("ChangeStand", 1.7f);
    }

    void ChangeStand()
    {
        // PlayStand schedules another ChangeStand, and the CancelInvoke after it removes that call
        // and any other pending one, so the cycle ends here. Repeated clicks queue several
        // invokes, and the first one to fire cancels the rest.
        PlayStand("stand", true);
        CancelInvoke("ChangeStand");
    }

    void OnDestroy()
    {
        // Destroys the lazily created models together with the dialog.
        if (m_Mode_Man != null)
        {
            Destroy(m_Mode_Man);
        }

        if (m_Mode_Woman != null)
        {
            Destroy(m_Mode_Woman);
        }
    }
}
