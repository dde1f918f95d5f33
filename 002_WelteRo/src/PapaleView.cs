/*
 * Runs a prize wheel of 18 cells, with three reward tables chosen by tabs. Awake finds the UI
 * children, wraps each cell in a PapaItem and subscribes to LobbyResolveData events. Init builds
 * m_AllRewardData, and ChangeType fills the cells and plays a reveal animation. UserPressStart
 * checks the cost and sends a request. ServerBackAndShow then maps the returned lucky id to a cell
 * position, and Run animates a three-phase spin that ends in RunEnd. The running and m_bShow flags
 * gate input across these steps. In auto mode RunEnd calls UserPressStart again and collects
 * results in m_AutoList until auto is switched off.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Wraps one wheel cell GameObject: its icon, its label and an overlay image whose alpha works as
/// the highlight.
/// </summary>
public class PapaItem
{
    public int Index { get; private set; }
    public bool Alive { get; private set; }
    public Text Text;
    public Image icon;
    public Image aliver;
    public GameObject obj;

    public PapaItem(GameObject body)
    {
        obj = body;
        // The cell's GameObject name must be an integer ("0" to "17" under Panel/Items), or
        // int.Parse throws.
        Index = int.Parse(body.name);
        icon = body.transform.FindChild("Image").GetComponent<Image>();
        Text = body.transform.FindChild("Image/Text").GetComponent<Text>();
        aliver = body.transform.FindChild("alive").GetComponent<Image>();
        // The overlay starts fully transparent, so the cell begins unlit.
        aliver.color = new Color(1, 1, 1, 0);
        Text.color = Color.white;
        Alive = false;
    }
    public void SetSprite(Sprite sprite)
    {
        icon.sprite = sprite;
    }
    public void SetTip(string content)
    {
        Text.text = content;
    }
    /// <summary>
    /// 点亮
    /// </summary>
    public void SetAlive()
    {
        Alive = true;
        // Flashes the overlay to full alpha and fades it back out over 0.8 seconds. The spin in
        // Run relies on this fade to leave a short trail behind the moving light.
        aliver.color = new Color(1, 1, 1, 1);
        aliver.DOColor(new Color(1, 1, 1, 0), 0.8f).OnComplete(() =>
        {
            Alive = true;
        });
    }
}
public class PapaleView : MonoBehaviour
{
    /// <summary>
    /// Set when a request is sent and cleared in RunEnd or on a server error. While set, ChangeType
    /// and CloseView are ignored and pressing start only cancels auto.
    /// </summary>
    private bool running = false;
    private List<PapaItem> itemList = new List<PapaItem>();
    private PaType paType = PaType.Normal;
    private Image toggle0_Up;
    private Image toggle1_Up;
    private Image toggle2_Up;
    private Image toggle0_Down;
    private Image toggle1_Down;
    private Image toggle2_Down;
    private Text normalTip;
    private Text bossTip;
    private Text RichTip;
    private Toggle autoButton;
    private Transform m_Icon_Start;
    private Transform m_Icon_Pause;
    private GameObject m_StartBg_0;
    private GameObject m_StartBg_1;

    /// <summary>
    /// Indexed by the integer value of paType in RunEnd and ChangeType, so it needs at least as
    /// many entries as PaType values in use.
    /// </summary>
    private List<string> tipList = new List<string>()
    {
        "啪啪以啪啪，大奖要来啦！",
        "每小时免费啪一次，试试吧！",
        "3000金币一次，来一啪吧！",
        "土豪的选择，快来啪！"
    };
    private Text tip;

    private string timer = string.Empty;
    /// <summary>
    /// Cleared during ChangeType's reveal animation. UserPressStart, AutoChanged and ChangeType
    /// ignore input until it is set again.
    /// </summary>
    private bool m_bShow = true;

    void Awake()
    {
        startImage = transform.FindChild("Start/Start").GetComponent<Image>();
        pauseImage = transform.FindChild("Start/Pause").GetComponent<Image>();
        m_StartBg_0 = transform.FindChild("Start/Bg_0").gameObject;
        m_StartBg_1 = transform.FindChild("Start/Bg_1").gameObject;
        startImage.enabled = true;
        pauseImage.enabled = false;
        tip = transform.FindChild("Panel/Center/Tip").GetComponent<Text>();
        autoButton = transform.FindChild("Auto").GetComponent<Toggle>();
        EventTriggerListener.Get(autoButton.gameObject).onClick += AutoChanged;
        normalTip = transform.FindChild("Background/1").GetComponent<Text>();

        EventTriggerListener.Get(transform.FindChild("Close").gameObject).onClick += CloseView;
        EventTriggerListener.Get(transform.FindChild("Start").gameObject).onClick += UserPressStart;
        m_Icon_Start = transform.FindChild("Start/Start");
        m_Icon_Pause = transform.FindChild("Start/Pause");

        Transform item = transform.FindChild("Panel/Items");
        // Expects exactly 18 children named by position. List index i is the cell's screen
        // position, which LuckyID maps to a reward id.
        for (int i = 0; i < 18; i++)
        {
            PapaItem paItem = new PapaItem(item.FindChild(i.ToString()).gameObject);
            itemList.Add(paItem);
        }

        toggle0_Up = transform.FindChild("Normal_Up").gameObject.GetComponent<Image>();
        toggle1_Up = transform.FindChild("Boss_Up").gameObject.GetComponent<Image>();
        toggle2_Up = transform.FindChild("SoilTrench_Up").gameObject.GetComponent<Image>();
        toggle0_Down = transform.FindChild("Normal_Down").gameObject.GetComponent<Image>();
        toggle1_Down = transform.FindChild("Boss_Down").gameObject.GetComponent<Image>();
        toggle2_Down = transform.FindChild("SoilTrench_Down").gameObject.GetComponent<Image>();

        EventTriggerListener.Get(toggle0_Up.gameObject).onClick = ChangeType;
        EventTriggerListener.Get(toggle1_Up.gameObject).onClick = ChangeType;
        EventTriggerListener.Get(toggle2_Up.gameObject).onClick = ChangeType;
        // The view stays active but is hidden by zero scale. Show sets the scale to one and
        // CloseView sets it back to zero.
        gameObject.transform.localScale = Vector3.zero;
        // These subscriptions are removed in OnDestroy.
        LobbyResolveData.Instance.LuckyPrizeEvent += ServerBackAndShow;
        LobbyResolveData.Instance.m_PapaleFreeTimeEvent += SetFreeTime;
        LobbyResolveData.Instance.m_PapaleTimeCountEvent += SetTimeCount;

        m_PanelList = transform.FindChild("RewardList").gameObject;
        EventTriggerListener.Get(m_PanelList).onClick = CloseRewardList;

        UI_Text = transform.FindChild("RewardList/Content/Text");

        running = false;
        Init();
    }
    public class PapaReward
    {
        public ProduceIconType produceType;
        public int index;
        public int count;
        public string tip;
        public string name;
        public Sprite icon;
    }
    /// <summary>
    /// Maps screen position to reward id, alternating low and high ids around the wheel. Position 0
    /// holds id 1, position 1 holds id 18, position 2 holds id 2, and so on. GetIndex gives the
    /// reverse mapping.
    /// </summary>
    int[] LuckyID = new int[18] { 1, 18, 2, 17, 3, 16, 4, 15, 5, 14, 6, 13, 7, 12, 8, 11, 9, 10 };
    Dictionary<PaType, List<PapaReward>> m_AllRewardData = new Dictionary<PaType, List<PapaReward>>();
    /// <summary>
    /// Builds an 18-entry reward list for each PaType. Every entry's count comes from countM[id -
    /// 1], so each countM array is ordered by id, not by screen position.
    /// </summary>
    void Init()
    {
        List<PapaReward> typeM = new List<PapaReward>();
        int[] countM = new int[18] { 100, 100, 200, 200, 500, 500, 800, 800, 1000, 1000, 2000, 2000, 5000, 8000, 10000, 20000, 50000, 80000 };
        for (int i = 0; i < 18; i++)
        {
            PapaReward reward = new PapaReward();
            reward.produceType = ProduceIconType.jingbi;
            reward.index = LuckyID[i];
            reward.count = countM[reward.index - 1];
            // Counts above 10000 are shown divided by 10000 with a suffix, using integer division.
            // 50000 gives "5" plus the suffix, while 10000 is not above the limit and shows as
            // "10000".
            if (reward.count > 10000)
            {
                reward.tip = (reward.count / 10000).ToString() + "万";
            }
            else
            {
                reward.tip = reward.count.ToString();
            }
            reward.name = ProduceIconData.GetNameByType(reward.produceType);
            reward.icon = Global.Instance.NumList.FindProdeuceIcon(ProduceIconType.jingbi_2);
            typeM.Add(reward);
        }
        m_AllRewardData.Add(PaType.Normal, typeM);

        typeM = new List<PapaReward>();
        countM = new int[18] { 1500, 3000, 3000, 5000, 5000, 10000, 100000, 500000, 1, 5, 5, 10, 1, 1, 1, 1, 1, 1 };
        for (int i = 0; i < 18; i++)
        {
            PapaReward reward = new PapaReward();
            reward.index = LuckyID[i];
            reward.count = countM[reward.index - 1];

            // Boss table by id: 1 to 8 jingbi, 9 to 12 jiangbei, 13 and 14 xiaolaba, 16 and 17
            // jipaiqi, and the remaining ids 15 and 18 fall to jipaiqi_3h.
            if (reward.index <= 8)
            {
                reward.produceType = ProduceIconType.jingbi;
                if (reward.count > 10000)
                {
                    reward.tip = (reward.count / 10000).ToString() + "万";
                }
                else
                {
                    reward.tip = reward.count.ToString();
                }
            }
            else if(reward.index <=12)
            {
                reward.produceType = ProduceIconType.jiangbei;
                reward.tip = reward.count.ToString() + "个";
            }
            else if(reward.index <=14)
            {
                reward.produceType = ProduceIconType.xiaolaba;
                reward.tip = reward.count.ToString() + "个";
            }
            else if (reward.index == 16 || reward.index == 17)
            {
                reward.produceType = ProduceIconType.jipaiqi;
                reward.tip = "1天";
            }
            else
            {
                reward.produceType = ProduceIconType.jipaiqi_3h;
                reward.tip = "3小时";
            }
            // jingbi rewards are drawn with the jingbi_2 icon, while the name still comes from the
            // real type.
            var showType =reward.produceType ;
            if(showType == ProduceIconType.jingbi)
            {
                showType = ProduceIconType.jingbi_2;
            }
            reward.name = ProduceIconData.GetNameByType(reward.produceType);
            reward.icon = Global.Instance.NumList.FindProdeuceIcon(showType);
            typeM.Add(reward);
        }
        m_AllRewardData.Add(PaType.Boss, typeM);

        typeM = new List<PapaReward>();
        countM = new int[18] { 10, 50, 100, 500, 1000, 5000, 10000, 3000, 5000, 100000, 500000, 1, 1, 1, 1, 1, 3,2 };
        for (int i = 0; i < 18; i++)
        {
            PapaReward reward = new PapaReward();
            reward.index = LuckyID[i];
            reward.count = countM[reward.index - 1];
            // SoilTrench table by id: 1 to 7 jiangbei, 8 to 11 jingbi, 12 vip_value, 13 and 14
            // jipaiqi, 15 jipaiqi_3h, and 16 to 18 xiaolaba.
            if(reward.index <= 7)
            {
                reward.produceType = ProduceIconType.jiangbei;
                reward.tip = reward.count + "个";
            }
            else if(reward.index <= 11)
            {
                reward.produceType = ProduceIconType.jingbi;
                if (reward.count > 10000)
                {
                    reward.tip = (reward.count / 10000).ToString() + "万";
                }
                else
                {
                    reward.tip = reward.count.ToString();
                }
            }
            else if(reward.index == 12)
            {
                reward.produceType = ProduceIconType.vip_value;
                reward.tip = "1点";
            }
            else if(reward.index <=14)
            {
                reward.produceType = ProduceIconType.jipaiqi;
                reward.tip = "1天";
            }
            else if(reward.index ==15)
            {
                reward.produceType = ProduceIconType.jipaiqi_3h;
                reward.tip = "3小时";
            }
            else 
            {
                reward.produceType = ProduceIconType.xiaolaba;
                reward.tip = reward.count + "个";
            }

            var showType = reward.produceType;
            if (showType == ProduceIconType.jingbi)
            {
                showType = ProduceIconType.jingbi_2;
            }
            reward.name = ProduceIconData.GetNameByType(reward.produceType);
            reward.icon = Global.Instance.NumList.FindProdeuceIcon(showType);
            typeM.Add(reward);
        }
        m_AllRewardData.Add(PaType.SoilTrench, typeM);
    }
    /// <summary>
    /// Turns a reward id into its screen position by a linear search of LuckyID. An id of 5 returns
    /// 8. Out-of-range or unknown ids return 0, so the spin then stops on the first cell.
    /// </summary>
    int GetIndex(int id)
    {
        if(id > LuckyID.Length || id < 0)
        {
            return 0;
        }
        for (int i = 0; i < LuckyID.Length; i++)
        {
            if (LuckyID[i] == id)
            {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns null when the type has no table or no entry has this id. Callers check for null
    /// before using the result.
    /// </summary>
    PapaReward FindReward(PaType type, int index)
    {
        if (!m_AllRewardData.ContainsKey(type))
        {
            return null;
        }
        foreach (var t in m_AllRewardData[type])
        {
            if (t.index == index)
            {
                return t;
            }
        }
        return null;
    }
    private GameObject m_PanelList;
    Transform UI_Text;
    void CloseRewardList(GameObject btn)
    {
        m_PanelList.SetActive(false);
    }
    /// <summary>
    /// Changes only the start and pause icons while a spin is running. Turning auto on mid-spin
    /// clears m_AutoList, so a new auto session starts with an empty result list.
    /// </summary>
    void AutoChanged(GameObject go)
    {
        if (!m_bShow)
            return;
        Global.Instance.PlaySound(SoundType.Sound_papa_auto);
        if (!autoButton.isOn && running)
        {
            pauseImage.enabled = false;
            startImage.enabled = true;
        }
        if(running && autoButton.isOn)
        {
            pauseImage.enabled = true;
            startImage.enabled = false;
            m_AutoList.Clear();
        }
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
        m_bShow = true;
        // Selects the SoilTrench tab by passing its Up image, since ChangeType switches on the
        // GameObject name.
        ChangeType(toggle2_Up.gameObject);
        OnSetPaPaItem();
        gameObject.transform.localScale = Vector3.one;
        m_AutoList.Clear();
        m_PanelList.SetActive(false);
        // With a positive FreeLuckyTime the Normal label shows a countdown. Otherwise it shows the
        // free text that CanPressStart looks for.
        if (Player.Instance.FreeLuckyTime > 0)
        {
            SetTimeCount(Player.Instance.FreeLuckyTime);
        }
        else
        {
            SetFreeTime();
        }
        LobbyResolveData.Instance.ReCalPapaleFreeTime(1);
    }
    Image startImage;
    Image pauseImage;
    /// <summary>
    /// Pressing during a spin only cancels auto mode, and the current spin still finishes.
    /// Otherwise the method checks the free state or balance, records the cost in Player and sends
    /// the request.
    /// </summary>
    void UserPressStart(GameObject go)
    {
        if(!m_bShow)
            return;
        if(running)
        {
            if(autoButton.isOn)
            {
                pauseImage.enabled = false;
                startImage.enabled = true;
                autoButton.isOn = false;
                // Keeps the button drawn pressed, because the spin is still running.
                OnChangePressState(false);
            }
            return;
        }
        Global.Instance.PlaySound(SoundType.Sound_papa_start);
        if (!CanPressStart())
            return;
        if (!running)
        {
            // SoilTrench needs at least 1 of m_RmbNum and Boss needs 3000 lUserScore. On failure a
            // two-button dialog offers GotoShop.
            if (paType == PaType.SoilTrench && Player.Instance.m_RmbNum < 1)
            {
                running = false;
                Global.Instance.Dialog.ShowTwo("元宝不足，快到商城购买再来啪大奖吧", GotoShop);
                return;
            }

            if (paType == PaType.Boss && Player.Instance.lUserScore < 3000)
            {
                running = false;
                Global.Instance.Dialog.ShowTwo("金币不足，快到商城购买再来啪大奖吧", GotoShop);
                return;
            }

            // Normal can run only for free, so it stops while a countdown is pending.
            if (paType == PaType.Normal && Player.Instance.FreeLuckyTime > 0)
            {
                return;
            }

            Player.Instance.LuckyPayGold = 0;
            Player.Instance.LuckyPayIngot = 0;
            if (paType == PaType.Boss)
            {
                Player.Instance.LuckyPayGold = 3000;
            }
            else if (paType == PaType.SoilTrench)
            {
                Player.Instance.LuckyPayIngot = 1;
            }

            Player.Instance.LuckyPrizeType = (int)paType;
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].aliver.color = new Color(1, 1, 1, 0);
                itemList[i].Text.color = Color.white;
            }
            // Set before sending, so repeated presses are blocked until ServerBackAndShow reports
            // an error or RunEnd finishes.
            running = true;
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.LuckyPrize);
            OnChangePressState(false);
        }
    }
    void GotoShop()
    {
        CloseView(null);
        Global.Instance.m_UI_Hall.m_Main.ClickPay(null);
    }
    /// <summary>
    /// A dwReturn of 0 means success. In auto mode a coloured result line is queued in m_AutoList
    /// and no popup reward is kept. In manual mode the reward is stored in m_CurReward for RunEnd
    /// to show. Any other dwReturn resets the button and shows szErrorDescribe.
    /// </summary>
    void ServerBackAndShow(CMD_GR_ReturnLuckyPrize prize)
    {
        if (prize.dwReturn == 0)
        {
            var temp = FindReward(paType, prize.dwLuckyID);
            if (temp != null)
            {
                Debug.Log("dwLuckyID = " + prize.dwLuckyID + " temp.index" + temp.index +
                    " temp.count = " + temp.count + " temp.name" + temp.name);
            }
            else
            {
                Debug.LogError("dwLuckyID = " + prize.dwLuckyID );
            }
            if (autoButton.isOn)
            {
                //恭喜你，获得奖励: 
                if (temp != null)
                {
                    string des = Define.GetText_Color("恭喜你，获得奖励: ", "76FFDE",26);
                    if(temp.produceType == ProduceIconType.jingbi)
                    {
                        des += Define.GetText_Color(temp.name + "x" + temp.count, "F4EF4B",26);
                    }
                    else
                    {
                        des += Define.GetText_Color(temp.name + "x" + temp.count, "EC04E6",26);
                    }
                    m_AutoList.Add(des);
                }
                m_CurReward = null;
            }
            else
            {
                m_CurReward = temp;
            }

            // The server returns a reward id, and Run needs a screen position, so GetIndex
            // converts between them.
            int index = GetIndex(prize.dwLuckyID);
            running = true;
            Run(index);

            if (prize.dwType > 0 && autoButton.isOn)
            {
                pauseImage.enabled = true;
                startImage.enabled = false;
            }
        }
        else
        {
            running = false;
            OnChangePressState(true);
            Global.Instance.Dialog.ShowOne(prize.szErrorDescribe);
        }
    }
    /// <summary>
    /// Shows the raised background with icons at y 13 when bUp is true. Otherwise it shows the
    /// pressed background with icons lowered to y 10.
    /// </summary>
    void OnChangePressState(bool bUp)
    {
        float yy = 13;
        if (bUp)
        {
            m_StartBg_0.SetActive(true);
            m_StartBg_1.SetActive(false);
        }
        else
        {
            m_StartBg_0.SetActive(false);
            m_StartBg_1.SetActive(true);
            yy = 10;
        }
        m_Icon_Start.localPosition = new Vector3(0, yy, 0);
        m_Icon_Pause.localPosition = new Vector3(0, yy, 0);
    }
    /// <summary>
    /// Chains three repeating timers that share curIndex: a fast phase at 0.1s, a middle phase at
    /// 0.05s and a slow phase at 0.1s. Each phase starts from the previous one's last tick. Each
    /// tick lights the next cell, modulo 18.
    /// </summary>
    private void Run(int destination)
    {
        Global.Instance.PlaySound(SoundType.Sound_papa_run);
        int curIndex = -1;
        // Unity's integer Random.Range excludes the maximum, so fastCount is 5 to 9 and slowCount
        // is 5 to 7.
        int fastCount = Random.Range(5, 10);

        TimerManager.AddTimer(0.1f, (fastIndex) =>
         {
             curIndex++;
             itemList[curIndex % 18].SetAlive();
             if (fastIndex == fastCount)
             {
                 int slowCount = Random.Range(5, 8);
                 int UniformCount = 0;
                 // Both branches make fast + uniform + slow equal 54 + destination, which is three
                 // laps plus the target. The else branch only moves one step from the middle phase
                 // to the slow phase. With destination 10, fast 7 and slow 6: uniform = 54 - 7 + 4
                 // - 1 = 50 and slow becomes 7, so 7 + 50 + 7 = 64.
                 if (destination - slowCount <= 0)
                 {
                     UniformCount = 54 - fastCount + (destination - slowCount);
                 }
                 else
                 {
                     UniformCount = 54 - fastCount + (destination - slowCount) - 1;
                     slowCount = slowCount + 1;
                 }
                 TimerManager.AddTimer(0.05f, (middleCount) =>
                 {
                     curIndex++;
                     itemList[curIndex % 18].SetAlive();
                     if (middleCount == UniformCount)
                     {
                         TimerManager.AddTimer(0.1f, (slowIndex) =>
                         {
                             curIndex++;
                             itemList[curIndex % 18].SetAlive();
                             if (slowIndex == slowCount)
                             {
                                 // Stops the target cell's fade and forces it fully lit with red
                                 // text, whatever cell the last tick reached.
                                 itemList[destination % 18].aliver.DOKill();
                                 itemList[destination % 18].aliver.color = new Color(1, 1, 1, 1);
                                 itemList[destination % 18].Text.color = Color.red;
                                 RunEnd(itemList[destination % 18]);
                             }
                         }, slowCount);
                     }
                 }, UniformCount);
             }
         }, fastCount);
    }
    /// <summary>
    /// After 2 seconds the method clears the highlight, releases running and refreshes user info.
    /// In auto mode on a paid tab it starts the next spin. Otherwise it shows the kept reward
    /// effect and the collected auto results, then restarts the Normal countdown.
    /// </summary>
    void RunEnd(PapaItem item)
    {
        tip.text = tipList[(int)paType];
        TimerManager.AddTimer(2, (count) =>
         {
             item.aliver.color = new Color(1, 1, 1, 0);
             item.Text.color = Color.white;
             running = false;
             Global.Instance.m_UI_Hall.InitUserInfo();
             // pauseImage is enabled only while auto is active, so this condition chains auto
             // spins. running is already false here, so UserPressStart takes the start path.
             if (paType != PaType.Normal && autoButton.isOn && pauseImage.enabled)
             {
                 UserPressStart(gameObject);
             }
             if (!autoButton.isOn)
             {
                 OnChangePressState(true);
                 if (m_CurReward != null)
                 {
                     List<ProduceIconData> listData = new List<ProduceIconData>();
                     ProduceIconData temp = new ProduceIconData(m_CurReward.produceType, m_CurReward.count);
                     listData.Add(temp);
                     // The reward type chooses the ShopType passed to ShwoGoldEffect. jingbi maps
                     // to Gold, jiangbei to Exchange and yuanbao to Rmb, and any other type falls
                     // back to BuyProp.
                     Global.Instance.NumList.ShowRewardEffect(transform.parent, listData, () =>
                     {
                         ShopType type = ShopType.BuyProp;
                         if (m_CurReward.produceType == ProduceIconType.jingbi)
                         {
                             type = ShopType.Gold;
                         }
                        else if(m_CurReward.produceType == ProduceIconType.jiangbei)
                         {
                             type = ShopType.Exchange;
                         }
                        else if(m_CurReward.produceType == ProduceIconType.yuanbao)
                         {
                             type = ShopType.Rmb;
                         }
                         Global.Instance.m_UI_Hall.m_Main.ShwoGoldEffect(type);
                     });
                 }
                // Results queued during auto spins are shown only once auto is off. The panel's
                // text height is fitted to the text plus 20.
                if (m_AutoList.Count > 0)
                {
                    string des = string.Empty;
                    foreach (var item2 in m_AutoList)
                    {
                        des += item2 + "\n";
                    }
                    m_PanelList.SetActive(true);
                    Text t = UI_Text.GetComponent<Text>();
                    t.text = des;
                    Vector2 vec = new Vector2(500, t.preferredHeight + 20);
                    UI_Text.GetComponent<RectTransform>().sizeDelta = vec;
                }
                Global.Instance.PlaySound(SoundType.Sound_papa_end);
                Global.Instance.m_UI_Hall.InitUserInfo();
                m_AutoList.Clear();
                LobbyResolveData.Instance.RequestFreeScore();
                // After a free Normal run, FreeLuckyTime is set to 3600 so the next press waits
                // for the countdown.
                if (paType == PaType.Normal && Player.Instance.FreeLuckyTime <= 0)
                {
                    Player.Instance.FreeLuckyTime = 3600;
                    LobbyResolveData.Instance.ReCalPapaleFreeTime(1);
                }
             }
         }, 1);
    }
    /// <summary>
    /// Cell i shows the reward whose id is LuckyID[i] in the current paType table.
    /// </summary>
    void OnSetPaPaItem()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            var reward = FindReward(paType, LuckyID[i]);
            if (reward != null)
            {
                itemList[i].SetTip(reward.tip);
                itemList[i].SetSprite(reward.icon);
            }
        }
    }
    /// <summary>
    /// The tab is chosen by the clicked object's name, and an unknown name keeps the current type.
    /// Only the Up image of each unselected tab is shown, and the auto toggle is hidden on Normal.
    /// </summary>
    void ChangeType(GameObject go)
    {
        if (running)
            return;
        if (!m_bShow)
            return;
        Global.Instance.PlaySound(SoundType.Sound_papa_page);
        switch (go.name)
        {
            case "Normal_Up":
                paType = PaType.Normal;
                break;
            case "Boss_Up":
                paType = PaType.Boss;
                break;
            case "SoilTrench_Up":
                paType = PaType.SoilTrench;
                break;
            default:
                break;
        }
        if (!running)
        {
            tip.text = tipList[(int)paType];
        }
        autoButton.gameObject.SetActive(!(paType == PaType.Normal));
        toggle0_Up.gameObject.SetActive(!(PaType.Normal == paType));
        toggle0_Down.gameObject.SetActive((PaType.Normal == paType));
        toggle1_Up.gameObject.SetActive(!(PaType.Boss == paType));
        toggle1_Down.gameObject.SetActive((PaType.Boss == paType));
        toggle2_Up.gameObject.SetActive(!(PaType.SoilTrench == paType));
        toggle2_Down.gameObject.SetActive((PaType.SoilTrench == paType));
        OnSetPaPaItem();
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].obj.SetActive(false);
        }

        // Reveal animation: the method hides all cells, then one timer lights one cell per 0.05s
        // tick and unlights the one before it. The 19th tick only unlights cell 17, after which
        // the timer is removed and input is re-enabled.
        m_bShow = false;
        int allTime = 19;
        int index = 0;
        timer = TimerManager.AddTimer(0.05f, (count) =>
         {
             if (index >= 0 && index < itemList.Count)
             {
                 itemList[index].obj.SetActive(true);
                 itemList[index].aliver.color = new Color(1, 1, 1, 1);
             }
             if (index - 1 >= 0 && index - 1 < itemList.Count)
             {
                 itemList[index - 1].aliver.color = new Color(1, 1, 1, 0);
             }
             ++index;
             if (count >= allTime)
             {
                 allTime = 0;
                 TimerManager.RemoveTimer(timer);
                 m_bShow = true;
             }
         }, allTime);
    }

    /// <summary>
    /// Refuses to close during a spin. It resets auto and the icons, then hides the view by zero
    /// scale.
    /// </summary>
    void CloseView(GameObject go)
    {
        if (running)
            return;
        pauseImage.enabled = false;
        startImage.enabled = true;
        autoButton.isOn = false;
        TimerManager.RemoveTimer(freeCountdownTimer);
        gameObject.transform.localScale = Vector3.zero;
        LobbyResolveData.Instance.ReCalPapaleFreeTime(60);
    }
    /// <summary>
    /// Same reset as CloseView, but without the running check and without the ReCalPapaleFreeTime
    /// call.
    /// </summary>
    public void OnClosePaPa()
    {
        pauseImage.enabled = false;
        startImage.enabled = true;
        autoButton.isOn = false;
        TimerManager.RemoveTimer(freeCountdownTimer);
        gameObject.transform.localScale = Vector3.zero;
    }
    void OnDestroy()
    {
        running = false;
        LobbyResolveData.Instance.LuckyPrizeEvent -= ServerBackAndShow;
        LobbyResolveData.Instance.m_PapaleFreeTimeEvent -= SetFreeTime;
        LobbyResolveData.Instance.m_PapaleTimeCountEvent -= SetTimeCount;
    }
    private string freeCountdownTimer;
    /// <summary>
    /// For Normal, the label text doubles as the free state: only the exact text written by
    /// SetFreeTime allows a press. Boss and SoilTrench are checked in UserPressStart instead.
    /// </summary>
    bool CanPressStart()
    {
        bool bFasle = true;
        switch (paType)
        {
            case PaType.Normal:
                bFasle = normalTip.text == "免费";
                break;
            case PaType.Boss:
                break;
            case PaType.SoilTrench:
                break;
        }
        return bFasle;
    }

    /// <summary>
    /// Called from m_PapaleFreeTimeEvent and from Show, and it sets the text CanPressStart compares
    /// against.
    /// </summary>
    public void SetFreeTime()
    {
        if (normalTip != null)
        {
            normalTip.text = "免费";
        }
    }
    /// <summary>
    /// Called from m_PapaleTimeCountEvent and from Show. It replaces the free text with a
    /// countdown, which blocks Normal presses.
    /// </summary>
    public void SetTimeCount(int count)
    {
        if (normalTip != null)
        {
            normalTip.text = MathExtend.FormatTime(count);
        }
    }

    /// <summary>
    /// Set only in manual mode, and RunEnd shows it as a reward effect.
    /// </summary>
    private PapaReward m_CurReward;
    private List<string> m_AutoList = new List<string>();
}
