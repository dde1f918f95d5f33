/// <summary>
/// Manages the lobby's popup dialogs. Each dialog prefab is loaded through
/// Loader.Instance.LoadPrefab the first time it is needed, parented under one of four canvas
/// panels, and given its handler component, which is then reused. m_TypeList records dialog types
/// in the order they were shown and acts as a stack. Show pushes an entry and displays the dialog,
/// and Hide pops or removes an entry and closes the matching dialog. HideMsg deactivates the whole
/// view once no entries remain. The remaining public methods forward network results and requests
/// to whichever dialog handler exists, and do nothing when that dialog was never loaded.
/// </summary>
public class MessagerView : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Although public, Awake overwrites this field with the child found at Canvas/Panel_Normal, so
	/// any value assigned in the Inspector is replaced.
	/// </summary>
	public UnityEngine.Transform parent_normal;

	/// <summary>
	/// Holds the list entry that Hide most recently removed and drives Hide's switch. Hide assigns
	/// it before reading it.
	/// </summary>
	private DialogType m_CurType = DialogType.Sign;

	/// <summary>
	/// Types in the order Show recorded them, with the newest last. Msg, Loading and Waiting are
	/// added at most once each. Other types are added on every Show call, so calling
	/// Show(Bank_Main) twice needs two Hide calls to clear both entries.
	/// </summary>
	private System.Collections.Generic.List<DialogType> m_TypeList = new System.Collections.Generic.List<DialogType>();

	/// <summary>
	/// This field and the handler fields below stay null until their prefab's load callback
	/// attaches the component. Every method that uses them checks for null first.
	/// </summary>
	private MsgDialogHandler m_Msg;

	private LoadingDialog m_Loading;

	private DaySign m_DaySign;

	private BankDialogHandler m_Bank_Main;

	private BankInputDialog m_Bank_Input;

	private BankCreatePassDialogHandler m_Bank_CreatPass;

	private SetDialogHandler m_Set;

	private LoginDialogHandler m_ChangeAccount;

	private ActivityDialogHandler m_Active;

	private UpdatePasswordHandler m_UpdatePassword;

	private BindingAccountHandler m_BindingAccount;

	private BankUpdatePassDialogHandler m_Bank_UpdatePass;

	private ExchangeItemDialogHandler m_ExchangeItem;

	private ShareDialog m_Share;

	private MatchItemDialogHandler m_MatchItem;

	private RuleDialogHandler m_Rule;

	private NeedGoldHandelr m_NeedGold;

	private VIPDialogHandler m_VipBuy;

	private GiftBagDialogHandler m_giftBag;

	private UI_QRcode m_QRcode;

	/// <summary>
	/// The waiting, loading and msg panels are private and are found in Awake. They only parent the
	/// three dialogs preloaded there.
	/// </summary>
	private UnityEngine.Transform parent_waiting;

	private UnityEngine.Transform parent_loading;

	private UnityEngine.Transform parent_msg;

	/// <summary>
	/// Full-screen catcher at Canvas/EmptyCloseDialog. Clicking it hides the topmost recorded
	/// dialog through ClickClose.
	/// </summary>
	private UnityEngine.GameObject m_Mask;

	/// <summary>
	/// Unlike the other dialogs, this one gets no handler component. It is shown and hidden only by
	/// toggling its active state.
	/// </summary>
	private UnityEngine.GameObject m_WaitingObj;

	private UserChatDialog m_ChatDialog;

	/// <summary>
	/// One-shot callback. Hide invokes it and sets it to null when it removes an Active entry, so
	/// each registration fires at most once.
	/// </summary>
	public System.Action ActiveEvent;

	/// <summary>
	/// The panel lookups must come before the three Load calls, because their callbacks parent the
	/// new objects under these transforms. The preloads let Msg, Loading and Waiting be shown
	/// without a separate load at the moment they are needed.
	/// </summary>
	private void Awake()
	{
		this.parent_normal = base.transform.FindChild("Canvas/Panel_Normal");
		this.parent_waiting = base.transform.FindChild("Canvas/Panel_Waiting");
		this.parent_loading = base.transform.FindChild("Canvas/Panel_Loading");
		this.parent_msg = base.transform.FindChild("Canvas/Panel_Msg");
		this.m_Mask = base.transform.FindChild("Canvas/EmptyCloseDialog").gameObject;
		EventTriggerListener.Get(this.m_Mask).onClick = new EventTriggerListener.VoidDelegate(this.ClickClose);
		this.Load_WaitingObj(null);
		this.Load_Msg(null);
		this.Load_Loading(null);
	}

	/// <summary>
	/// Loads the waiting prefab once. A null item means the load gave nothing, so the field stays
	/// null and fun does not run. If an instance already exists, for example because two loads were
	/// in flight, the new copy is destroyed and fun runs only for the instance that is kept.
	/// </summary>
	public void Load_WaitingObj(System.Action<UnityEngine.GameObject> fun = null)
	{
		Loader.Instance.LoadPrefab("Lobby", "Dialog/WaitingDialog", delegate(UnityEngine.GameObject item)
		{
			if (item == null)
			{
				return;
			}
			if (this.m_WaitingObj != null)
			{
				UnityEngine.Object.Destroy(item);
				return;
			}
			this.m_WaitingObj = item;
			// SetParent with worldPositionStays false keeps local values. Scale and position are
			// then reset so the prefab sits at the panel's origin at unit size, and it starts
			// inactive until Show activates it.
			this.m_WaitingObj.transform.SetParent(this.parent_waiting, false);
			this.m_WaitingObj.transform.localScale = UnityEngine.Vector3.one;
			this.m_WaitingObj.transform.localPosition = UnityEngine.Vector3.zero;
			this.m_WaitingObj.SetActive(false);
			if (fun != null)
			{
				fun(this.m_WaitingObj);
			}
		}, null, true);
	}

	/// <summary>
	/// Same load-once pattern as Load_WaitingObj. m_Msg is assigned before fun runs, which Show's
	/// Msg case relies on when it calls m_Msg.Show inside its callback.
	/// </summary>
	private void Load_Msg(System.Action fun = null)
	{
		Loader.Instance.LoadPrefab("Lobby", "Dialog/MsgDialog", delegate(UnityEngine.GameObject item)
		{
			if (item == null)
			{
				return;
			}
			if (this.m_Msg != null)
			{
				UnityEngine.Object.Destroy(item);
				return;
			}
			item.transform.SetParent(this.parent_msg, false);
			item.transform.localScale = UnityEngine.Vector3.one;
			item.transform.localPosition = UnityEngine.Vector3.zero;
			item.SetActive(false);
			this.m_Msg = item.AddComponent<MsgDialogHandler>();
			if (fun != null)
			{
				fun();
			}
		}, null, true);
	}

	/// <summary>
	/// Same load-once pattern for the loading dialog. m_Loading is set before fun runs, so fun may
	/// use it.
	/// </summary>
	private void Load_Loading(System.Action fun = null)
	{
		Loader.Instance.LoadPrefab("Lobby", "Dialog/Panel_Loading", delegate(UnityEngine.GameObject item)
		{
			if (item == null)
			{
				return;
			}
			if (this.m_Loading != null)
			{
				UnityEngine.Object.Destroy(item);
				return;
			}
			item.transform.SetParent(this.parent_loading, false);
			item.transform.localScale = UnityEngine.Vector3.one;
			item.transform.localPosition = UnityEngine.Vector3.zero;
			item.SetActive(false);
			this.m_Loading = item.AddComponent<LoadingDialog>();
			if (fun != null)
			{
				fun();
			}
		}, null, true);
	}

	/// <summary>
	/// Activates the view's own GameObject first, so the panels are visible before any dialog
	/// appears. It then records the type, plays the button sound, and either reuses the cached
	/// handler or starts a load whose callback shows it. otherType is forwarded only to GameSet,
	/// GameRule, ChangeAccount, Active and Loading, and is ignored by the other types.
	/// </summary>
	public void Show(DialogType type, int otherType = 0)
	{
		base.gameObject.SetActive(true);
		// The three overlay types are de-duplicated. Showing Msg while a Msg entry already exists
		// leaves one entry, so a single Hide(Msg) removes it.
		if (type == DialogType.Msg || type == DialogType.Loading || type == DialogType.Waiting)
		{
			int num = this.m_TypeList.IndexOf(type);
			if (num < 0)
			{
				this.m_TypeList.Add(type);
			}
		}
		else
		{
			// Every other type is appended even if already present, so the list can hold it
			// several times.
			this.m_TypeList.Add(type);
		}
		// The button sound plays on every Show call, including Waiting and Loading.
		Global.Instance.PlaySound(SoundType.Sound_Btn);
		switch (type)
		{
		case DialogType.Chat:
			if (this.m_ChatDialog == null)
			{
				// Each case below follows one pattern: load when the handler is null, or call its
				// show method at once. The callback's null check covers two Show calls made before
				// the first load returns. The second prefab copy is destroyed, and only the kept
				// copy has its show method called from the callback.
				Loader.Instance.LoadPrefab("Lobby", "Dialog/TalkDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_ChatDialog != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_ChatDialog = item.AddComponent<UserChatDialog>();
					// show is called from the callback because the component exists only once the
					// prefab has arrived. The dialog therefore appears when the loader delivers
					// it.
					this.m_ChatDialog.show();
				}, null, true);
			}
			else
			{
				this.m_ChatDialog.show();
			}
			break;
		case DialogType.Bank_Main:
			if (this.m_Bank_Main == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/BankDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_Bank_Main != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_Bank_Main = item.AddComponent<BankDialogHandler>();
					this.m_Bank_Main.show();
				}, null, true);
			}
			else
			{
				this.m_Bank_Main.show();
			}
			break;
		case DialogType.Bank_Input:
			if (this.m_Bank_Input == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/BankInputDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_Bank_Input != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_Bank_Input = item.AddComponent<BankInputDialog>();
					this.m_Bank_Input.show();
				}, null, true);
			}
			else
			{
				this.m_Bank_Input.show();
			}
			break;
		case DialogType.Bank_CreatPassword:
			if (this.m_Bank_CreatPass == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/BankCreatePassDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_Bank_CreatPass != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_Bank_CreatPass = item.AddComponent<BankCreatePassDialogHandler>();
					this.m_Bank_CreatPass.show();
				}, null, true);
			}
			else
			{
				this.m_Bank_CreatPass.show();
			}
			break;
		case DialogType.Bank_NotifyPassword:
			if (this.m_Bank_UpdatePass == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/BankUpdatePassDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_Bank_UpdatePass != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_Bank_UpdatePass = item.AddComponent<BankUpdatePassDialogHandler>();
					this.m_Bank_UpdatePass.show();
				}, null, true);
			}
			else
			{
				this.m_Bank_UpdatePass.show();
			}
			break;
		case DialogType.Sign:
			if (this.m_DaySign == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/Panel_Sign", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_DaySign != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_DaySign = item.AddComponent<DaySign>();
					this.m_DaySign.Show();
				}, null, true);
			}
			else
			{
				this.m_DaySign.Show();
			}
			break;
		case DialogType.GameSet:
			if (this.m_Set == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/SetDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_Set != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_Set = item.AddComponent<SetDialogHandler>();
					// otherType reaches the settings dialog whether it is loaded now or already
					// cached.
					this.m_Set.Show(otherType);
				}, null, true);
			}
			else
			{
				this.m_Set.Show(otherType);
			}
			break;
		case DialogType.GameRule:
			if (this.m_Rule == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/RuleDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_Rule != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_Rule = item.AddComponent<RuleDialogHandler>();
					// The rule dialog receives otherType on both paths, as the settings dialog
					// does.
					this.m_Rule.Show(otherType);
				}, null, true);
			}
			else
			{
				this.m_Rule.Show(otherType);
			}
			break;
		case DialogType.ChangeAccount:
			if (this.m_ChangeAccount == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/LoginDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_ChangeAccount != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_ChangeAccount = item.AddComponent<LoginDialogHandler>();
					// The login dialog used for account switching also receives otherType.
					this.m_ChangeAccount.show(otherType);
				}, null, true);
			}
			else
			{
				this.m_ChangeAccount.show(otherType);
			}
			break;
		case DialogType.Active:
			if (this.m_Active == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/ActivityDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_Active != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_Active = item.AddComponent<ActivityDialogHandler>();
					// otherType is forwarded to the activity dialog. Hiding an Active entry later
					// triggers ActiveEvent.
					this.m_Active.Show(otherType);
				}, null, true);
			}
			else
			{
				this.m_Active.Show(otherType);
			}
			break;
		case DialogType.NotifyPassword:
			if (this.m_UpdatePassword == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/UpdatePasswordDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_UpdatePassword != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_UpdatePassword = item.AddComponent<UpdatePasswordHandler>();
					this.m_UpdatePassword.show();
				}, null, true);
			}
			else
			{
				this.m_UpdatePassword.show();
			}
			break;
		case DialogType.BindAccount:
			if (this.m_BindingAccount == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/BindingAccountDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_BindingAccount != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_BindingAccount = item.AddComponent<BindingAccountHandler>();
					this.m_BindingAccount.show();
				}, null, true);
			}
			else
			{
				this.m_BindingAccount.show();
			}
			break;
		case DialogType.ExchangeItem:
			if (this.m_ExchangeItem == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/ExchangeItemDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_ExchangeItem != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_ExchangeItem = item.AddComponent<ExchangeItemDialogHandler>();
					this.m_ExchangeItem.Show();
				}, null, true);
			}
			else
			{
				this.m_ExchangeItem.Show();
			}
			break;
		case DialogType.Share:
			if (this.m_Share == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/ShareDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_Share != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_Share = item.AddComponent<ShareDialog>();
					this.m_Share.Show();
				}, null, true);
			}
			else
			{
				this.m_Share.Show();
			}
			break;
		case DialogType.MatchItem:
			if (this.m_MatchItem == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/MatchItemDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_MatchItem != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_MatchItem = item.AddComponent<MatchItemDialogHandler>();
					this.m_MatchItem.show();
				}, null, true);
			}
			else
			{
				this.m_MatchItem.show();
			}
			break;
		case DialogType.NeedGold:
			if (this.m_NeedGold == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/NeedGoldDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_NeedGold != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_NeedGold = item.AddComponent<NeedGoldHandelr>();
					this.m_NeedGold.Show();
				}, null, true);
			}
			else
			{
				this.m_NeedGold.Show();
			}
			break;
		case DialogType.VipBuy:
			if (this.m_VipBuy == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/VIPDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_VipBuy != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_VipBuy = item.AddComponent<VIPDialogHandler>();
					this.m_VipBuy.Show();
				}, null, true);
			}
			else
			{
				this.m_VipBuy.Show();
			}
			break;
		case DialogType.GiftBag:
			if (this.m_giftBag == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/GiftBagDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_giftBag != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_giftBag = item.AddComponent<GiftBagDialogHandler>();
					this.m_giftBag.Show();
				}, null, true);
			}
			else
			{
				this.m_giftBag.Show();
			}
			break;
		case DialogType.QRcode:
			if (this.m_QRcode == null)
			{
				Loader.Instance.LoadPrefab("Lobby", "Dialog/QRcodeDialog", delegate(UnityEngine.GameObject item)
				{
					if (item == null)
					{
						return;
					}
					if (this.m_QRcode != null)
					{
						UnityEngine.Object.Destroy(item);
						return;
					}
					item.transform.SetParent(this.parent_normal, false);
					item.transform.localScale = UnityEngine.Vector3.one;
					item.transform.localPosition = UnityEngine.Vector3.zero;
					item.SetActive(false);
					this.m_QRcode = item.AddComponent<UI_QRcode>();
					this.m_QRcode.Show();
				}, null, true);
			}
			else
			{
				this.m_QRcode.Show();
			}
			break;
		// The overlay cases reuse the Load helpers instead of inline lambdas, because Awake
		// already started these loads. Normally the handler is set, and the else branch runs.
		case DialogType.Msg:
			if (this.m_Msg == null)
			{
				this.Load_Msg(delegate
				{
					this.m_Msg.Show();
				});
			}
			else
			{
				this.m_Msg.Show();
			}
			break;
		case DialogType.Loading:
			if (this.m_Loading == null)
			{
				this.Load_Loading(delegate
				{
					// The same otherType given to Show reaches the loading dialog even when it is
					// loaded on demand.
					this.m_Loading.Show(otherType);
				});
			}
			else
			{
				this.m_Loading.Show(otherType);
			}
			break;
		case DialogType.Waiting:
			if (this.m_WaitingObj == null)
			{
				// The callback ignores its parameter and uses m_WaitingObj, which Load_WaitingObj
				// assigned before calling it.
				this.Load_WaitingObj(delegate(UnityEngine.GameObject m)
				{
					this.m_WaitingObj.SetActive(true);
				});
			}
			else
			{
				this.m_WaitingObj.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// With DialogType.None, the newest entry is removed. With a specific type, IndexOf removes its
	/// first and oldest occurrence. For example, the list [Bank_Main, Msg, Bank_Main] becomes [Msg,
	/// Bank_Main] after Hide(Bank_Main).
	/// </summary>
	public void Hide(DialogType type = DialogType.None)
	{
		int num = -1;
		if (type == DialogType.None)
		{
			num = this.m_TypeList.Count - 1;
		}
		else
		{
			num = this.m_TypeList.IndexOf(type);
		}
		// When nothing matches, including an empty list, no dialog is closed. Except for Waiting,
		// HideMsg still runs, which can deactivate the whole view if the list is empty.
		// Hide(Waiting) with no Waiting entry does nothing.
		if (num >= 0)
		{
			// The switch below goes by the removed entry, not the argument. Hide(None) on a list
			// ending in Loading therefore closes the loading dialog.
			this.m_CurType = this.m_TypeList[num];
			this.m_TypeList.RemoveAt(num);
		}
		else
		{
			if (type != DialogType.Waiting)
			{
				this.HideMsg();
			}
			return;
		}
		// Logs both the resolved type and the requested one, which differ whenever None was
		// passed.
		RoomResolveData.Instance.RecordMsg("m_CurType = " + this.m_CurType + " type = " + type);
		// Each case closes only its own dialog component. Only the Loading and Waiting cases call
		// HideMsg afterwards, and the other cases leave the view's active state unchanged.
		switch (this.m_CurType)
		{
		case DialogType.Bank_Main:
			if (this.m_Bank_Main != null)
			{
				this.m_Bank_Main.Hide();
			}
			break;
		case DialogType.Bank_CreatPassword:
			if (this.m_Bank_CreatPass != null)
			{
				this.m_Bank_CreatPass.Hide();
			}
			break;
		case DialogType.Bank_NotifyPassword:
			if (this.m_Bank_UpdatePass != null)
			{
				this.m_Bank_UpdatePass.Hide();
			}
			break;
		case DialogType.Bank_Input:
			if (this.m_Bank_Input != null)
			{
				this.m_Bank_Input.Hide();
			}
			break;
		case DialogType.Active:
			if (this.m_Active != null)
			{
				this.m_Active.Hide();
			}
			// Invoked after the activity dialog is hidden, then cleared so a later Active entry
			// does not repeat it.
			if (this.ActiveEvent != null)
			{
				this.ActiveEvent();
				this.ActiveEvent = null;
			}
			break;
		case DialogType.ChangeAccount:
			if (this.m_ChangeAccount != null)
			{
				this.m_ChangeAccount.Hide();
			}
			break;
		case DialogType.Sign:
			if (this.m_DaySign != null)
			{
				// The sign-in dialog is closed through Close rather than Hide.
				this.m_DaySign.Close();
			}
			break;
		case DialogType.GameSet:
			if (this.m_Set != null)
			{
				this.m_Set.Hide();
			}
			break;
		case DialogType.GameRule:
			if (this.m_Rule != null)
			{
				this.m_Rule.Hide();
			}
			break;
		case DialogType.NeedGold:
			if (this.m_NeedGold != null)
			{
				this.m_NeedGold.Hide();
			}
			break;
		case DialogType.VipBuy:
			if (this.m_VipBuy != null)
			{
				this.m_VipBuy.Hide();
			}
			break;
		case DialogType.QRcode:
			if (this.m_QRcode != null)
			{
				this.m_QRcode.Hide();
			}
			break;
		case DialogType.GiftBag:
			if (this.m_giftBag != null)
			{
				// The gift bag dialog is deactivated directly rather than through a method on its
				// handler.
				this.m_giftBag.gameObject.SetActive(false);
			}
			break;
		case DialogType.Share:
			if (this.m_Share != null)
			{
				this.m_Share.Hide();
			}
			break;
		case DialogType.NotifyPassword:
			if (this.m_UpdatePassword != null)
			{
				this.m_UpdatePassword.Hide();
			}
			break;
		case DialogType.BindAccount:
			if (this.m_BindingAccount != null)
			{
				this.m_BindingAccount.Hide();
			}
			break;
		case DialogType.ExchangeItem:
			if (this.m_ExchangeItem != null)
			{
				this.m_ExchangeItem.Hide();
			}
			break;
		case DialogType.MatchItem:
			if (this.m_MatchItem != null)
			{
				this.m_MatchItem.Hide();
			}
			break;
		case DialogType.Chat:
			if (this.m_ChatDialog != null)
			{
				this.m_ChatDialog.Hide();
			}
			break;
		case DialogType.Msg:
			if (this.m_Msg != null)
			{
				this.m_Msg.Hide();
			}
			break;
		case DialogType.Loading:
			if (this.m_Loading != null)
			{
				this.m_Loading.Hide();
			}
			// After the loading overlay goes away, HideMsg brings back a message still in the
			// list. If nothing is recorded, it deactivates the view.
			this.HideMsg();
			break;
		case DialogType.Waiting:
			if (this.m_WaitingObj != null)
			{
				this.m_WaitingObj.SetActive(false);
			}
			// The waiting overlay ends the same way as the loading one. Its GameObject is simply
			// deactivated before HideMsg runs.
			this.HideMsg();
			break;
		}
	}

	/// <summary>
	/// Works purely from m_TypeList. If any entries remain and one is Msg, the message dialog's
	/// GameObject is reactivated, for example when it sat under a Loading overlay. If entries
	/// remain but none is Msg, nothing changes. If the list is empty, the whole view is
	/// deactivated.
	/// </summary>
	public void HideMsg()
	{
		if (this.m_TypeList.Count > 0)
		{
			if (this.m_TypeList.IndexOf(DialogType.Msg) >= 0 && this.m_Msg != null)
			{
				this.m_Msg.gameObject.SetActive(true);
			}
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The count is read once because each Hide(None) removes the newest entry. Exactly that many
	/// calls empty the list and close each recorded dialog, and may fire ActiveEvent. Clear and the
	/// final SetActive(false) then fix the end state regardless of what HideMsg did.
	/// </summary>
	public void ClearAllDialog()
	{
		int count = this.m_TypeList.Count;
		for (int i = 0; i < count; i++)
		{
			this.Hide(DialogType.None);
		}
		this.m_TypeList.Clear();
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// The mask click always closes the newest entry, whatever dialog is on top visually.
	/// </summary>
	private void ClickClose(UnityEngine.GameObject btn)
	{
		this.Hide(DialogType.None);
	}

	public static void SetBlur(float v = 140f)
	{
	}

	/// <summary>
	/// Show records Msg, activates the view and displays the message dialog. The text and OK action
	/// are then passed to m_Msg when it exists.
	/// </summary>
	public void ShowOne(string content, System.Action actionOK = null)
	{
		this.Show(DialogType.Msg, 0);
		if (this.m_Msg != null)
		{
			this.m_Msg.ShowOne(content, actionOK);
		}
	}

	/// <summary>
	/// Works like ShowOne with a second button. actionCancel may be null.
	/// </summary>
	public void ShowTwo(string content, System.Action actionOK, System.Action actionCancel = null)
	{
		this.Show(DialogType.Msg, 0);
		if (this.m_Msg != null)
		{
			this.m_Msg.ShowTwo(content, actionOK, actionCancel);
		}
	}

	/// <summary>
	/// Does nothing unless the bank dialog was loaded. Otherwise its gold and bank gold text is
	/// parsed with int.Parse, which throws FormatException for non-integer text, and the hall's
	/// user info is refreshed with the new values.
	/// </summary>
	public void UpdateGoldAndBankGold()
	{
		if (this.m_Bank_Main == null)
		{
			return;
		}
		Player.Instance.lUserScore = int.Parse(this.m_Bank_Main.GetGold());
		Player.Instance.lUserBank = int.Parse(this.m_Bank_Main.GetBankGold());
		if (Global.Instance.m_UI_Hall != null)
		{
			Global.Instance.m_UI_Hall.InitUserInfo();
		}
	}

	/// <summary>
	/// Marks the player's account as confirmed with 1 even when the binding dialog was never
	/// loaded. The dialog and the hall are then updated only if they exist.
	/// </summary>
	public void UpdateBind()
	{
		Player.Instance.bConfirmAccounts = 1;
		if (this.m_BindingAccount != null)
		{
			this.m_BindingAccount.UpdateFileAccountWithPass();
		}
		if (Global.Instance.m_UI_Hall != null)
		{
			Global.Instance.m_UI_Hall.InitUserInfo();
		}
	}

	/// <summary>
	/// Forwards to the password dialog only when it has been loaded.
	/// </summary>
	public void UpdatePassword()
	{
		if (this.m_UpdatePassword != null)
		{
			this.m_UpdatePassword.UpdateFilePass();
		}
	}

	/// <summary>
	/// Returns an empty string when the login dialog was never loaded, so callers cannot tell that
	/// case from an empty password field.
	/// </summary>
	public string GetChangeAccount_Pass()
	{
		if (this.m_ChangeAccount == null)
		{
			return string.Empty;
		}
		return this.m_ChangeAccount.GetPassword();
	}

	/// <summary>
	/// Same rule as GetChangeAccount_Pass: string.Empty when the login dialog does not exist.
	/// </summary>
	public string GetChangeAccount_Account()
	{
		if (this.m_ChangeAccount == null)
		{
			return string.Empty;
		}
		return this.m_ChangeAccount.GetAccount();
	}

	/// <summary>
	/// This and the Send methods below forward the request to the dialog that holds the input. They
	/// silently do nothing when that dialog was never loaded.
	/// </summary>
	public void Send_BindName()
	{
		if (this.m_BindingAccount != null)
		{
			this.m_BindingAccount.Send_UpdateUserName();
		}
	}

	public void Send_UpdateUserPassword()
	{
		if (this.m_UpdatePassword != null)
		{
			this.m_UpdatePassword.Send_UpdateLogonPass();
		}
	}

	public void Send_CreatBankPass()
	{
		if (this.m_Bank_CreatPass != null)
		{
			this.m_Bank_CreatPass.Send_UpdateBankPass();
		}
	}

	public void Send_UpdateBankPass()
	{
		if (this.m_Bank_UpdatePass != null)
		{
			this.m_Bank_UpdatePass.Send_UpdateBankPass();
		}
	}

	public void Send_UpdateBankScore()
	{
		if (this.m_Bank_Main != null)
		{
			this.m_Bank_Main.Send_UserBankOp();
		}
	}

	/// <summary>
	/// Passes the phone result to the exchange dialog only when it has been loaded.
	/// </summary>
	public void PhoneSucceed()
	{
		if (this.m_ExchangeItem != null)
		{
			this.m_ExchangeItem.PhoneSucceed();
		}
	}

	/// <summary>
	/// The sign-in refresh is forwarded only when the sign-in dialog exists.
	/// </summary>
	public void UpdateDaySign()
	{
		if (this.m_DaySign != null)
		{
			this.m_DaySign.UpdateDaySign();
		}
	}

	/// <summary>
	/// Returns string.Empty when the exchange dialog has not been loaded.
	/// </summary>
	public string GetPhone()
	{
		if (this.m_ExchangeItem == null)
		{
			return string.Empty;
		}
		return this.m_ExchangeItem.GetPhone();
	}

	/// <summary>
	/// gold is passed through unchanged to the sign-in dialog's effect. It is dropped when that
	/// dialog does not exist.
	/// </summary>
	public void ShowSignEffect(int gold)
	{
		if (this.m_DaySign != null)
		{
			this.m_DaySign.ShowSignEffect(gold);
		}
	}

	/// <summary>
	/// Hands the account string to the login dialog, if loaded.
	/// </summary>
	public void SetErrorAccount(string account)
	{
		if (this.m_ChangeAccount != null)
		{
			this.m_ChangeAccount.SetErrorAccount(account);
		}
	}

	/// <summary>
	/// Null messages are ignored. Broadcasts that arrive before the chat dialog is first shown are
	/// not stored here, so they never reach it.
	/// </summary>
	public void ReceiveBoardcast(CMD_All_GameMsg data)
	{
		if (data == null)
		{
			return;
		}
		if (this.m_ChatDialog != null)
		{
			this.m_ChatDialog.ReceiveBoardcast(data);
		}
	}

	/// <summary>
	/// Forwards the result to the QR code dialog only when it has been loaded.
	/// </summary>
	public void ReceiveRecommonGet()
	{
		if (this.m_QRcode != null)
		{
			this.m_QRcode.ReceiveGet();
		}
	}
}
