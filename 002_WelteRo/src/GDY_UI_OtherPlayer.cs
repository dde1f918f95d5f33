/*
 * Drives one opponent's seat widgets: card count, ready mark, pass animation, countdown, info
 * panel, banker mark and low-card warning. Each widget is loaded the first time it has to be
 * shown, through a GDY_Prefab callback. It is placed under a named child anchor and registered
 * with GDY_UI_Main. Requests to hide something that was never loaded return without loading it.
 * The info panel's slide-in tween sets the shared m_bEndMove flag when it finishes, and the
 * countdown and banker requests made before that are stored and replayed in EndUserMove.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class GDY_UI_OtherPlayer : MonoBehaviour {

	/// <summary>
	/// Seat side of this player: it picks the slide-in side, mirrors the portrait and is matched
	/// against the banker's seat.
	/// </summary>
	public DirectionType_GDY m_Dir;
	public Sprite m_Sprite_Man;
	public Sprite m_Sprite_Woman;
	/// <summary>
	/// Kept even while the number label is not loaded yet, so the label can be filled once it
	/// appears.
	/// </summary>
	private int m_CurNum;
	/// <summary>
	/// Stays Man until SetInfo reads the gender; it chooses both the portrait sprite and the Spine
	/// animation name.
	/// </summary>
	private Sex m_Sex = Sex.Man;
	private GameObject m_NumObj;
	private Text m_NumText;
	private GameObject m_ReadyEffect;
	private GameObject m_NotSendEffect;
	private TimeCount_GDY m_Time_Other;
	private GameObject m_OtherUserInfo;
	private Text m_Other_UserName;
	private Text m_Other_UserGold;
	private Transform m_OtherMode;
	private GameObject m_OtherLook;
	private GameObject m_Effect_Bank;
	private GameObject m_Effect_Warm;
	private GameObject m_Mode_NotSend;
	private SkeletonAnimation skeletonAnimation;

	/// <summary>
	/// Captured when the info panel is created (Vector3.zero, since localPosition was just zeroed)
	/// and used as the slide-in target.
	/// </summary>
	private Vector3 m_Pos;
	private CanvasGroup m_Group;

	/// <summary>
	/// Set while the slide-in is still running, and run once and cleared by EndUserMove.
	/// </summary>
	private Action EndAction_Banker;
	private Action<bool> EndAction_Time;
	/// <summary>
	/// Only EndUserMove sets this, and nothing in this class sets it back to false, so deferral
	/// happens only before the first slide-in ends.
	/// </summary>
	private bool m_bEndMove = false;
	/// <summary>
	/// Passed to the deferred countdown start by EndUserMove.
	/// </summary>
	private bool m_bReady;

	/// <summary>
	/// Id of the one-second pass timer, kept so a hide request can cancel it.
	/// </summary>
	private string timer;
	/// <summary>
	/// Set when a hide is asked for before the info panel exists, so the pending SetInfo hides the
	/// panel instead of showing it.
	/// </summary>
	private Action m_Action_HideInfo;


	void Awake(){
	}

	public int CurNum{
		// Before the label exists only the value is stored; ShowCardNum later writes it with
		// ToString.
		set{
			m_CurNum = value;
			if (m_NumObj == null)
				return;
			if(m_NumText != null)
				m_NumText.text = Define.GetFontText(m_CurNum);
		}
		get{
			return m_CurNum;
		}
	}

	/// <summary>
	/// 显示手牌数量
	/// </summary>
	public void ShowCardNum(bool bShow){
		// Nothing is loaded just to hide it.
		if (m_NumObj == null) {
			if (bShow == false)
				return;
			GDY_Prefab.Instance.LoadEffect_CardNum((GameObject m) => {
				// A second load request can finish after the first one, and this check keeps a
				// single instance.
				if(m_NumObj != null)
					return;
				m_NumObj = Instantiate (m) as GameObject;
				m_NumObj.transform.SetParent (transform.FindChild("Pos_CardNum"),false);
				m_NumObj.transform.localScale = Vector3.one;
				m_NumObj.transform.localPosition = Vector3.zero;
				m_NumText = m_NumObj.transform.FindChild("Text").gameObject.GetComponent<Text>();
				m_NumObj.gameObject.SetActive(false);
				GDY_UI_Main.Instance.AddCopyItem(m_NumObj);
				// Applies the bShow captured when the load was requested.
				m_NumObj.gameObject.SetActive (bShow);
				if (m_NumText != null)
					m_NumText.text = m_CurNum.ToString();
			});

		} else {
			m_NumObj.gameObject.SetActive (bShow);
		}
	}

	/// <summary>
	/// 显示准备图标
	/// </summary>
	public void ShowReadyEffect(bool bShow){
		// Showing is allowed only in the Ready state; hiding is allowed in any state.
		if (bShow == true && Sing_SK<GDY_Data>.Instance.m_State != SceneType_GDY.Ready)
			return;
		if (m_ReadyEffect == null) {
			if (bShow == false)
				return;
			GDY_Prefab.Instance.LoadEffect_Ready((GameObject m) => {
				if(m_ReadyEffect != null)
					return;
				m_ReadyEffect = Instantiate (m) as GameObject;
				m_ReadyEffect.transform.SetParent (transform.FindChild("Pos_Ready"),false);
				m_ReadyEffect.transform.localScale = Vector3.one;
				m_ReadyEffect.transform.localPosition = Vector3.zero;
				m_ReadyEffect.gameObject.SetActive(false);
				GDY_UI_Main.Instance.AddCopyItem(m_ReadyEffect);
				m_ReadyEffect.gameObject.SetActive (bShow);
			});
		} else {
			m_ReadyEffect.gameObject.SetActive (bShow);
		}
	}

	/// <summary>
	/// 显示未出牌图标
	/// </summary>
	public void ShowNotSendEffect(bool bShow){
		// Hiding turns off both the animated model and the static mark, and cancels the pending
		// switch between them.
		if (bShow == false) {
			if(m_Mode_NotSend != null)
				m_Mode_NotSend.SetActive (false);
			if(m_NotSendEffect != null)
				m_NotSendEffect.SetActive (false);
			if(!string.IsNullOrEmpty(timer))
				TimerManager.RemoveTimer (timer);
			return;
		}

		if (m_Mode_NotSend == null) {
			GDY_Prefab.Instance.LoadMode_NotSend ((GameObject m) => {
				if(m_Mode_NotSend != null)
					return;
				m_Mode_NotSend = Instantiate (m) as GameObject;
				m_Mode_NotSend.transform.SetParent (transform.FindChild("Pos_NotSend"),false);
				m_Mode_NotSend.transform.localScale = new Vector3(100,100,100);
				m_Mode_NotSend.transform.localPosition = new Vector3(0,0,-100);
				skeletonAnimation = m_Mode_NotSend.GetComponent<SkeletonAnimation>();
				m_Mode_NotSend.SetActive(false);
				GDY_UI_Main.Instance.AddCopyItem(m_Mode_NotSend);
				ShowNotSendIcon(bShow);
			});
		} else {
			ShowNotSendIcon(bShow);
		}
	}

	private void ShowNotSendIcon(bool bShow){
		m_Mode_NotSend.SetActive (bShow);
		if (skeletonAnimation != null) {
			// Clearing the name and resetting to the setup pose makes the same "boy"/"girl"
			// animation start from its first frame again.
			skeletonAnimation.AnimationName = null;
			skeletonAnimation.Skeleton.SetToSetupPose();
			string str = m_Sex == Sex.Man ? "boy" : "girl";
			skeletonAnimation.AnimationName = str;
		}

		// After one second the animated model is swapped for the static pass mark, which is loaded
		// on first use.
		timer = TimerManager.AddTimer (1f, ( int c )=> {
			m_Mode_NotSend.SetActive(false);
			if (m_NotSendEffect == null) {
				GDY_Prefab.Instance.LoadEffect_NotSend ((GameObject m) => {
					if(m_NotSendEffect != null)
						return;
					m_NotSendEffect = Instantiate (m) as GameObject;
					m_NotSendEffect.transform.SetParent (transform.FindChild("Pos_NotSend"),false);
					m_NotSendEffect.transform.localScale = Vector3.one;
					m_NotSendEffect.transform.localPosition = Vector3.zero;
					m_NotSendEffect.gameObject.SetActive(false);
					GDY_UI_Main.Instance.AddCopyItem(m_NotSendEffect);
					m_NotSendEffect.gameObject.SetActive (bShow);
				});
			} else {
				m_NotSendEffect.gameObject.SetActive (bShow);
			}
			// The timer removes itself after its single run.
			TimerManager.RemoveTimer(timer);
		}, 1);
	}

	/// <summary>
	/// 显示计时器
	/// </summary>
	public void ShowTime(bool bShow,bool bReady = false){
		// The first call adds the TimeCount_GDY component to "Pos_Time/Time" and passes the
		// caller's bReady; later calls pass bShow, which is true at that point.
		if (m_Time_Other == null) {
			m_Time_Other = transform.FindChild("Pos_Time/Time").gameObject.AddComponent<TimeCount_GDY> ();
			if (bShow == false) {
				m_Time_Other.Hide ();
				return;
			}
			m_bReady = bShow;
			ActionTime (bReady);	
		} else {
            // Drops any start still waiting for the slide-in, so only the latest request survives.
            EndAction_Time = null;
			if (bShow == false) {
				m_Time_Other.Hide ();
				return;
			}
			m_bReady = bShow;
			ActionTime (bShow);
		}
	}

	private void ActionTime(bool bReady){
		if (m_Time_Other == null)
			return;

		// While the info panel is still sliding in, the timer stays hidden and this method is
		// stored for EndUserMove to call with m_bReady.
		if (m_bEndMove == false) {
			EndAction_Time = ActionTime;
            m_Time_Other.Hide();
			return; 
		}
        // Either value of bReady leads to the same Show(15) call.
        if (bReady == true)
        {
            m_Time_Other.Show(15);
        }
        else {
            m_Time_Other.Show(15);
        }
	}

	/// <summary>
	/// 隐藏玩家信息
	/// </summary>
	public void HideUserInfo(){
		// If the panel has not loaded yet, the hide is recorded and carried out by SetInfo after
		// loading. The banker mark is hidden in either case.
		if (m_OtherUserInfo != null) {
			m_OtherUserInfo.SetActive (false);
		} else {
			m_Action_HideInfo = HideUserInfo;
		}
		if(m_Effect_Bank != null)
			m_Effect_Bank.SetActive (false);
	}

	/// <summary>
	/// 显示玩家信息
	/// </summary>
	public void ShowOtherInfo( tagUserInfoHead m_UserInfo ){
		if (m_UserInfo == null)
			return;
		// A newer show request cancels any hide recorded earlier.
		m_Action_HideInfo = null;
		if (m_OtherUserInfo == null) {
			GDY_Prefab.Instance.LoadEffect_UserInfo ((GameObject m) => {
				if(m_OtherUserInfo != null)
					return;
				m_OtherUserInfo = Instantiate (m) as GameObject;
				m_OtherUserInfo.transform.SetParent (transform.FindChild("Pos_UserInfo"),false);
				m_OtherUserInfo.transform.localScale = Vector3.one;
				m_OtherUserInfo.transform.localPosition = Vector3.zero;
				m_OtherUserInfo.gameObject.SetActive(true);
				GDY_UI_Main.Instance.AddCopyItem(m_OtherUserInfo);
				m_Group = m_OtherUserInfo.GetComponent<CanvasGroup>();
				m_Pos = m_OtherUserInfo.transform.localPosition;
				m_Other_UserName = m_OtherUserInfo.transform.FindChild("NiceName").GetComponent<Text>();
				m_Other_UserGold = m_OtherUserInfo.transform.FindChild("Gold").GetComponent<Text>();
				m_OtherMode = m_OtherUserInfo.transform.FindChild("Image");
				m_OtherLook = m_OtherUserInfo.transform.FindChild("Look").gameObject;
                SetInfo(m_UserInfo);
            });
		} else {
			SetInfo (m_UserInfo);
		}
	}

    void SetInfo(tagUserInfoHead m_UserInfo)
    {
        // A recorded hide wins: HideUserInfo now finds the panel and deactivates it, and the texts
        // are left unset.
        if(m_Action_HideInfo != null)
        {
            m_Action_HideInfo();
            return;
        }
        m_OtherUserInfo.gameObject.SetActive(true);
        // The start offset is -200 on x, flipped to +200 for Right and Up_1. For example, with
        // m_Pos.x = 0 a Right seat starts at x = 200 and eases back to 0 over 0.5 s while alpha
        // fades from 0 to 1.
        int tDir = -200;
        if (m_Dir == DirectionType_GDY.Right || m_Dir == DirectionType_GDY.Up_1)
        {
            tDir *= -1;
        }

        m_Group.alpha = 0;
        m_OtherUserInfo.transform.localPosition = new Vector3(m_Pos.x + tDir, m_Pos.y, m_Pos.z);
        Tweener m_Tween1 = m_OtherUserInfo.transform.DOLocalMoveX(m_Pos.x, 0.5f).SetEase(Ease.InBack);
        m_Group.DOFade(1, 0.5f);
        // Completion of the move, not of the fade, is what releases deferred banker and countdown
        // work.
        m_Tween1.OnComplete(EndUserMove);
        m_Other_UserName.text = m_UserInfo.szNickName;
        m_Other_UserGold.text = Define.GetFontText(m_UserInfo.lScore);
        // The gender byte is cast straight to Sex; this value also drives the pass animation name.
        m_Sex = (Sex)m_UserInfo.cbGender;
        m_OtherMode.GetComponent<Image>().overrideSprite = m_Sex == Sex.Man ? m_Sprite_Man : m_Sprite_Woman;
        if (m_Dir == DirectionType_GDY.Right || m_Dir == DirectionType_GDY.Up_1)
        {
            // Right and Up_1 seats get the portrait mirrored by a 180° y rotation.
            m_OtherMode.localEulerAngles = new Vector3(0, 180, 0);
        }
    }

    /// <summary>
    /// 更新其他玩家金币
    /// </summary>
    public void UpdateOtherUserGold(int gold){
		// The gold text is left unchanged while a hand is being played.
		if (Sing_SK<GDY_Data>.Instance.m_State == SceneType_GDY.Play)
			return;
		if (m_Other_UserGold != null) {
			m_Other_UserGold.text = Define.GetFontText (gold);
		}
	}

	/// <summary>
	/// 显示明牌
	/// </summary>
	public void SetUserLook(bool bShow){
		if(m_OtherLook != null)
			m_OtherLook.SetActive (bShow);
	}
	
	/// <summary>
	/// The banker action runs before the countdown action, and each is cleared after it runs.
	/// </summary>
	private void EndUserMove(){
		m_bEndMove = true;
		if (EndAction_Banker != null) {
			EndAction_Banker();
			EndAction_Banker = null;
		}
		if (EndAction_Time != null) {
			EndAction_Time(m_bReady);
			EndAction_Time = null;
		}
	}

	/// <summary>
	/// 显示庄
	/// </summary>
	public void UpdateBanker(){
		// Before the slide-in ends, the call is stored and repeated by EndUserMove.
		if(m_bEndMove == false){
			EndAction_Banker = UpdateBanker;
			return;
		}
		// Shown only when the banker's seat direction equals this seat's m_Dir.
		bool isShow = Sing_SK<GDY_Data>.Instance.GetSitDirection (Sing_SK<GDY_Data> .Instance.m_Banker) == m_Dir;
		Debug.Log("-------------------庄家-----------------dir = " + m_Dir + " show = " + isShow);
		if (m_Effect_Bank == null) {
			if(isShow == false)
				return;
			GDY_Prefab.Instance.LoadEffect_Bank((GameObject m) => {
				if(m_Effect_Bank != null)
					return;
				m_Effect_Bank = Instantiate (m) as GameObject;
				m_Effect_Bank.transform.SetParent (transform.FindChild("Pos_Banker"),false);
				m_Effect_Bank.transform.localScale = Vector3.one;
				m_Effect_Bank.transform.localPosition = Vector3.zero;
				m_Effect_Bank.gameObject.SetActive(false);
                GDY_UI_Main.Instance.AddCopyItem(m_Effect_Bank);
				m_Effect_Bank.gameObject.SetActive (true);
			});
		} else {
			// Switching the mark off before on makes Unity run OnDisable and OnEnable again, so an
			// effect that is already visible restarts.
			if(isShow == true)
				m_Effect_Bank.SetActive(false);
			m_Effect_Bank.SetActive (isShow);

		}
	}

	/// <summary>
	/// 显示剩余手牌提示
	/// </summary>
	public void ShowCardWarm(bool bShow){
		// Same lazy pattern: hiding something never loaded does nothing.
		if (m_Effect_Warm == null) {
			if (bShow == false)
				return;
			GDY_Prefab.Instance.LoadEffect_Warm ((GameObject m) => {
				if(m_Effect_Warm != null)
					return;
				m_Effect_Warm = Instantiate (m) as GameObject;
				m_Effect_Warm.transform.SetParent (transform.FindChild("Pos_Warm"),false);
				m_Effect_Warm.transform.localScale = Vector3.one;
				m_Effect_Warm.transform.localPosition = Vector3.zero;
				m_Effect_Warm.gameObject.SetActive(false);
                GDY_UI_Main.Instance.AddCopyItem(m_Effect_Warm);
                m_Effect_Warm.gameObject.SetActive (bShow);
			});
		} else {
			m_Effect_Warm.gameObject.SetActive (bShow);
		}
	}

	public void SetBtn(bool bMatch){

	}

	
}
