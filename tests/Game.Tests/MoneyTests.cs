/*
 * Drives the client's money features through its own UI (shop top-ups, ingots for gold and props,
 * trophy exchange, VIP, lucky wheel, bank, referral code, share, the need-gold dialog and deep
 * links) and checks each result twice: in the client's Player state and in the server's account
 * read through Me. Most tests begin with ToHall or OpenShop, which wait until the hall's prop list
 * has arrived, so later clicks meet a loaded hall. A payment is paid only inside PayWithBilling;
 * every other shop click ends unpaid. Click, Text, Msg and Wait are the small helpers every test
 * is built from.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoneyTests
{
    const string Hall = "Canvas_Lobby/Panel/Panel_Main/", Shop = "Canvas_Lobby/Panel/Panel_Dialog/Panel_Shop(Clone)/";
    /// <summary>
    /// Expected balances are offsets from a new account's gold; for example, one 50000 gold
    /// purchase must give Gold0 + 50000.
    /// </summary>
    const int Gold0 = GameServer.Login.NewAccountGold;
    /// <summary>
    /// Looked up again on each use by the current dwUserID, so it reads the server's copy of
    /// whoever is logged in, not the client's.
    /// </summary>
    static GameServer.Account Me => World.Server.ById(Player.Instance.dwUserID);
    /// <summary>
    /// Returns null when the path or its Text is missing, and drops trailing '\0' padding so that
    /// comparisons with plain strings hold.
    /// </summary>
    static string Text(string path) => Program.FindPath(path)?.GetComponent<Text>()?.text?.TrimEnd('\0');
    static string Msg => Text("GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)/Text");
    /// <summary>
    /// Expects World.Run to answer an empty string, so a click the runner reports on fails the test
    /// at that click.
    /// </summary>
    static void Click(string path) => Assert.Equal("", World.Run("click " + path));
    /// <summary>
    /// The condition is never true, so Until runs for the full s seconds; this fixed pause lets
    /// late answers arrive before a test checks that nothing changed.
    /// </summary>
    static void Wait(float s) => World.Until(() => false, s);

    /// <summary>The phone comes back from the payment app: the code refreshes the money it shows.</summary>
    static void Resume() => World.Run("pause", "resume");

    /// <summary>A test's own paid answer: the payment provider tells the stand-in server the order was paid.</summary>
    static void PayWithBilling(string item)
    {
        // Credits the order by parsing its UserId, Price and PayType strings to ints and passing
        // them to Money.Paid; returning true reports the payment as paid.
        Billing.Settle = o => { GameServer.Money.Paid(World.Server, int.Parse(o.UserId), int.Parse(o.Price), int.Parse(o.PayType)); return true; };
        // The finally clears the hook even when Click's assertion throws, so later clicks are
        // unpaid again.
        try { Click(item); } finally { Billing.Settle = null; }
    }

    /// <summary>A new user in the hall once its entry requests are answered.</summary>
    static void ToHall() { World.ToHall(); World.Until(() => LobbyResolveData.Instance.GamePropList.Count > 0); }

    static void OpenShop()
    {
        ToHall();
        Click(Hall + "Bottom/Scroll/BtnList/Pay/PayBg");
        // The screen dump is the failure message, shown only if the ingot list never appears.
        Assert.True(World.Until(() => World.Shown(Shop + "Content /RmbList/1")), World.Screen());
    }

    [Fact]
    public void ShopTopUpIsUnpaidUntilTheBillingAnswersPaid()
    {
        OpenShop();
        Click(Shop + "Content /RmbList/1");
        // Without a Settle hook the top-up ends unpaid and the client says no money was taken.
        Assert.Equal("支付未完成，未扣款", Msg);
        Resume();
        // A fixed wait, then zero on both sides, shows that the resume refresh brought no ingots.
        Wait(0.5f);
        Assert.Equal(0, Player.Instance.m_RmbNum);
        Assert.Equal(0, Me.Ingot);
        // Btn_4 switches to the room-card list; its unpaid purchase must still leave the server's
        // room cards at 0.
        Click(Shop + "BtnList/Btn_4");
        Click(Shop + "Content /RoomCardList/0");
        Assert.Equal("支付未完成，未扣款", Msg);
        Assert.Equal(("1", 0), (Billing.Last.PayType, Me.RoomCards));
        // Back to the ingot list before the paid top-up.
        Click(Shop + "BtnList/Btn_0");

        PayWithBilling(Shop + "Content /RmbList/1");
        Assert.Contains("30元宝成功", Msg);
        Resume();
        // The 30 ingots reach the client only through the refresh that Resume triggers.
        Assert.True(World.Until(() => Player.Instance.m_RmbNum == 30));
        Assert.Equal("30", Text(Hall + "Top/Fram/RmbNum"));
    }

    [Fact]
    public void IngotsBuyGoldAsTheServerAnswers()
    {
        OpenShop();
        // Item 0 tops up 6 ingots.
        PayWithBilling(Shop + "Content /RmbList/0");
        Resume();
        Assert.True(World.Until(() => Player.Instance.m_RmbNum == 6));
        Click(Shop + "BtnList/Btn_1");
        // Gold item 0 trades ingots for 50000 gold; the 1 ingot asserted next means it cost 5 of
        // the 6.
        Click(Shop + "Content /GoldList/0");
        Assert.True(World.Until(() => Player.Instance.lUserScore == Gold0 + 50000));
        Assert.Equal(1, Player.Instance.m_RmbNum);
        Assert.Equal((Gold0 + 50000L, 1L), (Me.Gold, Me.Ingot));
        Assert.Equal("购买金币成功！", Text("Canvas_Lobby/Panel/Notice/Text"));

        // Gold item 1 costs more than the single ingot left, so it is refused and neither balance
        // on the server moves.
        Click(Shop + "Content /GoldList/1");
        Wait(0.5f);
        Assert.Equal("元宝不足!", Text("Canvas_Lobby/Panel/Notice/Text"));
        Assert.Equal((Gold0 + 50000L, 1L), (Me.Gold, Me.Ingot));
    }

    [Fact]
    public void TrophiesExchangeForAPhoneTopUpAndShowInTheHistory()
    {
        OpenShop();
        // Trophies are set straight on the server account; closing the shop back to the hall
        // brings a refresh that shows 1100.
        Me.Lottery = 1100;
        Click(Hall + "Top/Return");
        Assert.True(World.Until(() => Player.Instance.m_ExchangeNum == 1100));
        Click(Hall + "Bottom/Scroll/BtnList/Exchange");
        Assert.True(World.Until(() => World.Shown(Shop + "Content /ExchangeList/0")));
        Click(Shop + "Content /ExchangeList/0");
        const string Dialog = "GlobalObj/Message(Clone)/Canvas/Panel_Normal/ExchangeItemDialog(Clone)/";
        Assert.True(World.Until(() => World.Shown(Dialog + "Confirm")));
        // A seven-digit number is refused by the client before anything is sent; the eleven-digit
        // one below is accepted.
        World.Run("type " + Dialog + "InfoContainer 1380013", "click " + Dialog + "Confirm");
        Assert.Equal("手机号不正确！", Msg);
        World.Run("type " + Dialog + "InfoContainer 13800138000", "click " + Dialog + "Confirm");
        // The 10 RMB phone top-up costs 1000 trophies: 1100 - 1000 = 100.
        Assert.True(World.Until(() => Player.Instance.m_ExchangeNum == 100));
        Assert.Equal("兑换成功", Msg);
        Assert.Equal(100, Me.Lottery);

        // The history button reacts to pointer down, so "down" is sent rather than "click".
        World.Run("down " + Shop + "CheckHistoray");
        Assert.True(World.Until(() => Player.Instance.m_ChangeRecordList.Count == 1));
        Assert.True(World.Until(() => World.Screen(Shop + "Historay").Contains("10元话费")));
        Assert.Single(World.Screen(Shop + "Historay").Split('\n'), l => l.Contains("10元话费")); // one row for one exchange
        // Closing and reopening the history asks for it again; the list must still hold one
        // record, not two.
        World.Run("down " + Shop + "Historay/CloseButton", "down " + Shop + "CheckHistoray");
        Assert.Single(Player.Instance.m_ChangeRecordList); // shown again, the history keeps its record
        Assert.Single(World.Screen(Shop + "Historay").Split('\n'), l => l.Contains("10元话费"));
    }

    /// <summary>Opens the shop and tops up through the billing answering paid (68 RMB: 70 ingots).</summary>
    static void TopUp70()
    {
        OpenShop();
        // Item 2, the 68 RMB price, tops up 70 ingots.
        PayWithBilling(Shop + "Content /RmbList/2");
        Resume();
        Assert.True(World.Until(() => Player.Instance.m_RmbNum == 70));
    }

    const string Vip = Hall + "Panel_vip/Panel_VIP(Clone)/";
    static void BuyVip30()
    {
        Click(Hall + "Bottom/Scroll/BtnList/VIP");
        Assert.True(World.Until(() => World.Shown(Vip + "Title/GetVIP")));
        Click(Vip + "Title/GetVIP");
        const string Buy = "GlobalObj/Message(Clone)/Canvas/Panel_Normal/VIPDialog(Clone)/BuyPanel/30";
        Assert.True(World.Until(() => World.Shown(Buy)));
        Click(Buy);
        // The 30-day purchase is confirmed by the remaining VIP days reaching 30.
        Assert.True(World.Until(() => Player.Instance.VIP_ResidueTime == 30));
    }

    [Fact]
    public void PropsBoughtWithIngotsAreShown()
    {
        TopUp70();
        Click(Shop + "BtnList/Btn_3");
        Click(Shop + "Content /PropList/0");
        Assert.True(World.Until(() => Player.Instance.lHornCount == 2));
        Assert.Equal("购买小喇叭2个成功", Msg);
        Click(Shop + "Content /PropList/0#2");
        Assert.True(World.Until(() => Player.Instance.CalCardTime == 3 * 3600));
        Assert.Equal("购买记牌器3小时成功", Text("Canvas_Lobby/Panel/Notice/Text"));
        BuyVip30();
        Assert.Equal(1, Player.Instance.VIP_Level);
        // Horns, the three-hour card counter and 30 VIP days together cost 70 - 38 = 32 ingots.
        Assert.Equal(38, Player.Instance.m_RmbNum);
        Assert.Equal((38L, 2, 3 * 3600, 30), (Me.Ingot, Me.Horns, Me.CardTime, Me.VipDays));
    }

    [Fact]
    public void VipTakesItsDailyGoldAndLevelGiftOnce()
    {
        TopUp70();
        BuyVip30();
        Click(Hall + "Top/Return");
        Click(Hall + "Bottom/Scroll/BtnList/VIP");
        // The panel is reopened so it reads the new VIP level; the unclaimed daily sign shows as
        // "new".
        Assert.True(World.Until(() => World.Shown(Vip + "Title/DaySign/new")));
        Assert.Equal("VIP2", Text(Vip + "Title/VIPTo"));
        Wait(1f); // the money refresh after the purchase settles first
        long gold = Player.Instance.lUserScore;
        Click(Vip + "Title/DaySign");
        // The daily VIP gold is 2000, taken against the balance read after the purchase refresh.
        Assert.True(World.Until(() => Player.Instance.lUserScore == gold + 2000));
        Assert.True(World.Shown(Vip + "Title/DaySign/old"));
        Click(Vip + "Title/Panel_Page/Right/GetGift");
        // The level gift gives 2 horns and 86400 seconds, one day, of card counter.
        Assert.True(World.Until(() => Player.Instance.lHornCount == 2));
        Assert.Equal(86400, Player.Instance.CalCardTime);
        // Pressing the gift and the daily sign a second time must change nothing on the server.
        Click(Vip + "Title/Panel_Page/Right/GetGift");
        Click(Vip + "Title/DaySign");
        Wait(0.5f);
        Assert.Equal((gold + 2000, 2, 86400), (Me.Gold, Me.Horns, Me.CardTime));
    }

    /// <summary>The server's pick for the wheel, fixed for the test.</summary>
    class Pick : System.Random { readonly int id; public Pick(int id) { this.id = id; } public override int Next(int a, int b) => id; }

    [Fact]
    public void LuckyWheelChecksEachBoardsCostAndLandsOnTheServersPrize()
    {
        ToHall();
        const string Wheel = Hall + "Panel_Papale(Clone)/";
        Click(Hall + "Papale");
        Assert.True(World.Until(() => World.Shown(Wheel + "Start")));
        Wait(2);
        Click(Wheel + "Start");
        // With no ingots the first board's draw is refused by the client.
        Assert.Equal("元宝不足，快到商城购买再来啪大奖吧", Msg);

        // Every Next call the server makes returns 7, so the prize is fixed; the finally restores
        // a normal Random.
        GameServer.Money.Rng = new Pick(7);
        try
        {
            Click(Wheel + "Boss_Up");
            Wait(2);
            Click(Wheel + "Start");
            Click(Wheel + "Start"); // pressed again before the answer: no second paid draw
            // The boss board costs 3000 gold and prize 7 there is 100000: Gold0 - 3000 + 100000,
            // so 97000 net on the server.
            Assert.True(World.Until(() => Player.Instance.lUserScore == Gold0 - 3000 + 100000));
            var tile = Program.FindPath(Wheel + "Panel/Items/12/Image/Text").GetComponent<Text>();
            Assert.Equal("10万", tile.text);
            // Tile 12 turns red when the wheel stops on it, which can take up to 15 seconds.
            Assert.True(World.Until(() => tile.color == Color.red, 15));
            Assert.Equal(Gold0 + 97000, Me.Gold);

            Wait(2.5f);
            // On the normal board the first draw is free, and the same pick 7 wins 800 gold,
            // giving Gold0 + 97800.
            Click(Wheel + "Normal_Up");
            Wait(2);
            Assert.Equal("免费", Text(Wheel + "Background/1"));
            Click(Wheel + "Start");
            // A free-draw timer above 3500 seconds means the roughly one-hour wait has started.
            Assert.True(World.Until(() => Player.Instance.FreeLuckyTime > 3500, 20));
            Assert.Equal(Gold0 + 97800, Me.Gold);
            Assert.True(World.Until(() => Text(Wheel + "Background/1").StartsWith("59:")));
            // A draw during that wait is not paid: the gold stays at Gold0 + 97800.
            Click(Wheel + "Start");
            Wait(0.5f);
            Assert.Equal(Gold0 + 97800, Me.Gold);
        }
        finally { GameServer.Money.Rng = new System.Random(); }
    }

    [Fact]
    public void BankPasswordDepositAndWithdrawAreAnsweredByTheServer()
    {
        ToHall();
        const string Dlg = "GlobalObj/Message(Clone)/Canvas/Panel_Normal/";
        // The bank dialogs are opened directly through Dialog.Show rather than through hall
        // buttons.
        Global.Instance.Dialog.Show(DialogType.Bank_CreatPassword);
        const string Create = Dlg + "BankCreatePassDialog(Clone)/Content/";
        Assert.True(World.Until(() => World.Shown(Create + "Btns/Confirm")));
        World.Run("type " + Create + "Password/InputPassword 654321", "type " + Create + "RePassword/InputRePassword 654321", "click " + Create + "Btns/Confirm");
        Assert.True(World.Until(() => Player.Instance.bBankExists == 1));
        Assert.Equal("银行密码修改成功", Msg);

        const string Bank = Dlg + "BankDialog(Clone)/Content/";
        Global.Instance.Dialog.Show(DialogType.Bank_Main);
        Assert.True(World.Until(() => World.Shown(Bank + "SubmitResetContainer/Submit")));
        // Each Add step moves 1000, so two of them deposit 2000.
        World.Run("click " + Bank + "AddSubContainer/Add", "click " + Bank + "AddSubContainer/Add", "click " + Bank + "SubmitResetContainer/Submit");
        Assert.True(World.Until(() => Player.Instance.lUserBank == 2000));
        Assert.Equal((Gold0 - 2000, 2000L), (Player.Instance.lUserScore, Me.Bank));

        Global.Instance.Dialog.Show(DialogType.Bank_Main);
        // One Sub step with submit asks for the bank password before withdrawing 1000.
        World.Run("click " + Bank + "AddSubContainer/Sub", "click " + Bank + "SubmitResetContainer/Submit");
        const string Input = Dlg + "BankInputDialog(Clone)/Content/";
        Assert.True(World.Until(() => World.Shown(Input + "Btns/Confirm")));
        World.Run("type " + Input + "Password/InputPassword 111111", "click " + Input + "Btns/Confirm");
        Assert.True(World.Until(() => Msg == "银行密码错误"));
        Assert.Equal(2000, Me.Bank);
        // After the refusal the input dialog is opened again to retry with the right password.
        Global.Instance.Dialog.Show(DialogType.Bank_Input);
        World.Run("type " + Input + "Password/InputPassword 654321", "click " + Input + "Btns/Confirm");
        Assert.True(World.Until(() => Player.Instance.lUserBank == 1000));
        Assert.Equal((Gold0 - 1000L, 1000L), (Me.Gold, Me.Bank));

        const string Change = Dlg + "BankUpdatePassDialog(Clone)/Content/";
        Global.Instance.Dialog.Show(DialogType.Bank_NotifyPassword);
        Assert.True(World.Until(() => World.Shown(Change + "Btns/Confirm")));
        World.Run("type " + Change + "PasswordOld/InputPasswordOld 654321", "type " + Change + "PasswordNew/InputPasswordNew 777777",
            "type " + Change + "RePasswordNew/InputRePasswordNew 777777", "click " + Change + "Btns/Confirm");
        // The server keeps the new password hashed twice with HashString.
        Assert.True(World.Until(() => Me.BankPass == GlobalLobby.HashString(GlobalLobby.HashString("777777"))));
    }

    [Fact]
    public void ReferralCodeCarriesThePlayersLinkAndItsRewardIsClaimed()
    {
        World.ToHall();
        // Set on the server before a new start, so the login that follows reads the referral.
        Me.Referrals = 1; // a friend signed up through the link
        World.Start(World.Data);
        Assert.True(World.Until(() => World.InHall() && LobbyResolveData.Instance.GamePropList.Count > 0));
        const string QR = "GlobalObj/Message(Clone)/Canvas/Panel_Normal/QRcodeDialog(Clone)/";
        Global.Instance.Dialog.Show(DialogType.QRcode);
        Assert.True(World.Until(() => World.Shown(QR + "Get")));
        var tex = Program.FindPath(QR + "Code").GetComponent<Image>().overrideSprite.texture;
        // Flattens each pixel to r, g, b bytes, the RGB24 layout that ZXing's luminance source
        // expects.
        var lum = tex.GetPixels32().SelectMany(c => new[] { c.r, c.g, c.b }).ToArray();
        var code = new ZXing.BarcodeReaderGeneric().Decode(new ZXing.RGBLuminanceSource(lum, tex.width, tex.height, ZXing.RGBLuminanceSource.BitmapFormat.RGB24));
        Assert.Equal(Define.RQcodeLink + "?action=Recommend&userid=" + Player.Instance.dwUserID, code?.Text);
        // One referral out of a first target of 1.
        Assert.Equal("1 / 1", Text(QR + "Slider/Text"));

        long gold = Me.Gold;
        Click(QR + "Get");
        Assert.True(World.Until(() => Player.Instance.lUserScore == gold + 10000));
        // After the 10000 gold claim the next target is 5 referrals, so a second claim pays
        // nothing.
        Assert.Equal("1 / 5", Text(QR + "Slider/Text"));
        Click(QR + "Get");
        Wait(0.5f);
        Assert.Equal((gold + 10000, 1), (Me.Gold, Me.ReferralTaken));

        Click(QR + "Save");
        // Save writes the code picture as Screen.png in the persistent data folder.
        Assert.True(World.Until(() => System.IO.File.Exists(Application.persistentDataPath + "/Screen.png")));
    }

    [Fact]
    public void ShareCarriesThePlayersLinkAndAFailedShareLeadsToTheShop()
    {
        ToHall();
        // Cleared first, so the wait below sees this share and not an earlier one.
        cn.sharesdk.unity3d.ShareSDK.LastShared = null;
        Click(Hall + "Bottom/Scroll/BtnList/Share");
        Assert.True(World.Until(() => cn.sharesdk.unity3d.ShareSDK.LastShared != null));
        Assert.EndsWith("&gameId=whmj&shareUser=" + Player.Instance.dwUserID, (string)cn.sharesdk.unity3d.ShareSDK.LastShared.content["url"]);

        // Sharing for room cards that fails or is cancelled sends the player to the room-card shop instead.
        foreach (var given in new[] { cn.sharesdk.unity3d.ResponseState.Fail, cn.sharesdk.unity3d.ResponseState.Cancel })
        {
            // Forces the share SDK's answer for this pass; the finally clears it.
            cn.sharesdk.unity3d.ShareSDK.Given = given;
            try
            {
                Click(Hall + "BottomImage/Room/RoomBtn");
                Assert.True(World.Until(() => World.Shown("UGUIManager/Panel1/FramePersonalHall(Clone)")));
                // Calls the hub's card-add handler directly to bring up the share-or-buy box.
                Object.FindObjectOfType<FramePersonalHall>().OnBnClickCardAdd();
                const string Box = "UGUIManager/Panel3/FrameMessageBox(Clone)/_msgbox/";
                Assert.True(World.Until(() => World.Shown(Box + "_btnConfirm")));
                Click(Box + "_btnConfirm");
                Assert.True(World.Until(() => World.Shown(Shop + "Content /RoomCardList/0")));
                // The share for cards carries pageType=2 after the player's id.
                Assert.Contains("shareUser=" + Player.Instance.dwUserID + "&pageType=2", (string)cn.sharesdk.unity3d.ShareSDK.LastShared.content["url"]);
            }
            finally { cn.sharesdk.unity3d.ShareSDK.Given = null; }
            // Back to the hall, so the next pass starts from the room button again.
            Click(Hall + "Top/Return");
        }
        // Neither a failed nor a cancelled share grants a room card.
        Assert.Equal(0, Me.RoomCards);
    }

    [Fact]
    public void NeedGoldLeadsBackToTheHallsShop()
    {
        ToHall();
        Global.Instance.Dialog.Show(DialogType.NeedGold, 0);
        const string Need = "GlobalObj/Message(Clone)/Canvas/Panel_Normal/NeedGoldDialog(Clone)/Button";
        Assert.True(World.Until(() => World.Shown(Need)));
        var hall = Global.Instance.m_UI_Hall;
        Click(Need);
        // A new m_UI_Hall instance shows that the hall was loaded again rather than just shown.
        Assert.True(World.Until(() => World.InHall() && Global.Instance.m_UI_Hall != hall));
        Assert.True(World.Until(() => World.Shown(Shop + "Content /RmbList/1")), World.Screen()); // the hall's fly-in opens the shop
    }

    [Fact]
    public void DeepLinksNamingARoomOrAFrameOpenThem()
    {
        World.ToLogin();
        // The link arrives before login; its room is not entered until the sign-in panel is
        // closed.
        World.Run("link pageType;1;pageParam;87654321"); // the game opened by a link
        World.Login("link" + System.Guid.NewGuid().ToString("N").Substring(0, 8), "secret");
        Assert.True(World.Until(() => World.InHall() && LobbyResolveData.Instance.GamePropList.Count > 0));
        Assert.NotEqual(87654321, Player.Instance.personalRoomData.CurRoomCode);
        const string Sign = "GlobalObj/Message(Clone)/Canvas/Panel_Normal/Panel_Sign(Clone)/";
        Click(Hall + "Bottom/Scroll/BtnList/Sign");
        Assert.True(World.Until(() => World.Shown(Sign + "Content/ContentList/0")));
        Click(Sign + "Content/ContentList/0");
        Assert.True(World.Until(() => Player.Instance.m_bSigned == 1));
        // Clicking the panel's root closes it, and that close is where the client acts on the
        // pending link.
        Click(Sign.TrimEnd('/')); // closing the sign-in checks the page the link names
        Assert.True(World.Until(() => Player.Instance.personalRoomData.CurRoomCode == 87654321));
        // pageType 2 opens the personal hub frame instead of a room.
        World.Run("link pageType;2;pageParam;3"); // a later link names a frame
        Assert.True(World.Until(() => World.Shown("UGUIManager/Panel1/FramePersonalHall(Clone)")));
    }
}
