/*
 * Builds and runs one seat's player panel at the card table. Init loads the seat prefab
 * asynchronously, caches its children by fixed child index, then loads a Spine character, a chat
 * bubble and sets up the out-card sub-view. Until that load callback runs, every cached field is
 * null, so most public methods first check m_BaseObj or the slot they touch. Game events from the
 * scene data manager switch single attribute slots on and off. Update, given the elapsed time,
 * fades the character in, fires queued follow-up animations and ticks the out-card view, and
 * ShutDown destroys the panel and the chat bubble.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using DG.Tweening;
using DRAVOLIN.DaA;
using DRAVOLIN.UI;

/// <summary>
/// One instance per seat; it is a plain class, so its owner must call Init once and then Update
/// with the elapsed time for fades and delayed animations to advance.
/// </summary>
public class DA_ScenePlayerUI {

	/// <summary>
	/// Set only inside the Init load callback and cleared by ShutDown, so a null value means the
	/// panel is not loaded yet or is already gone.
	/// </summary>
	private GameObject m_BaseObj;
	private Transform m_BaseTrans;

	private Text m_lScoreText;
	private GameObject m_PaiShuEftObj;
	private Text m_CardCountText;

	/// <summary>
	/// Two copies of the same Spine character, where the second is an Instantiate clone of the
	/// first; only index 0 is made visible after loading.
	/// </summary>
	private GameObject[] m_UserRole = new GameObject[2];
	/// <summary>
	/// SkeletonGraphic of each role copy, filled at the same index as m_UserRole; PlayRoleAnim
	/// returns early while the current entry is still null.
	/// </summary>
	private SkeletonGraphic[] m_SkeletonAnimation = new SkeletonGraphic[2];
	/// <summary>
	/// Ten attribute slots taken from seat prefab children 3 to 12 in order, and indexed elsewhere
	/// through DA_UserAttributeObjType.
	/// </summary>
	private GameObject[] m_UserAttributeObj = new GameObject[10];

	/// <summary>
	/// The two countdown displays under attribute slot 6, indexed by TimeCountNormal: the plain
	/// text display and the seconds display.
	/// </summary>
	private GameObject[] m_TimeCountAnimObj = new GameObject[2];
	private Text[] m_TimeCountText = new Text[2];

	private Transform m_ChatShowNode;
	private Transform m_EftNode;
	private Transform m_TakeCardNode;
	private Transform m_Choice_ANode;

	short m_wChairID;
	/// <summary>
	/// Picks which role copy PlayRoleAnim drives; it is only ever assigned eRO_TYPE_0 here.
	/// </summary>
	private int m_CurIndx;

	/// <summary>
	/// Pending follow-up animations queued by PlayRoleAnim and counted down in Update.
	/// </summary>
	private List<NextAnimMsg> m_NextAnimMsgList = new List<NextAnimMsg> ();


	private bool m_bRoleColorAnim; //人物亮度特效
	/// <summary>
	/// Fade-in alpha for the character, raised from 0 toward 1 by Update while m_bRoleColorAnim is
	/// set.
	/// </summary>
	private float m_RoleColorAlpha;
	/// <summary>
	/// Despite its name, this holds the SkeletonGraphic of role copy 0, whose colour alpha the fade
	/// writes.
	/// </summary>
	private SkeletonGraphic m_CurMaterial;

	/// <summary>
	/// Sub-view that shows this seat's played cards; Init sets it up on seat child 13 and Update
	/// forwards the elapsed time to it.
	/// </summary>
	private DA_SceneOutCardUI m_SceneOutCardUI = new DA_SceneOutCardUI ();

	private bool m_IsMySelf; //自己

	//顶部聊天气泡
	private GameObject m_ChatObj;

	//出牌时移动的节点
	private Vector2[] m_TakeCardChileNode = new Vector2[4];
    /// <summary>
    /// Does nothing; all setup waits for Init, because the prefab comes from an asynchronous load.
    /// </summary>
    public DA_ScenePlayerUI()
	{
	}

	/// <summary>
	/// wViewChairID picks the seat prefab User_{n} and the chat node, while wChairID indexes the
	/// scene data manager's per-player arrays. View seat 0 is treated as the local player.
	/// </summary>
	public void Init(Transform parent, short wViewChairID, short wChairID)
	{
		m_wChairID = wChairID;
		if (wViewChairID == 0) 
			m_IsMySelf = true;

		// Everything below runs in the load callback, so callers must not rely on any field right
		// after Init returns.
		Loader.Instance.LoadPrefab ("DaDaA", string.Format ("User/User_{0}", wViewChairID), (GameObject go) => {
			m_BaseObj = go;
			m_BaseObj.SetActive(true);

			m_BaseTrans = m_BaseObj.transform;
			m_BaseTrans.SetParent (parent);
			m_BaseTrans.localPosition = Vector3.zero;
			m_BaseTrans.localScale = Vector3.one;

			// The seat prefab layout is fixed: child 1 holds the role, 2 the score text, 3 to 12
			// the attribute slots, 13 the out-card area, 15 and 16 the effect and take-card nodes,
			// and 17 the self-only Choice_A node.
			m_lScoreText = m_BaseTrans.GetChild(2).GetComponent<Text>();

			for (byte i = 0; i < m_UserAttributeObj.Length; ++i)
			{
				m_UserAttributeObj[i] = m_BaseTrans.GetChild(3 + i).gameObject;
			}

			// Either friend-play type shows slot 5 and hides slot 4; every other scene type does
			// the reverse.
			if(Player.Instance.m_SceneType == (int)Define.PlayType.Share_FRIEND_PLAY || Player.Instance.m_SceneType == (int)Define.PlayType.Game_FRIEND_PLAY)//朋友场加入牌数和记牌器
			{
				m_UserAttributeObj[4].SetActive(false);
				m_UserAttributeObj[5].SetActive(true);
			}
			else
			{
				m_UserAttributeObj[4].SetActive(true);
				m_UserAttributeObj[5].SetActive(false);
			}

			// Slot 7 holds the card count, with child 0 as its text and child 1 as the low-count
			// effect that SetHandCardCount switches.
			m_PaiShuEftObj = m_UserAttributeObj[7].transform.GetChild(1).gameObject;
			m_CardCountText = m_UserAttributeObj[7].transform.GetChild(0).GetComponent<Text>();
					

			// Only other seats in Game_FRIEND_PLAY take the card-count visibility from the friend
			// rule at load time.
			if(wViewChairID != 0 && Player.Instance.m_SceneType == (int)Define.PlayType.Game_FRIEND_PLAY)//其他人的记牌器
			{
				SHowCardCount(DaAFriendResolveData.Instance._data._friendRule.wFriendShowCardCount);
			}

			for (byte i = 0; i < m_TimeCountAnimObj.Length; ++i)
			{
				m_TimeCountAnimObj[i] = m_UserAttributeObj[6].transform.GetChild(i).gameObject;
			}

			// The text display has its Text as child 0, while the seconds display has it nested at
			// child 1 and then child 3.
			m_TimeCountText[(int)TimeCountNormal.eTCN_TEXT] = m_TimeCountAnimObj[(int)TimeCountNormal.eTCN_TEXT].transform.GetChild(0).GetComponent<Text>();
			m_TimeCountText[(int)TimeCountNormal.eTCN_SECOND] = m_TimeCountAnimObj[(int)TimeCountNormal.eTCN_SECOND].transform.GetChild(1).GetChild(3).GetComponent<Text>();

			// The chat node comes from the shared Normal_Chat panel rather than the seat prefab,
			// one child per view seat.
			m_ChatShowNode = SingletonMonoBehaviour<UGUIManager>.Instance._Pannels[(int)PannelType.Normal_Chat].GetChild (wViewChairID);

			m_EftNode = m_BaseTrans.GetChild(15);
			m_TakeCardNode = m_BaseTrans.GetChild(16);
			// Records the starting anchored positions of the four take-card children, which
			// callers can read or replace through TakeCardChileNode.
			for(byte i = 0; i < m_TakeCardChileNode.Length; i++)
			{
				m_TakeCardChileNode[i] = m_TakeCardNode.GetChild(i).GetComponent<RectTransform>().anchoredPosition;
			}
			// m_Choice_ANode stays null for other seats, which is why the Choice_A slide in
			// SetShowCardColor runs only for m_IsMySelf.
			if(m_IsMySelf)//按照动画位置配设好的节点
				m_Choice_ANode = m_BaseTrans.GetChild(17);


			// With no player data at this chair, the panel is destroyed at once, and the
			// character, chat, out-card and view setup below never run.
			if(Singleton<DA_SceneDataMgr>.Instance.PlayerList[m_wChairID] == null)
			{
				ShutDown ();
				return;
			}

			string strPrefabName = null;
			// A cbGender of 0 loads the Woman prefab and any other value loads Man.
			if(Singleton<DA_SceneDataMgr>.Instance.PlayerList[m_wChairID].cbGender == 0) strPrefabName = "Spine/Woman";//女
			else strPrefabName = "Spine/Man";//男
			Loader.Instance.LoadPrefab("DaDaA", strPrefabName
            , (GameObject item) => 
			{
				// Drops a late or duplicate load when a role already exists, and drops a failed
				// load that returns null.
				if (m_UserRole[(int)DA_RoleObjType.eRO_TYPE_0] != null ||
				    item == null)
					return;

				// m_BaseTrans compares equal to null once its object is destroyed, as Unity
				// objects do, so a character that arrives after ShutDown is destroyed instead of
				// being attached.
				if (m_BaseTrans == null) 
				{
					item.SetActive (false);
					GameObject.Destroy (item);
					item = null;
					return;
				}

				// Sets the index before the first PlayRoleAnim call below, so that call drives
				// copy 0.
				m_CurIndx = (int)DA_RoleObjType.eRO_TYPE_0;

				m_UserRole [(int)DA_RoleObjType.eRO_TYPE_0] = item;
				m_UserRole [(int)DA_RoleObjType.eRO_TYPE_1] = GameObject.Instantiate (item) as GameObject;

				for (byte i = 0; i < m_UserRole.Length; ++i) 
				{
					// Both copies go under seat child 1 with reset position and scale, and both
					// start hidden.
					m_UserRole [i].transform.SetParent (m_BaseTrans.GetChild(1), false);
					m_UserRole [i].transform.localPosition = Vector3.zero;
					m_UserRole [i].transform.localScale = Vector3.one;

					m_SkeletonAnimation [i] = m_UserRole [i].GetComponent<SkeletonGraphic> ();

					m_UserRole [i].SetActive (false);
				}

				m_UserRole [0].SetActive (true);
				// Starts the looping idle2 animation on copy 0 straight away, so the fade-in below
				// shows a moving character.
				PlayRoleAnim (AnimationType.Idle_1);
				//播放人物亮度特效
				m_CurMaterial = m_UserRole [0].GetComponent<SkeletonGraphic> ();
				// Both copies get the SkeletonGraphic shader from Global, and copy 0 then starts
				// fully transparent so that Update can raise its alpha.
				m_CurMaterial.material.shader = Global.Instance.FindShader (ShaderType.SkeletonGraphic);
				Color color = new Color (1f, 1f, 1f, 0f);
				m_CurMaterial.color = color;
				m_bRoleColorAnim = true;
				m_RoleColorAlpha = 0f;

				SkeletonGraphic useRoleMaterial = m_UserRole[1].GetComponent<SkeletonGraphic> ();
				useRoleMaterial.material.shader = Global.Instance.FindShader (ShaderType.SkeletonGraphic);
			});

			// Plays the entrance effect on the role holder as soon as the seat loads, without
			// waiting for the character prefab.
			Singleton<DA_SceneUIMgr>.Instance.SceneSkillUIMgr.PlayChuChangYanWu(this.m_BaseTrans.GetChild(1));

			Loader.Instance.LoadPrefab(Define.PathName_Common, "Com/ChatShow"
            , (GameObject ChatObj) => 
			{
				m_ChatObj = ChatObj;
				m_ChatObj.transform.SetParent(m_ChatShowNode);
				m_ChatObj.transform.localPosition = Vector3.zero;
				m_ChatObj.transform.localScale = Vector3.one;
				ChatShow chatShow = m_ChatObj.AddComponent<ChatShow>();

				// View seats 0, 3 and above call Setup with false; seats 1 and 2 call it with
				// true.
				if((int)wViewChairID >= 3 || wViewChairID == 0)
					//自己显示左侧聊天
					chatShow.Setup(Singleton<DA_SceneDataMgr>.Instance.PlayerList[(int)m_wChairID].dwUserID, false);
				else 
					chatShow.Setup(Singleton<DA_SceneDataMgr>.Instance.PlayerList[m_wChairID].dwUserID, true);

				//层级修改
				chatShow.SetChatOrder(200);
			});

			// The out-card view is set up and the panel refreshed before the character or chat
			// loads finish, so UpdateGameView can run while m_SkeletonAnimation is still empty.
			m_SceneOutCardUI.Init(m_BaseTrans.GetChild(13), wViewChairID);

			Debug.Log("<color=green>更新玩家数据</color>" );
			UpdateGameView();
		});
	}

	/// <summary>
	/// Does nothing until Init's callback has set m_BaseObj.
	/// </summary>
	public void Update(float detalTime)
	{
		if (m_BaseObj == null)
			return;

		//播放人物亮度特效
		if (m_bRoleColorAnim) 
		{
			// Alpha grows by twice the elapsed time, so the fade lasts half a second; at 0.02 s
			// per frame it takes 25 frames, and the first value above 1 is clamped to 1 and ends
			// the fade.
			m_RoleColorAlpha += detalTime * 2f;
			if (m_RoleColorAlpha <= 1f) 
			{
				Color color = new Color (1f, 1f, 1f, m_RoleColorAlpha);
				m_CurMaterial.color = color;
			} 
			else 
			{
				Color color = new Color (1f, 1f, 1f, 1f);
				m_CurMaterial.color = color;
				m_bRoleColorAnim = false;
			}
		}

		// Counts down every queued follow-up; when one reaches zero, its AnimType is played and it
		// leaves the list. Because PlayRoleAnim may add to this same list, a new follow-up can
		// join during the loop.
		for (byte i = 0; i < m_NextAnimMsgList.Count; ++i) 
		{
			m_NextAnimMsgList [i].AnimTime -= detalTime;
			if (m_NextAnimMsgList [i].AnimTime <= 0f) 
			{
				PlayRoleAnim (m_NextAnimMsgList [i].AnimType);
				Utility.ListRemoveAt<NextAnimMsg> (m_NextAnimMsgList, i);
			}
		}

		m_SceneOutCardUI.Update(detalTime);
	}
		

	//刷新场景界面仅限准备以及出牌界面
	public void UpdateGameView()
	{
		// Rebuilds the seat from the scene data manager's current state, which lets a seat drawn
		// mid-game show its score, count, turn cards, Choice_A colour, rank and auto flag.
		if (m_BaseObj == null)
			return;

		//普通场不显示倍数
		var isFriend = false;
		if (Player.Instance.m_SceneType == (int)Define.PlayType.Game_FRIEND_PLAY)
			isFriend = true;
		// The score format follows only Game_FRIEND_PLAY, unlike Init, which treats both
		// friend-play types alike for slots 4 and 5.
		m_lScoreText.text = DA_SceneRuntime.GetFontText (Singleton<DA_SceneDataMgr>.Instance.PlayerList [m_wChairID].lScore, false, isFriend);

		if (Singleton<DA_SceneDataMgr>.Instance.PlayerList [m_wChairID].State == SceneUserState.USER_READY_STATE) 
		{
			// In a personal room, a ready player gets neither the timer nor the countdown.
			if (Player.Instance.personalRoomData.IsInPersonalRoom ())
				return;
			Singleton<DA_SceneDataMgr>.Instance.SetGameTimer (101, 10, m_wChairID);
			ShowTimeCount (10);
		}
		else if(Singleton<DA_SceneDataMgr>.Instance.PlayerList[m_wChairID].State == SceneUserState.USER_START_STATE)
		{
			OnUserReady ();
		}
		else if (Singleton<DA_SceneDataMgr>.Instance.PlayerList [m_wChairID].State == SceneUserState.USER_PLAY_STATE) 
		{
			//显示手牌数量
			if (Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount [m_wChairID] > 0)
				SetHandCardCount (Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount [m_wChairID], false);
			
			// Only the chair that won the current turn shows the turn's cards again and restarts
			// that turn's timer.
			if (Singleton<DA_SceneDataMgr>.Instance.wTurnWiner == m_wChairID) 
			{
				m_SceneOutCardUI.SetOutCardData(Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData, Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount);
				m_SceneOutCardUI.ShowOutCard ();

				//显示出牌倒计时
				Singleton<DA_SceneDataMgr>.Instance.SetGameTimer (110, 10, m_wChairID);
			}

			//显示大A
			if (Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi [0] == m_wChairID
				|| Singleton<DA_SceneDataMgr>.Instance.wDaAWeiZi [1] == m_wChairID) 
			{
				Debug.Log ("大A值： " + Singleton<DA_SceneDataMgr>.Instance.cbDaACard.ToString());

				// The colour value from GameLogic is shifted right by four bits to give a child
				// index; for example, 0x20 becomes 2 and selects child 2 in SetShowCardColor.
				int Color = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardColor(Singleton<DA_SceneDataMgr>.Instance.cbDaACard) >> 4;
				SetShowCardColor((byte)Color, true);
			}

			//显示名次
			for (byte i = 0; i < Singleton<DA_SceneDataMgr>.Instance.wWinCount; ++i) 
			{
				// The position i in wWinOrder is passed as the rank index, and the search stops at
				// the first match.
				if (m_wChairID == Singleton<DA_SceneDataMgr>.Instance.wWinOrder [i]) 
				{
					SetWinOrder (i, true);
					break;
				}
			}
				
			//显示自动
			if (Singleton<DA_SceneDataMgr>.Instance.bAutoStatus [m_wChairID])
				OnEventAuto (true);

		} 
		else if (Singleton<DA_SceneDataMgr>.Instance.PlayerList [m_wChairID].State == SceneUserState.USER_OFFLINE_STATE) 
		{
			// An offline player shows the offline mark, and OnEventUserOffline also hides the auto
			// mark.
			OnEventUserOffline ();
		}
	}

	//更新用户分数
	public void UpdateUserScore () 
	{
		if (m_BaseObj == null)
			return;

		if (Singleton<DA_SceneDataMgr>.Instance.PlayerList [m_wChairID] == null)
			return;

		if (m_lScoreText == null)
			return;

		var isFriend = false;
		if (Player.Instance.m_SceneType == (int)Define.PlayType.Game_FRIEND_PLAY)
			isFriend = true;
		m_lScoreText.text = DA_SceneRuntime.GetFontText (Singleton<DA_SceneDataMgr>.Instance.PlayerList [m_wChairID].lScore, false, isFriend);
	}

	//更新用户计时
	public void UpdateTimeCount(int nElaspe)
	{
		// Called once per tick and assumes ShowTimeCount or Init has already set up the displays.
		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_TimeCount] == null)
			return;

		if (!m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_TimeCount].activeSelf)
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_TimeCount].SetActive (true);

		// At exactly 5 the seconds display replaces the text display; counting down from 10, the
		// values 10 to 6 go to the text display and 5 to 1 to the seconds display.
		if (nElaspe == 5) 
		{
			m_TimeCountAnimObj [(int)TimeCountNormal.eTCN_TEXT].SetActive (false);
			m_TimeCountAnimObj [(int)TimeCountNormal.eTCN_SECOND].SetActive (true);
		}

		if (nElaspe > 5)
			m_TimeCountText[(int)TimeCountNormal.eTCN_TEXT].text = nElaspe.ToString ();
		else
			m_TimeCountText[(int)TimeCountNormal.eTCN_SECOND].text = nElaspe.ToString ();
	}

	//显示用户计时
	public void ShowTimeCount(int nElaspe)
	{
		// Turns on only the display that fits nElaspe and leaves the other one as it is; for
		// example, 10 shows the text display with "10".
		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_TimeCount] == null)
			return;

		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_TimeCount].SetActive (true);

		if (nElaspe > 5) 
		{
			m_TimeCountAnimObj [(int)TimeCountNormal.eTCN_TEXT].SetActive (true);
			m_TimeCountText[(int)TimeCountNormal.eTCN_TEXT].text = nElaspe.ToString ();
		} 
		else 
		{
			m_TimeCountAnimObj [(int)TimeCountNormal.eTCN_SECOND].SetActive (true);
			m_TimeCountText[(int)TimeCountNormal.eTCN_SECOND].text = nElaspe.ToString ();
		}
	}

	//停止计时显示
	public void ShutDownTimeCount()
	{
		// Hides the whole countdown slot and both displays, so the next ShowTimeCount starts from
		// a known state.
		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_TimeCount] != null) 
		{
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_TimeCount].SetActive (false);
			m_TimeCountAnimObj [(int)TimeCountNormal.eTCN_TEXT].SetActive (false);
			m_TimeCountAnimObj [(int)TimeCountNormal.eTCN_SECOND].SetActive (false);
		}
	}

	//设置手牌数量
	public void SetHandCardCount(byte cbHandCardCount, bool bSendCard = false)
	{
		// The local player never shows a card count, and later checks skip Game_FRIEND_PLAY when
		// the friend rule's count is zero or less.
		if (m_IsMySelf)
			return;

		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_CardCount] == null)
			return;

		//朋友场，且不显示计牌器
		if (Player.Instance.m_SceneType == (int)Define.PlayType.Game_FRIEND_PLAY && DaAFriendResolveData.Instance._data._friendRule.wFriendShowCardCount <= 0)
			return;

		// While cards are dealt, the count is shown without the low-count effect and without
		// hiding at zero.
		if (bSendCard) 
		{
			//当人数发生变化时显示牌数  发牌时显示13张牌数
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_CardCount].SetActive (true);
			m_CardCountText.text = cbHandCardCount.ToString();
		} 
		else 
		{
			// A count of zero hides both the number and the effect and then returns.
			if (cbHandCardCount == 0)
			{
				//隐藏手牌数量和第二张牌的背景特效
				m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_CardCount].SetActive (false);
				m_PaiShuEftObj.SetActive (false);
				return;
			} 

			Debug.Log ("牌数： " + cbHandCardCount.ToString());

			//当人数发生变化时显示牌数  发牌时显示13张牌数
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_CardCount].SetActive (true);
			// The low-count effect is turned on below 10 but not turned off here at 10 or more;
			// only a zero count or a hidden slot clears it.
			m_CardCountText.text = cbHandCardCount.ToString();

			//牌数小于10张特效切换
			if (cbHandCardCount < 10)
				m_PaiShuEftObj.SetActive (true);
		}
	}

	//用户准备
	public void OnUserReady()
	{
		//停止显示倒计时
		ShutDownTimeCount();

		// The ready mark and the idle2 animation appear only when the ready slot exists.
		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_OnReady] != null) 
		{
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_OnReady].SetActive (true);
			PlayRoleAnim (AnimationType.Idle_1);
		}
	}

	//游戏开始
	public void OnGameStart()
	{
		//停止显示倒计时
		ShutDownTimeCount();

		//隐藏准备
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_OnReady].SetActive (false);
		// Unlike OnUserReady, this does not check the ready slot for null, so it expects Init to
		// have finished.
		PlayRoleAnim (AnimationType.Idle_0);
	}

	//设置名次
	public void SetWinOrder(short wWinOrder, bool bCmdShow)
	{
		// Both branches load the Rank prefab the first time into the win-order slot; later calls
		// reuse that child and switch its medal children.
		if (!bCmdShow) 
		{
			//隐藏
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].SetActive (false);

			if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].transform.childCount == 0) 
			{
				//加载
				Loader.Instance.LoadPrefab("DaDaA", "Skill/Rank"
                , (GameObject item) => 
				{
					// The childCount check inside the callback stops a second Rank copy when two
					// loads were started before either finished.
					if (item == null ||
					    m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].transform.childCount > 0)
						return;

					item.transform.SetParent (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].transform);
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
					item.SetActive (true);
				});
			}
			else 
			{
				//赋值
				for (int i = 0; i < (int)DA_MedalType.eMT_MEDAL_COUNT; ++i) 
					m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].transform.GetChild (0).GetChild (0).GetChild (i).gameObject.SetActive (false);
			}
		} 
		else 
		{
			//赋值
			if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].transform.childCount == 0) 
			{
				//加载
				Loader.Instance.LoadPrefab("DaDaA", "Skill/Rank"
				, (GameObject item) => 
				{
					if (item == null ||
					    m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].transform.childCount > 0)
						return;

					item.transform.SetParent (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].transform);
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
					item.SetActive (true);

					// On first load, the medal at index wWinOrder is enabled directly under item
					// child 0.
					item.transform.GetChild(0).GetChild((int)wWinOrder).gameObject.SetActive(true);
				});
			}
			else 
			{
				// Hides every medal child before it enables the one for wWinOrder, so a rank from
				// an earlier round does not stay visible.
				for (int i = 0; i < (int)DA_MedalType.eMT_MEDAL_COUNT + 1; ++i) 
					m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].transform.GetChild (0).GetChild(0).GetChild (i).gameObject.SetActive (false);
			
				m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].transform.GetChild(0).GetChild(0).GetChild((int)wWinOrder).gameObject.SetActive(true);
			}

			//显示
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].SetActive (true);

			//隐藏手牌数量
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_CardCount].SetActive (false);
		}
	}

	//设置大A颜色
	public void SetShowCardColor(byte cbColor, bool bCmdShow = false)
	{
		// Shows or hides the Choice_A slot according to bCmdShow and lazily loads the Choice_A
		// prefab, as SetWinOrder does for Rank.
		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor] == null)
			return;

		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].SetActive (bCmdShow);
		if (bCmdShow) 
		{
			if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform.childCount == 0) 
			{
				//加载
				Loader.Instance.LoadPrefab("DaDaA", "Skill/Choice_A"
				, (GameObject item) => 
				{
					// The same childCount check prevents a duplicate Choice_A child when loads
					// overlap.
					if (item == null || m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform.childCount > 0)
						return;

					item.transform.SetParent (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform);
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
					item.SetActive (true);
					Debug.Log("花色： " + cbColor.ToString());
					// cbColor is used directly as a child index, as computed in UpdateGameView by
					// the four-bit shift.
					item.transform.GetChild(0).GetChild(cbColor).gameObject.SetActive(true);

					//大A方位动画
					if (this.m_IsMySelf && Singleton<DA_SceneDataMgr>.Instance.GameStatus != (int)DA_SceneStatus.eSS_GAME_STATUS_TRUSTEESHIP) 
					{
						// For the local seat, the marker starts at m_Choice_ANode and moves back
						// to the slot origin over 0.5 s after a 1.8 s delay; this is skipped while
						// the game status is trusteeship.
						item.transform.localPosition = this.m_Choice_ANode.localPosition;
						Tweener tween = item.transform.DOLocalMove(new Vector3 (0, 0, 0), 0.5f);
						tween.SetDelay(1.8f);
					}
				});
			} 
			else 
			{
				// Reuses the loaded Choice_A and turns on the child for this colour without hiding
				// the others.
				m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform.GetChild(0).GetChild(0).GetChild(cbColor).gameObject.SetActive(true);

				//大A方位动画
				if (this.m_IsMySelf) 
				{
					// The reuse path runs the same delayed slide for the local seat but does not
					// check the trusteeship status.
					m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform.GetChild (0).localPosition = this.m_Choice_ANode.localPosition;
					Tweener tween = m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform.GetChild (0).DOLocalMove(new Vector3 (0, 0, 0), 0.5f);
					tween.SetDelay(1.8f);
				}
			}
		} 
		else 
		{
			// Hiding also loads the prefab the first time, so a later show takes the reuse path.
			if(m_UserAttributeObj[(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform.childCount == 0)//加载
			{
				//加载
				Loader.Instance.LoadPrefab("DaDaA", "Skill/Choice_A"
				, (GameObject item) => 
				{
					if (item == null || m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform.childCount > 0)
						return;

			    	item.transform.SetParent (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform);
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
					item.SetActive (true);
				});
			} 
			else 
			{
				// The reuse path turns off the first four colour children.
				for (byte i = 0; i < 4; ++i)
					m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].transform.GetChild(0).GetChild(0).GetChild (i).gameObject.SetActive (false);
			}
		}
	}

	//用户事件显示A
	public void OnUserEventShowA(byte cbCardData)
	{
		// A card value of 255 clears the out-card view; any other value is shown through ShowDaA.
		if (cbCardData == 255)//大A为方块2
			this.m_SceneOutCardUI.ClearCard ();
		else
			this.m_SceneOutCardUI.ShowDaA (cbCardData);
	}

	//用户事件出牌
	public void OnEventOutCard(byte[] cbCardData, byte cbCardCount)
	{
		// Clears the previous cards and the pass mark before new cards are set, so that only this
		// play is visible.
		this.m_SceneOutCardUI.ClearCard ();

		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut] != null)
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut].SetActive (false);

		this.m_SceneOutCardUI.SetOutCardData(cbCardData, cbCardCount);
	}

	//用户事件不出
	public void OnEventPassCard()
	{
		// Passing clears the shown cards and turns on the pass mark.
		this.m_SceneOutCardUI.ClearCard ();

		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut] != null)
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut].SetActive (true);
	}

	//用户事件掉线
	public void OnEventUserOffline()
	{
		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Offline] != null)
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Offline].SetActive (true);

		// Going offline and reconnecting both hide the auto mark; only UpdateGameView or an
		// explicit call turns it back on.
		OnEventAuto (false);
	}

	//用户事件重连
	public void OnEventUserReConnect()
	{
		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Offline] != null)
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Offline].SetActive (false);

		OnEventAuto (false);
	}

	//用户事件自动
	public void OnEventAuto(bool bCmdShow)
	{
		// The auto mark is never shown on the local player's seat.
		if (m_IsMySelf)
			return;

		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Auto] != null)
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Auto].SetActive (bCmdShow);
	}

	//用户事件手牌信息
	public void OnEventHandCard(byte[] cbCardData, byte cbCardCount)
	{
		// Replaces whatever is shown with the hand sent at game over and hides the pass mark
		// first.
		this.m_SceneOutCardUI.ClearCard ();

		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut] != null)
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut].SetActive (false);

		this.m_SceneOutCardUI.ShowGameOverCardData(cbCardData, cbCardCount);
	}

	public void OnEventTakeCard(Vector3 endPos)
	{
		// Passes the end position straight to the out-card view, which handles the card movement.
		this.m_SceneOutCardUI.TakeCard (endPos);
	}

	//清除不出
	public void OnClearPassCardUI()
	{
		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut] != null)
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut].SetActive (false);
	}

	//角色动作类表
	public void PlayRoleAnim(AnimationType type)
	{
		// Returns quietly until the character prefab has loaded, so calls made earlier have no
		// effect.
		if (m_SkeletonAnimation [(int)m_CurIndx] == null)
			return;
		
		// Cases that do not set aniName keep idle2, delayTime -1 means no follow-up, and isLoop
		// false plays once.
		string aniName = "idle2"; 
		float delayTime = -1f; 
		bool isLoop = false;
		//切换骨骼动画前先清除上个动作
		m_SkeletonAnimation [(int)m_CurIndx].AnimationState.ClearTracks (); 

		// The follow-up type is used only when the chosen case sets a positive delay.
		AnimationType NextAnimationType = AnimationType.Idle_1;

		// Turns off startingLoop so the component's own start setting does not override the loop
		// flag passed to SetAnimation below.
		m_SkeletonAnimation[m_CurIndx].startingLoop = false;

		switch (type) {
		case AnimationType.Idle_0:
			aniName = "idle";
			isLoop = true;
			break;
		case AnimationType.Idle_1:
			aniName = "idle2";
			isLoop = true;
			break;
		case AnimationType.Succeed:
			// The win and lose cases empty the queue first, so an older follow-up cannot fire
			// after the result animation starts.
			this.m_NextAnimMsgList.Clear (); //出现过一个抽风的时候（明明是胜利结算的时候动作却播放的输了）
			delayTime = 0.33f;
			NextAnimationType = AnimationType.Succeed_2;
			Debug.Log ("胜");
			break;
		case AnimationType.Fail:
			this.m_NextAnimMsgList.Clear ();
			aniName = "shibai";
			delayTime = 0.33f;
			NextAnimationType = AnimationType.Fail_2;
			Debug.Log ("败");
			break;
		case AnimationType.Think_0:
			aniName = "sikao";
			delayTime = 0.3f;
			// Think_0 plays sikao once, and 0.3 s later Update plays Think_1, which loops sikao2.
			NextAnimationType = AnimationType.Think_1;
			break;
		case AnimationType.Think_1:
			aniName = "sikao2";
			isLoop = true;
			break;
		case AnimationType.NotSend:
			aniName = "buyao";
			delayTime = 0.7f;
			NextAnimationType = AnimationType.Idle_0;
			break;
		case AnimationType.BeHit:
			aniName = "behit";
			delayTime = 0.5f;
			NextAnimationType = AnimationType.Idle_0;
			break;
		case AnimationType.BeHit2:
			aniName = "behit";
			delayTime = 0.5f;
			NextAnimationType = AnimationType.Think_0;
			break;
		case AnimationType.PlayCard:
			aniName = "dapai";
			delayTime = 0.7f;
			// For example, PlayCard plays dapai once and queues Idle_0, which Update plays 0.7 s
			// later as a looping idle.
			NextAnimationType = AnimationType.Idle_0;
			break;
		case AnimationType.PlayCard_2:
			aniName = "dapai2";
			delayTime = 2f;
			NextAnimationType = AnimationType.Idle_0;
			break;
		case AnimationType.Succeed_2:
			aniName = "kaixin2";
			isLoop = true;
			break;
		case AnimationType.Fail_2:
			aniName = "shibai2";
			isLoop = true;
			break;
		default:
			break;
		}

		// Queues the follow-up before the current animation starts, and Update plays it once its
		// delay has run out.
		if (delayTime > 0f) 
		{
			NextAnimMsg msg = new NextAnimMsg ();
			msg.AnimTime = delayTime;
			msg.StrAnimName = aniName;
			msg.AnimType = NextAnimationType;
			m_NextAnimMsgList.Add (msg);
		}
		
		if (isLoop) 
		{
			// Track 0 is the only track used, and ClearTracks above has already emptied it.
			m_SkeletonAnimation [(int)m_CurIndx].AnimationState.SetAnimation (0, aniName, true);
		} 
		else 
		{
			m_SkeletonAnimation [(int)m_CurIndx].AnimationState.SetAnimation (0, aniName, false);
		}
	}

	//关闭
	public void ShutDown()
	{
		// Nulling m_BaseObj turns the other methods into no-ops, and it makes a late character
		// load be destroyed instead of attached.
		if (m_BaseObj != null)
		{
			GameObject.Destroy(m_BaseObj);
			m_BaseObj = null;
		}

		// The chat bubble lives under the shared chat panel, not the seat prefab, so it must be
		// destroyed on its own.
		if (m_ChatObj != null) {
			GameObject.Destroy (m_ChatObj);
			m_ChatObj = null;
		}
	}

	//清理玩家出牌
	public void ClearOutCardData()
	{
		// Hides the pass mark and clears the shown cards together.
		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut] != null)
			m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_NoOut].SetActive (false);

		this.m_SceneOutCardUI.ClearCard ();
	}

	//清理用户信息
	public void ClearUserInfo()
	{
		//隐藏名次
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_WinOrder].SetActive (false);

		//隐藏大A
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].SetActive (false);

		//隐藏手牌数量
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_CardCount].SetActive (false);

		//隐藏自动
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Auto].SetActive (false);

		//隐藏离线
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Offline].SetActive (false);
	}

	//清理用户状态
	public void ClearUserStatus()
	{
		//隐藏大A
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_ShowCardColor].SetActive (false);

		//隐藏手牌数量
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_CardCount].SetActive (false);

		//隐藏自动
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Auto].SetActive (false);

		//隐藏离线
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_Offline].SetActive (false);
	}

	/// <summary>
	/// Applies only in Game_FRIEND_PLAY; a positive value shows the card-count slot, and zero or
	/// less hides it.
	/// </summary>
	public void SHowCardCount(int isShow)
	{
		//普通场
		if (Player.Instance.m_SceneType != (int)Define.PlayType.Game_FRIEND_PLAY) 
			return;

		if (m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_CardCount] == null)
			return;
		
		bool bShow = isShow > 0 ? true : false;
		//当人数发生变化时显示牌数  发牌时显示13张牌数
		m_UserAttributeObj [(int)DA_UserAttributeObjType.eUAOT_CardCount].SetActive (bShow);
	}

	#region 外部方法区
	/// <summary>
	/// Null until the seat prefab has loaded and again after ShutDown.
	/// </summary>
	public GameObject BaseObj
	{
		get { return m_BaseObj; }
	}

	public Transform ChatShowNode
	{
		get { return m_ChatShowNode; }
	}

	public Transform EftNode
	{
		get { return m_EftNode; }
	}

	public Transform TakeCardNode
	{
		get { return m_TakeCardNode; }
	}

	/// <summary>
	/// Holds the take-card child positions read in Init; the setter replaces the whole array rather
	/// than copying into it.
	/// </summary>
	public Vector2[] TakeCardChileNode
	{
		get { return m_TakeCardChileNode; }
		set { m_TakeCardChileNode = value; }
	}
	#endregion
}
