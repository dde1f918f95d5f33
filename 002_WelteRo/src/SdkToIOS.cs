/*
 * Bridges Unity to the Android activity for payments and login, and handles the single-string
 * callbacks the platform sends back. Awake caches the current activity. BuyItem stores the chosen
 * BuyType in m_CurType and calls the activity's pay method with text, price and pay type taken
 * from the lookup tables. The callbacks show dialogs, forward login data to LobbyResolveData and
 * report payments. BuySucceed splits a '|'-separated purchase message and posts it as form data to
 * Define.httpRoot, then adds the server's credited amount to Player.Instance.m_RmbNum. m_CurType
 * is shared state, so every later report uses the most recent BuyItem.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.IO;

public class SdkToIOS : MonoBehaviour {
	/// <summary>
	/// The current Android activity, set by Init. While it is null, Buy_Android shows a dialog
	/// instead of paying.
	/// </summary>
	public AndroidJavaObject jo;
	/// <summary>
	/// Last type passed to BuyItem, read later by AndroidToUnity and RequestHttp to look up prices.
	/// </summary>
	private BuyType m_CurType;
	/// <summary>
	/// Set true after a purchase is handed to the SDK or browser, and never reset in this class.
	/// </summary>
	public static bool isOpenPlatform = false;
	/// <summary>
	/// Lets only the first login success after OnYSDKLogin through; OnYSDKLogin clears it.
	/// </summary>
	public static bool bWxCallBack = false;
    void Awake()
    {
        Init();
    }

	/// <summary>
	/// 初始化
	/// </summary>
	private void Init()
	{
		// Reads UnityPlayer's static currentActivity to get the running activity.
		var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

    /// <summary>
    /// 购买物品，调用平台SDK
    /// </summary>
	public void BuyItem(BuyType buyType)
	{
		m_CurType = buyType;
		Buy_Android(buyType);
        Core.Loger.Show("充值元宝： " + buyType.ToString());
	}

	public void ParseMsg_Android(BuyType type)
	{
		string price = GetPriceByType(type).ToString();
		RequestHttp_Android(Define.m_SceneID_DDZ, Player.Instance.dwUserID, 1, price);
	}

	private void RequestHttp_Android(int gameId, int userId, int gameFrom, string price)
	{
		// Example: Rmb_30 for user 1001 gives "?UserID=1001&Price=30&GameID=<scene
		// id>&GameFrom=1", which is appended to Define.httpRoot and opened in the browser.
		string url = "?UserID=" + userId + "&Price=" + price + "&GameID=" + gameId + "&GameFrom=" + gameFrom;
		string httpUrl = Define.httpRoot + url;
		Debug.Log(httpUrl);

		Application.OpenURL(httpUrl);
		isOpenPlatform = true;
	}

	public void OnYSDKLogin()
	{
		bWxCallBack = false;
		jo.Call("OnWxLogin");
	}

    /// <summary>
    /// 购买方式Android
    /// </summary>	
	private void Buy_Android(BuyType type)
	{
		// Body and detail start as game-coin text, and that body is recorded before the room-card
		// branch, so RoomResolveData always gets the coin wording. Example: RoomCard_8 has price
		// 18 and pay type 1, and its detail uses value 6.
		int price = GetPriceByType(type);
		string body = "游戏币-" + price + "元";
		string detail = "充值为 " + GetPriceByType(type) + " 游戏币";

		RoomResolveData.Instance.RecordMsg(body);
		if(GetAndroidPayType(type) == 1)
		{
			body = "房卡- " + price + " 元";
			detail = "充值为 " + GetValueByType(type) + " 房卡";
		}

		if(jo != null)
		{
			// All arguments are strings, in order: body, detail, price, user id, PayID, pay type.
			jo.Call("pay",body, detail, price.ToString(), Player.Instance.dwUserID.ToString(), Define.PayID.ToString(), GetAndroidPayType(type).ToString());
		}
		else
		{
			Global.Instance.Dialog.ShowOne("AndroidJavaObject is null", null);
		}
		isOpenPlatform = true;
	}
	
	private int GetAndroidPayType(BuyType type)
	{
		int nType = 0;
		
		// Relies on enum order: Rmb_6..Rmb_648 map to 0, RoomCard_2..RoomCard_324 map to 1, and
		// any type outside both ranges also maps to 0.
		if((int)type >= (int)BuyType.Rmb_6 && (int)type <= (int)BuyType.Rmb_648)
		{
			nType = 0;
		} 
		else if((int)type >= (int)BuyType.RoomCard_2 && (int)type <= (int)BuyType.RoomCard_324)
		{
			nType = 1;
		}
		return nType;
	}

	/// <summary>
	/// 购买方式IOS
	/// </summary>	
	private string GetIOSPayGoodId(BuyType type, int nPrice)
	{
		if((int)type >= (int)BuyType.RoomCard_2 && (int)type <= (int)BuyType.RoomCard_324)
		{
			// Example: RoomCard_2 with nPrice 12 gives the iOS prefix followed by "roomCard.12";
			// other types give the prefix followed by the price.
			return Define.m_ProduceID_ios + "roomCard." + nPrice;
		}
		return Define.m_ProduceID_ios + nPrice;
	}

	private int GetPriceByType(BuyType type)
	{
		// Price in yuan for each type; an unlisted type returns 0.
		int price = 0;
		switch(type)
		{
		case BuyType.Rmb_6:
			price = 6;
			break;
		case BuyType.Rmb_30:
			price = 30;
			break;
		case BuyType.Rmb_68:
			price = 68;
			break;
		case BuyType.Rmb_128:
			price = 128;
			break;
		case BuyType.Rmb_328:
			price = 328;
			break;
		case BuyType.Rmb_648:
			price = 648;
			break;
		case BuyType.RoomCard_2:
			price = 12;
			break;
		case BuyType.RoomCard_8:
			price = 18;
			break;
		case BuyType.RoomCard_24:
			price = 40;
			break;
		case BuyType.RoomCard_64:
			price = 168;
			break;
		case BuyType.RoomCard_164:
			price = 328;
			break;
		case BuyType.RoomCard_324:
			price = 648;
			break;  
		default:
			break;
		}

		return price;
	}

	private int GetValueByType(BuyType type)
	{
		// Amount granted, not price: Rmb_68 costs 68 but grants 70, and RoomCard_64 costs 168 but
		// grants 84 cards. An unlisted type returns 0.
		int price = 0;
		switch(type)
		{
		case BuyType.Rmb_6:
			price = 6;
			break;
		case BuyType.Rmb_30:
			price = 30;
			break;
		case BuyType.Rmb_68:
			price = 70;
			break;
		case BuyType.Rmb_128:
			price = 130;
			break;
		case BuyType.Rmb_328:
			price = 350;
			break;
		case BuyType.Rmb_648:
			price = 700;
			break;
		case BuyType.RoomCard_2:
			price = 4;
			break;
		case BuyType.RoomCard_8:
			price = 6;
			break;
		case BuyType.RoomCard_24:
			price = 14;
			break;
		case BuyType.RoomCard_64:
			price = 84;
			break;
		case BuyType.RoomCard_164:
			price = 164;
			break;
		case BuyType.RoomCard_324:
			price = 324;
			break;  
		default:
			break;
		}
		
		return price;
	}

	public void AndroidToUnity(string result)
	{
		// Only this result string triggers the Umeng report, passing 2 as the second argument; any
		// other result is ignored.
		if(result.Equals("9000"))
		{
			int price = GetPriceByType(m_CurType);
			int value = GetPriceByType(m_CurType);
			Global.Instance.Umeng.Pay(price, 2, value);
		}
	}
    
	public void OnYSDKLoginSucessCallBack(string result)
	{
        // Repeat callbacks are dropped until OnYSDKLogin resets the flag.
        if(bWxCallBack)
        {
            return;
        }
		LobbyResolveData.Instance.OnSetYSDKInfo(result);
        bWxCallBack = true;
	}

	public void OnYSDKLoginFailCallBack(string msg)
	{
		Global.Instance.Dialog.ShowOne(msg, null);

		if(Global.Instance.Dialog != null)
		{
			Global.Instance.Dialog.Hide(DialogType.Waiting);
		}
	}

	public void OnYSDKPaySuccessCallBack(string msg)
	{
		Hashtable resultHashtable = (Hashtable)MiniJSON.jsonDecode(msg);
		// JSON that decodes to an empty table ends the method without any dialog.
		if(resultHashtable == null || resultHashtable.Count <= 0)
		{
			return;
		}
		
		// pay_ysdkExtInfo is split on '-', for example "0-30" gives the coin message and "1-6" the
		// room-card message. Any other number of parts shows an empty message.
		string[] reliveInfo = resultHashtable["pay_ysdkExtInfo"].ToString().Split(new char[]{'-'});
		
		string showMsg = string.Empty;
		if(reliveInfo.Length == 2)
		{
			if(reliveInfo[0] == "0")
			{
				showMsg = "充值:" + reliveInfo[1] + "元宝成功,充值到账可能会有延迟!";
			}
			else
			{
				showMsg = "充值:" + reliveInfo[1] + "房卡成功,充值到账可能会有延迟!";
			}
		}
		Global.Instance.Dialog.ShowOne(showMsg, null);
	}

	public void OnYSDKPayFailCallBack(string msg)
	{
		Global.Instance.Dialog.ShowOne(msg, null);
	} 

    public void ShowProductList(string msg)
    {
        Debug.Log("ShowProductList");
        Global.Instance.Dialog.ShowOne("ShowProductList", null);
    }

    public void BuySucceed(string msg)
    {
        Debug.Log("BuySucceed");
        Global.Instance.Dialog.Hide(DialogType.None);
        ParseMsg(msg);
    }

    public void BuyFail(string msg)
    {
        Debug.Log("BuyFail");
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    public void CancelBuy(string msg)
    {
        Debug.Log("CancelBuy");
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    public void ReBuy(string msg)
    {
        Debug.Log("ReBuy");
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    public void ParseMsg(string msg)
    {
        if(string.IsNullOrEmpty(msg))
        {
            return;
        }
        // Expects "productId|transactionId|purchaseDate|receipt"; fewer than four parts is ignored
        // and extra parts are dropped.
        string[] tmpStr = msg.Split('|');
        if (tmpStr.Length < 4)
        {
            return;
        }
        RequestHttp(Define.PayID, Player.Instance.dwUserID, tmpStr[0], tmpStr[1], tmpStr[2], tmpStr[3]);
    }

    private void RequestHttp(int gameId, int userId, string productId, string transcationId, string purchaseDate, string receipt)
    {
        // Each value is escaped so that '&' or '=' inside a receipt cannot split the form fields.
        // The log line below leaves out the receipt.
        string parameJson = "gameid=" + gameId + "&dwuserid=" + userId + "&product_id=" + Uri.EscapeDataString(productId) + "&transaction_id=" + Uri.EscapeDataString(transcationId) + "&purchase_date=" + Uri.EscapeDataString(purchaseDate) + "&receipt=" + Uri.EscapeDataString(receipt);
        Debug.Log("gameid=" + gameId + "&dwuserid=" + userId + "&product_id=" + productId + "&transaction_id=" + transcationId + "&purchase_date=" + purchaseDate);
        string url = Define.httpRoot;
        // Blocks the calling thread until the server replies.
        string result = HttpPost(url, parameJson);
        if(string.IsNullOrEmpty(result))
        {
            Debug.Log("HttpPost == null");
            return;
        }

        // Reply format is "result,code,msg". For example "1,60,ok" adds 60 to m_RmbNum, refreshes
        // the hall and reports to Umeng with 1. A non-numeric result parses as 0 and only logs
        // msg.
        string[] all_info = result.Split(',');
        if (all_info.Length < 3)
        {
            return;
        }
        HttpResult m_data = new HttpResult();
        int.TryParse(all_info[0], out m_data.result);
        int.TryParse(all_info[1], out m_data.code);
        m_data.msg = all_info[2];

        if (m_data.result > 0)
        {
            Player.Instance.m_RmbNum += m_data.code;
            Debug.Log("succeed add Score = " + m_data.code);
            Global.Instance.m_UI_Hall.InitUserInfo();

            int price = GetPriceByType(m_CurType);
            Global.Instance.Umeng.Pay(price, 1, m_data.code);
        }
        else
        {
            Debug.Log(m_data.msg);
        }
    }

    private const string CONTENT_TYPE = "application/x-www-form-urlencoded";
    private string HttpPost(string Url, string postDataStr)
    {
        // Sets ContentLength before writing the UTF-8 body, then reads the whole reply as UTF-8.
        // Network errors surface as exceptions from GetRequestStream or GetResponse.
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
        request.Method = "POST";
        request.ContentType = CONTENT_TYPE;
        byte[] postData = System.Text.Encoding.UTF8.GetBytes(postDataStr);
        request.ContentLength = postData.Length;

        Stream newStream = request.GetRequestStream();
        newStream.Write(postData, 0, postData.Length);
        newStream.Close();

        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream resStream = response.GetResponseStream();
        StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
        string retString = sr.ReadToEnd();
        sr.Close();

        resStream.Close();
        return retString;
    }

    /// <summary>
    /// Holds the three comma-separated fields of the pay server's reply.
    /// </summary>
    public class HttpResult
    {
        public int result;
        public int code;
        public string msg;
    }
}
