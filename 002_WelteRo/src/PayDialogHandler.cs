/*
 * Builds and runs a shop panel with five tabs: top-up packages, gold bought with yuanbao, prize
 * exchange paid in trophies, props (small broadcasts and card recorders) and room cards. Awake
 * caches the child objects, wires the tab buttons and hides the panel. Show activates it, builds
 * the item grid once through InitItem and AddItem, then selects a tab through ClickBtn. Each
 * cloned item carries a BaseValue holding its code or price, and a click handler for each category
 * reads it, checks balances and passes the request to the network manager, a dialog or the
 * platform purchase call. ShowPayEffect and ShowGoldEffect play two-second particle effects aimed
 * at item icons that AddItem recorded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class PayDialogHandler : MonoBehaviour
{
    //暂时必须写死
    private List<string> m_Rmb_Title = new List<string>()
    {
        "6元宝",
        "30元宝",
        "68元宝",
        "128元宝",
        "328元宝",
        "648元宝"
    };

    /// <summary>
    /// Display prices for the top-up items, read by item id 0..5 together with the title list; an
    /// id past the end leaves the template text unchanged.
    /// </summary>
    private List<string> m_Rmb_Value = new List<string>()
    {
        "RMB:6元",
        "RMB:30元",
        "RMB:68元",
        "RMB:128元",
        "RMB:328元",
        "RMB:648元"
    };

    /// <summary>
    /// Gold package titles, indexed by the same id as m_Gold_Value and m_Gold_Rmb.
    /// </summary>
    private List<string> m_Gold_Title = new List<string>()
    {
        "5万金币",
        "20万金币",
        "50万金币",
        "100万金币",
        "200万金币",
        "400万金币",
    };

    private List<string> m_Gold_Value = new List<string>()
    {
        "需要:5",
        "需要:20",
        "需要:50",
        "需要:100",
        "需要:200",
        "需要:400"
    };

    /// <summary>
    /// Yuanbao cost of each gold package, matching the amounts shown in m_Gold_Value. AddItem
    /// stores it as BaseInt, and OnClickBuyGold compares it with the balance and also sends it as
    /// the current exchange id.
    /// </summary>
    private List<int> m_Gold_Rmb = new List<int>()
    {
        5,
        20,
        50,
        100,
        200,
        400
    };

    /// <summary>
    /// Entries 0 and 1 are phone credit; InitItem skips them under the SK and BJ rules by starting
    /// the exchange codes at 202.
    /// </summary>
    private List<string> m_Exchange_Title = new List<string>()
    {
        "10元话费",
        "50元话费",
        "1000金币",
        "11000金币",
        "12万金币"
    };

    private List<string> m_Exchange_Value = new List<string>()
    {
        "需要:1000",
        "需要:5000",
        "需要:10",
        "需要:100",
        "需要:1000"
    };

    /// <summary>
    /// Trophy cost of each exchange entry, stored as BaseLong and compared with
    /// Player.Instance.m_ExchangeNum before exchanging.
    /// </summary>
    private List<int> m_Exchange_Num = new List<int>()
    {
        1000,
        5000,
        10,
        100,
        1000
    };

    private List<string> m_RoomCard_Title = new List<string>()
    {
        "4房卡",
        "6房卡",
        "14房卡",
        "84房卡",
        "164房卡",
        "324房卡"
    };

    /// <summary>
    /// Room card prices, paired by id with m_RoomCard_Title.
    /// </summary>
    private List<string> m_RoomCard_Value = new List<string>()
    {
        "RMB:12元",
        "RMB:18元",
        "RMB:40元",
        "RMB:168元",
        "RMB:328元",
        "RMB:648元"
    };

    /// <summary>
    /// Filled only by InitRoomCardImageList callbacks.
    /// </summary>
    private List<Sprite> m_RoomCard_Image = new List<Sprite>();

    private Transform m_Parent_Glod;
    private Transform m_Parent_Rmb;
    private Transform m_Parent_Exchange;
    private Transform buyProp;
    private Transform m_BtnList;
    private Transform m_Parent_RoomCard;

    private GameObject m_Item;

    /// <summary>
    /// Every clone that AddItem creates, kept so OnDestroy can remove them.
    /// </summary>
    private List<GameObject> m_CopyList = new List<GameObject>();

    private GameObject checkHistorayButton;
    private HistorayPanelView historayPanel;
    private PayView payView;
    /// <summary>
    /// Set from the clicked gold item's name (0..5) and read later by ShowGoldEffect to pick the
    /// icon and the effect size.
    /// </summary>
    private int m_iCurrentPayItem;//保存上一次点击的地方
    private GameObject txtVipTip;

    private Sprite m_Props;

    private GameObject RmbEffect;
    private GameObject GoldEffect;
    /// <summary>
    /// Icons are appended in build order, and InitItem builds only once, so list position equals
    /// item id; ShowPayEffect and ShowGoldEffect index these lists directly.
    /// </summary>
    private List<GameObject> RmbIconList = new List<GameObject>();
    private List<GameObject> GoldIconList = new List<GameObject>();
    /// <summary>
    /// Caches children, hooks all five tabs to ClickBtn and leaves the panel, history panel, VIP
    /// tip and item template inactive until Show is called.
    /// </summary>
    private void Awake()
    {
        //初始化特效
        RmbEffect = transform.FindChild("AddRmbEffect").gameObject;
        GoldEffect = transform.FindChild("AddGoldEffect").gameObject;
        RmbEffect.SetActive(false);
        GoldEffect.SetActive(false);

        var content = transform.FindChild("Content ");
        var mask = Assist.GetComponentForce<MyMask>(content.gameObject);
        mask.showMaskGraphic = true;
        // The mask component stays disabled, so the content area is not clipped by it.
        mask.enabled = false;
        m_Parent_Glod = transform.FindChild("Content /GoldList");
        m_Parent_Rmb = transform.FindChild("Content /RmbList");
        buyProp = transform.FindChild("Content /PropList");
        m_Parent_Exchange = transform.FindChild("Content /ExchangeList");
        m_Parent_RoomCard = transform.FindChild("Content /RoomCardList");
        txtVipTip = content.FindChild("txt_VipTip").gameObject;
        m_BtnList = transform.FindChild("BtnList");
        var btn0 = transform.FindChild("BtnList/Btn_0");
        var btn1 = transform.FindChild("BtnList/Btn_1");
        var btn2 = transform.FindChild("BtnList/Btn_2");
        var btn3 = transform.FindChild("BtnList/Btn_3");
        var btn4 = transform.FindChild("BtnList/Btn_4");
        EventTriggerListener.Get(btn0.gameObject).onClick = ClickBtn;
        EventTriggerListener.Get(btn1.gameObject).onClick = ClickBtn;
        EventTriggerListener.Get(btn2.gameObject).onClick = ClickBtn;
        EventTriggerListener.Get(btn3.gameObject).onClick = ClickBtn;
        EventTriggerListener.Get(btn4.gameObject).onClick = ClickBtn;
        historayPanel = Assist.GetComponentForce<HistorayPanelView>(transform.FindChild("Historay").gameObject);
        checkHistorayButton = transform.FindChild("CheckHistoray").gameObject;
        // The history panel opens on press (onDown), not on click like the tabs.
        EventTriggerListener.Get(transform.FindChild("CheckHistoray").gameObject).onDown = delegate (GameObject go)
        {
            if (historayPanel != null)
            {
                historayPanel.Show(true);
            }
        };
        payView = transform.FindChild("PayView").GetComponent<PayView>();

        historayPanel.gameObject.SetActive(false);

        // The panel starts hidden; Show is what activates it.
        gameObject.SetActive(false);
        txtVipTip.SetActive(false);

        // The template stays inactive; AddItem clones it and activates each clone.
        m_Item = transform.FindChild("PayItem").gameObject;
        m_Item.SetActive(false);
    }

    /// <summary>
    /// Requests four room card sprites. Each non-null result is appended when its callback runs, so
    /// list order follows callback order rather than request order.
    /// </summary>
    private void InitRoomCardImageList()
    {
        Loader.Instance.LoadRealSprite("Common", "Roomcard/oneroomcard", t =>
        {
            if (t != null)
            {
                m_RoomCard_Image.Add(t);
            }

        });

        Loader.Instance.LoadRealSprite("Common", "Roomcard/threeroomcard", t =>
        {
            if (t != null)
            {
                m_RoomCard_Image.Add(t);
            }

        });
        Loader.Instance.LoadRealSprite("Common", "Roomcard/moreroomcard", t =>
        {
            if (t != null)
            {
                m_RoomCard_Image.Add(t);
            }

        });
        Loader.Instance.LoadRealSprite("Common", "Roomcard/maxroomcard", t =>
        {
            if (t != null)
            {
                m_RoomCard_Image.Add(t);
            }

        });
    }

    private void InitItem()
    {
        // A populated Rmb list means the grid was already built, so repeated Show calls do not
        // duplicate items.
        if (m_Parent_Rmb.childCount > 0)
        {
            return;
        }
        // Codes use hundreds for the category and units for the id: 0..5 top-up, 100..105 gold,
        // 200..204 exchange, 300..302 broadcasts, 400..402 recorders, 500..505 room cards.
        for (int i = 0; i < 6; i++)
        {
            AddItem(m_Parent_Rmb, ShopType.Rmb, i);
        }
        for (int i = 100; i < 106; i++)
        {
            AddItem(m_Parent_Glod, ShopType.Gold, i);
        }


        //自贡或北京红中麻将商城兑换
        int exchangeStart = 200;
        // Under the SK or BJ rule only codes 202..204 are built, giving three exchange items
        // instead of five.
        if (Define.m_RuleID == Define.m_SceneID_SK || Define.m_RuleID == Define.m_SceneID_BJ)
        {
            exchangeStart = 202;
        }
        for (int i = exchangeStart; i < 205; i++)
        {
            AddItem(m_Parent_Exchange, ShopType.Exchange, i);
        }

        // Broadcasts and card recorders share the prop list and both reuse the names 0..2; each
        // handler is bound per item, so the names do not clash.
        for (int i = 300; i < 303; i++)
        {
            AddItem(buyProp, ShopType.LittleBroadcast, i);
        }

        for (int i = 400; i < 403; i++)
        {
            AddItem(buyProp, ShopType.CardRecordor, i);
        }

        for (int i = 500; i < 506; i++)
        {
            AddItem(m_Parent_RoomCard, ShopType.RoomCard, i);
        }

        // Fetches the prop catalogue early so that BuyLittleBroadcast and BuyCardRecorder have
        // data when clicked.
        if (LobbyResolveData.Instance.GamePropList.Count < 1)
        {
            print("Get Prop List --------------------------------------------------- \n");
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.GetPropList);
        }
    }

    /// <summary>
    /// Clones the template under parent, fills its text, icon and click handler for the given
    /// category, and stores the values the handler needs in a BaseValue.
    /// </summary>
    private void AddItem(Transform parent, ShopType type, int i)
    {
        // Only the last two digits matter from here: code 503 gives id 3. The clone is named after
        // id, and the handlers read that name back.
        int id = i % 100;

        GameObject content = Instantiate(m_Item);
        content.SetActive(true);
        content.transform.SetParent(parent);
        content.transform.localScale = new Vector3(1, 1, 1);
        content.transform.localPosition = Vector3.zero;
        content.name = id.ToString();
        m_CopyList.Add(content);

        BaseValue bv = content.AddComponent<BaseValue>();

        Image icon = content.transform.FindChild("Image_Glod").GetComponent<Image>();
        GameObject zuanshi = content.transform.FindChild("T_Rmb").gameObject;
        GameObject jiangbei = content.transform.FindChild("T_Exchange").gameObject;
        GameObject disobj = content.transform.FindChild("Image_Discount").gameObject;

        Text GlodVlaue = content.transform.FindChild("Glod").GetComponent<Text>();
        Text Title = content.transform.FindChild("Title").GetComponent<Text>();

        jiangbei.SetActive(false);
        zuanshi.SetActive(false);

        // index is the icon sprite key passed to FindShop or FindRoomCard; each category offsets
        // it into its own key range.
        int index = id;
        if (type == ShopType.Rmb)
        {
            // Top-up icons use keys 10..15, the same keys ShowPayEffect uses for its icon.
            index += 10;
            if (id < m_Rmb_Value.Count)
            {
                GlodVlaue.text = m_Rmb_Value[id];
            }

            if (id < m_Rmb_Title.Count)
            {
                Title.text = m_Rmb_Title[id];
            }


            EventTriggerListener.Get(content).onClick = OnClickPayItem;
            // BaseInt holds code 0..5, which OnClickPayItem casts to BuyType.
            bv.BaseInt = i;

            GameObject g = icon.gameObject;
            RmbIconList.Add(g);
            //折扣标签
            disobj.SetActive(false);
        }
        else if (type == ShopType.RoomCard)
        {
            // Room card keys run 1..6 and are remapped below.
            index++;
            if (id < m_RoomCard_Value.Count)
            {
                GlodVlaue.text = m_RoomCard_Value[id];
            }

            if (id < m_RoomCard_Title.Count)
            {
                Title.text = m_RoomCard_Title[id];
            }

            EventTriggerListener.Get(content).onClick = OnClickBuyRoomCard;
            // BaseInt holds code 500..505, which OnClickBuyRoomCard casts to BuyType.
            bv.BaseInt = i;

            //折扣标签
            disobj.SetActive(false);
        }
        else if (type == ShopType.Gold)
        {
            // Shows the yuanbao marker because gold is paid for in yuanbao.
            zuanshi.SetActive(true);
            if (id < m_Gold_Value.Count)
            {
                GlodVlaue.text = m_Gold_Value[id];
            }
            if (id < m_Gold_Title.Count)
            {
                Title.text = m_Gold_Title[id];
            }

            EventTriggerListener.Get(content).onClick = OnClickBuyGold;
            // Unlike the other categories, BaseInt holds the price, not the code: id 1 stores 20.
            bv.BaseInt = m_Gold_Rmb[id];
            GameObject g = icon.gameObject;
            GoldIconList.Add(g);
            //折扣标签
            if (Define.m_RuleID != Define.m_SceneID_SK && Define.m_RuleID != Define.m_SceneID_BJ)
            {
                // The discount tag is shown on gold items except under the SK and BJ rules.
                disobj.SetActive(true);
            }
            else
            {
                disobj.SetActive(false);
            }
        }
        else if (type == ShopType.Exchange)
        {
            // Exchange icons use keys 20..24.
            index += 20;
            jiangbei.SetActive(true);
            if (id < m_Exchange_Value.Count)
            {
                GlodVlaue.text = m_Exchange_Value[id];
            }

            if (id < m_Exchange_Title.Count)
            {
                Title.text = m_Exchange_Title[id];
            }

            EventTriggerListener.Get(content).onClick = OnClickExchange;
            bv.BaseInt = i;
            // BaseInt keeps the code 200..204 used by OnClickExchange; BaseLong keeps the trophy
            // cost, e.g. 10 for code 202.
            bv.BaseLong = m_Exchange_Num[id];
            //折扣标签
            disobj.SetActive(false);
        }
        else if (type == ShopType.LittleBroadcast)
        {
            index = 30;
            // Code 300 gives 2, 301 gives 12, and any other code gives 50, matching the counts
            // BuyLittleBroadcast looks up.
            Title.text = "小喇叭" + ((i == 300) ? "2个" : ((i == 301) ? "12个" : "50个"));
            zuanshi.SetActive(true);
            GlodVlaue.text = ((i == 300) ? "需要：1" : ((i == 301) ? "需要：5" : "需要：20"));

            EventTriggerListener.Get(content).onClick = BuyLittleBroadcast;
            //折扣标签
            disobj.SetActive(false);
        }
        else if (type == ShopType.CardRecordor)
        {
            index = 40;
            // Code 400 gives three hours, 401 one day, and any other code seven days.
            Title.text = "记牌器" + ((i == 400) ? "3小时" : ((i == 401) ? "1天" : "7天"));
            zuanshi.SetActive(true);
            GlodVlaue.text = ((i == 400) ? "需要：1" : ((i == 401) ? "需要：2" : "需要：10"));

            EventTriggerListener.Get(content).onClick = BuyCardRecorder;
            //折扣标签
            disobj.SetActive(false);
        }

        // Non-room-card items use the key directly; every broadcast shares key 30 and every
        // recorder shares key 40.
        if (type != ShopType.RoomCard)
        {
            icon.overrideSprite = Global.Instance.NumList.FindShop(index);
            icon.SetNativeSize();
        }
        else
        {
            // Room card keys 1..3 map to themselves, keys 4 and 5 share sprite 3, and key 6 uses
            // sprite 4; for example id 5 gives key 6 and so sprite 4.
            if (index < 4)
            {
                icon.overrideSprite = Global.Instance.NumList.FindRoomCard(index);
            }
            else if (index >= 4 && index <= 5)
            {
                icon.overrideSprite = Global.Instance.NumList.FindRoomCard(3);
            }
            else
            {
                icon.overrideSprite = Global.Instance.NumList.FindRoomCard(4);
            }

            icon.SetNativeSize();
        }
    }

    /// <summary>
    /// Buys a card recorder by locating its catalogue entry among props with wPropsID 14 and
    /// sending that entry's wID as the current prop id.
    /// </summary>
    private void BuyCardRecorder(GameObject go)
    {
        // Item "0" maps to wID 7, "1" to 8, and anything else to 9.
        int type = (go.name == "0") ? 7 : ((go.name == "1") ? 8 : 9);
        List<DBR_GR_GameProps> list = LobbyResolveData.Instance.GamePropList;
        // With no catalogue this only requests it and returns without buying, so the player has to
        // click again once the data arrives.
        if (list.Count < 1)
        {
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.GetPropList);
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].wPropsID == 14)
                {
                    if (list[i].wID == type)
                    {
                        // The first matching entry decides the purchase; if no entry matches, the
                        // click does nothing.
                        if (Player.Instance.m_RmbNum < list[i].dwPropsPrize)
                        {
                            Global.Instance.m_UI_Hall.ShowNotice("元宝不足!");
                            return;
                        }
                        else
                        {
                            LobbyResolveData.Instance.CurPropID = list[i].wID;
                            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.BuyGameProp);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Buys a small broadcast pack by matching dwPropsCount (2, 12 or 50) among props with wPropsID
    /// 5, checking the yuanbao balance, then sending BuyGameProp with the entry's wID.
    /// </summary>
    private void BuyLittleBroadcast(GameObject go)
    {
        List<DBR_GR_GameProps> list = LobbyResolveData.Instance.GamePropList;
        int type = (go.name == "0") ? 2 : ((go.name == "1") ? 12 : 50);
        if (list.Count < 1)
        {
            Global.Instance.Dialog.ShowOne("未取得数据，买" + type + "个小喇叭", null);
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.GetPropList);
        }
        else
        {
            Debug.Log("购买小喇叭道具：" + type + "个.\n");

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].wPropsID == 5)
                {
                    if (list[i].dwPropsCount == type)
                    {
                        if (Player.Instance.m_RmbNum < list[i].dwPropsPrize)
                        {
                            Global.Instance.m_UI_Hall.ShowNotice("元宝不足!");
                            return;
                        }
                        else
                        {
                            LobbyResolveData.Instance.CurPropID = list[i].wID;
                            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.BuyGameProp);
                            Debug.Log("发送购买小喇叭道具消息，索引ID：" + list[i].wID + ".\n");
                            break;
                        }
                    }
                }
            }
        }
    }

    //显示支付界面
    public void Show(int m_Type = 0)
    {
        // With m_bShow off, type 1 (exchange tab) is redirected to type 3 (top-up tab).
        if (Define.m_bShow == false && m_Type == 1)
        {
            m_Type = 3;
        }

        // Adds a PayView at run time if none was found on the child in Awake.
        if (payView == null)
        {
            GameObject obj = transform.FindChild("PayView").gameObject;
            payView = obj.AddComponent<PayView>();
        }

        gameObject.SetActive(true);
        // The grid is built only after the panel is active; InitItem returns early on later calls.
        InitItem();

        // Types 3, 2, 1 and 7 select tabs 0, 1, 2 and 4; any other value selects no tab and leaves
        // the previous list state.
        if (m_Type == 3)
        {
            ClickBtn(m_BtnList.GetChild(0).gameObject);
        }
        else if (m_Type == 2)
        {
            ClickBtn(m_BtnList.GetChild(1).gameObject);
        }
        else if (m_Type == 1)
        {
            ClickBtn(m_BtnList.GetChild(2).gameObject);
        }
        else if (m_Type == 7)
        {
            ClickBtn(m_BtnList.GetChild(4).gameObject);
        }

        // Tabs 0, 2 and 4 follow m_bShow; tabs 1 and 3 are left as they are.
        m_BtnList.GetChild(2).gameObject.SetActive(Define.m_bShow);
        m_BtnList.GetChild(0).gameObject.SetActive(Define.m_bShow);
        m_BtnList.GetChild(4).gameObject.SetActive(Define.m_bShow);

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    //显示支付特效
    public void ShowPayEffect(int index)
    {
        // SetParent keeps the world position, so moving the light under the gold target, zeroing
        // it and moving it back leaves its local position equal to the target's position in
        // RmbEffect space.
        Transform effectLight = RmbEffect.transform.FindChild("light");
        effectLight.SetParent(GameMainWindowModule.Gold);
        effectLight.transform.localPosition = Vector3.zero;
        effectLight.SetParent(RmbEffect.transform);
        RmbEffect.transform.FindChild("shouhui").localPosition = effectLight.transform.localPosition;
        // The stream starts at the target and is pointed at the purchased item's icon; index must
        // be 0..5 to fall inside RmbIconList.
        RmbEffect.transform.FindChild("shouhui").transform.LookAt(RmbIconList[index].transform);
        ParticleSystem p1 = RmbEffect.transform.FindChild("shouhui").GetComponent<ParticleSystem>();
        var emission = p1.emission;
        var rate = new ParticleSystem.MinMaxCurve();
        var num = GetEffectCount(index);
        rate.constantMin = num;
        rate.constantMax = num;
        emission.rate = rate;
        var shape = p1.shape;
        // Stream length by package: 0 gives 220, 1 gives 270, 2 and 3 give 450, 4 gives 480, and
        // any other index gives 580.
        shape.length = (index == 0) ? 220 : ((index == 1) ? 270 : ((index == 2) ? 450 : ((index == 3) ? 450 : ((index == 4) ? 480 : 580))));
        ParticleSystem p2 = RmbEffect.transform.FindChild("yuanbao").GetComponent<ParticleSystem>();
        var emission2 = p2.emission;
        var rate2 = new ParticleSystem.MinMaxCurve();
        var num2 = GetEffectCount(index);
        rate2.constantMin = num2;
        rate2.constantMax = num2;
        emission2.rate = rate2;

        p2.gameObject.transform.position = RmbIconList[index].transform.position;
        RmbEffect.transform.FindChild("icon").position = RmbIconList[index].transform.position;
        // Key index + 10 is the sprite that AddItem used for this top-up item.
        RmbEffect.transform.FindChild("icon").GetComponent<SpriteRenderer>().sprite = Global.Instance.NumList.FindShop(index + 10);
        RmbEffect.SetActive(true);

        // Hides the effect after two seconds; the 1 passed to AddTimer is passed through as shown.
        TimerManager.AddTimer(2f, delegate (int id)
        {
            RmbEffect.SetActive(false);
        }, 1);
    }

    /// <summary>
    /// Particle emission rate for a package index: 0 gives 10, 1 gives 30, 2 gives 100, 3 gives
    /// 200, 4 gives 480, and any other index gives 800.
    /// </summary>
    private int GetEffectCount(int index)
    {
        return index == 0 ? 10 : (index == 1 ? 30 : (index == 2 ? 100 : (index == 3 ? 200 : (index == 4 ? 480 : 800))));
    }

    public void ShowGoldEffect()
    {
        // Relies on OnClickBuyGold having set m_iCurrentPayItem; before any gold click it is 0, so
        // the first package is used.
        var tempIndex = m_iCurrentPayItem;

        // Same positioning step as ShowPayEffect, but anchored to the yuanbao display, since gold
        // is bought with yuanbao.
        Transform effectLight = GoldEffect.transform.FindChild("light");
        effectLight.SetParent(GameMainWindowModule.Rmb);
        effectLight.transform.localPosition = Vector3.zero;
        effectLight.SetParent(GoldEffect.transform);
        GoldEffect.transform.FindChild("shouhui").localPosition = effectLight.transform.localPosition;
        GoldEffect.transform.FindChild("shouhui").transform.LookAt(GoldIconList[tempIndex].transform);
        ParticleSystem p = GoldEffect.transform.FindChild("shouhui").GetComponent<ParticleSystem>();
        var shape = p.shape;
        // Stream length: 0 gives 268, 1 and 3 give 485, 2 gives 696, 4 gives 620, and any other
        // index gives 790.
        shape.length = (tempIndex == 0) ? 268 : ((tempIndex == 1 || tempIndex == 3) ? 485 : ((tempIndex == 2) ? 696 : ((tempIndex == 4) ? 620 : 790)));
        var emission = p.emission;
        var rate = new ParticleSystem.MinMaxCurve();
        var num = GetEffectCount(tempIndex);
        rate.constantMin = num;
        rate.constantMax = num;
        emission.rate = rate;
        ParticleSystem p2 = GoldEffect.transform.FindChild("gold").GetComponent<ParticleSystem>();
        var emission2 = p2.emission;
        var rate2 = new ParticleSystem.MinMaxCurve();
        var num2 = GetEffectCount(tempIndex);
        rate2.constantMin = num2;
        rate2.constantMax = num2;
        emission2.rate = rate2;
        p2.transform.position = GoldIconList[tempIndex].transform.position;
        GoldEffect.transform.FindChild("icon").position = GoldIconList[tempIndex].transform.position;
        // Gold icons use the id directly as the sprite key, as in AddItem.
        GoldEffect.transform.FindChild("icon").GetComponent<SpriteRenderer>().sprite = Global.Instance.NumList.FindShop(tempIndex);
        GoldEffect.SetActive(true);

        TimerManager.AddTimer(2f, delegate (int id)
        {
            GoldEffect.SetActive(false);
        }, 1);
    }

    //选择元宝支付
    private void OnClickPayItem(GameObject go)
    {
        var bv = go.GetComponent<BaseValue>();
        if (bv == null) return;

        // A first top-up with an unconfirmed account is diverted to the bind-account dialog, but
        // only when m_bShow is on.
        if (Player.Instance.bConfirmAccounts == 0 && Define.m_bShow == true)
        {
            Global.Instance.Dialog.ShowOne("首次充值请先绑定游戏账号！", OpenBindAccount);
            return;
        }

        Global.Instance.IOS.BuyItem((BuyType)bv.BaseInt);
    }

    //选择房卡购买
    private void OnClickBuyRoomCard(GameObject go)
    {
        var bv = go.GetComponent<BaseValue>();
        if (bv == null) return;

        // Here the bind prompt depends on m_bPhone being non-zero instead of on m_bShow.
        if (Player.Instance.m_bPhone != 0 && Player.Instance.bConfirmAccounts == 0)
        {
            Global.Instance.Dialog.ShowOne("首次购买请先绑定游戏账号！", OpenBindAccount);
            return;
        }
        Debug.Log("<color=blue>[ToDo]这里的id需要商议~~~</color>:");

        Global.Instance.IOS.BuyItem((BuyType)bv.BaseInt);

    }

    //打开绑定游戏账号
    private void OpenBindAccount()
    {
        Global.Instance.Dialog.Show(DialogType.BindAccount);
    }

    //选择金币兑换
    private void OnClickBuyGold(GameObject go)
    {
        // Records the id from the item name before anything else, so ShowGoldEffect can find the
        // icon even if the purchase is refused.
        m_iCurrentPayItem = int.Parse(go.name);
        BaseValue bv = go.GetComponent<BaseValue>();
        if (bv == null) return;

        // BaseInt is the yuanbao price here, e.g. 50 for the third package.
        if (Player.Instance.m_RmbNum < bv.BaseInt)
        {
            Global.Instance.m_UI_Hall.ShowNotice("元宝不足!");
            return;
        }

        // The server request carries the price as the exchange id, and the waiting dialog stays up
        // until a reply dismisses it elsewhere.
        Player.Instance.m_CurExchangeId = bv.BaseInt;

        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.BuyGold);
        Global.Instance.Dialog.Show(DialogType.Waiting);
    }

    //选择奖品兑换
    private void OnClickExchange(GameObject go)
    {
        BaseValue bv = go.GetComponent<BaseValue>();
        if (bv == null) return;

        // Trophies are compared against BaseLong, e.g. 100 are needed for code 203.
        if (Player.Instance.m_ExchangeNum < bv.BaseLong)
        {
            Global.Instance.m_UI_Hall.ShowNotice("奖杯不足!");
            return;
        }

        Player.Instance.m_CurExchangeId = bv.BaseInt;

        // Phone credit codes 200 and 201 open a details dialog; the other codes ask for
        // confirmation and send the exchange only after the player confirms.
        if (bv.BaseInt == 200 || bv.BaseInt == 201)
        {
            Global.Instance.Dialog.Show(DialogType.ExchangeItem);
        }
        else
        {
            Global.Instance.Dialog.ShowTwo("是否确认兑换", delegate ()
            {
                Global.Instance.Dialog.Show(DialogType.Waiting);
                Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.Exchange);
            });
        }
    }

    //点击页签
    private void ClickBtn(GameObject btn)
    {
        // Clears the highlight on every tab and hides all lists, the VIP tip and the history
        // button, so exactly the chosen tab's content shows afterwards.
        foreach (Transform item in m_BtnList)
        {
            item.FindChild("Image").gameObject.SetActive(false);
        }
        btn.transform.FindChild("Image").gameObject.SetActive(true);

        m_Parent_Glod.gameObject.SetActive(false);
        m_Parent_Rmb.gameObject.SetActive(false);
        m_Parent_Exchange.gameObject.SetActive(false);
        m_Parent_RoomCard.gameObject.SetActive(false);
        buyProp.gameObject.SetActive(false);
        txtVipTip.SetActive(false);
        checkHistorayButton.SetActive(false);

        Transform content = null;
        if (btn.name.Equals("Btn_0"))
        {
            m_Parent_Rmb.gameObject.SetActive(true);
            content = m_Parent_Rmb;
        }
        else if (btn.name.Equals("Btn_1"))
        {
            m_Parent_Glod.gameObject.SetActive(true);
            // The VIP tip appears on the gold tab except under the SK and BJ rules, matching the
            // gold discount tags.
            if (Define.m_RuleID != Define.m_SceneID_SK && Define.m_RuleID != Define.m_SceneID_BJ)
            {
                txtVipTip.SetActive(true);
            }
            else
            {
                txtVipTip.SetActive(false);
            }
            content = m_Parent_Glod;
        }
        else if (btn.name.Equals("Btn_2"))
        {
            m_Parent_Exchange.gameObject.SetActive(true);
            // The exchange history button is visible only on the exchange tab.
            checkHistorayButton.SetActive(true);
            content = m_Parent_Exchange;
        }
        else if (btn.name.Equals("Btn_3"))
        {
            buyProp.gameObject.SetActive(true);
            content = buyProp;
        }
        else if (btn.name.Equals("Btn_4"))
        {
            m_Parent_RoomCard.gameObject.SetActive(true);
            content = m_Parent_RoomCard;
        }

        // A button with any other name leaves every list hidden.
        if (content == null)
        {
            return;
        }

        // Items fade in one after another: each starts transparent and fades over 0.15 s after i *
        // 0.07 s, so the sixth item (i = 5) begins at 0.35 s. Children without a CanvasGroup
        // appear at once.
        for (int i = 0; i < content.childCount; i++)
        {
            var obj = content.GetChild(i).GetComponent<CanvasGroup>();

            if (obj != null)
            {
                obj.alpha = 0;
                obj.DOFade(1, 0.15f).SetDelay(i * 0.07f);
            }
        }
    }

    private void OnDestroy()
    {
        // Destroys every clone this panel created; Unity's null check also skips clones that were
        // already destroyed.
        for (int i = m_CopyList.Count - 1; i >= 0; i--)
        {
            if (m_CopyList[i] != null)
            {
                Destroy(m_CopyList[i]);
            }
        }
    }
}
