/*
 * Spawns and places chat barrage lines in the fishing scene. Chat and system messages from
 * RoomResolveData pass through the three _show flags and get a sender prefix and a colour. Each is
 * shown as a pooled FishingBarrageItem and pushed to the history panel. Every item is kept in
 * biList and given Init as its placement callback, which picks a random height away from lines
 * still blocking their row. Items remove themselves from biList when they finish.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class FishingBarrageManager : MonoBehaviour {
	/// <summary>
	/// Set to the newest instance in Awake; the public setter lets other code replace it.
	/// </summary>
	static FishingBarrageManager _instance = null;
	public static FishingBarrageManager Instance
	{
		get { return _instance; }
		set { _instance = value; }
	}

    void Awake()
    {
		_instance = this;
    }

    #region Fields
	public FishingBarragePanelController fbpc;
	List<FishingBarrageItem> biList = new List<FishingBarrageItem>();
    /// <summary>
    /// Scratch state shared by Init and CheckIsOverFlow: whether the candidate passed, the retry
    /// count, and the candidate height in _fMyPosY.
    /// </summary>
    bool isOKShow = false;
    int _nLoopCount = 0;
    public float _fMyPosY = 0;
    public GameObject BarragePrefab ;
    int idcount = 0;
    public Transform Canvastra;
    public RectTransform CanvasRecTran;
	float insTimer = 0;
	float insRate = 0.5f;



	public int maxFontSize ;
	public int minFontSize ;
	public int _defaultFontSize;

	public int beyondScreenCount ;

    /// <summary>
    /// Spawn band limits in canvas units: up to 293 above centre and down to 208 below.
    /// </summary>
    float _allSpawnYRangeFloat = 293f;
    float _allSpawnYRangeFloatBottom = 208f;

	public bool _showNotVipMessage = true;
	public bool _showLowVipMessage = true;
	public bool _showSystemMessage = true;

	public SpawnBarragePosEnum _defaultSpawnEnum = SpawnBarragePosEnum.Full;
 
    #endregion


    #region main
    void Start()
    {
		// Barrages are parented to the first UI panel, so their anchored positions are in that
		// panel's space.
		Canvastra = SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance._Pannels[0];
		CanvasRecTran = (RectTransform)SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance._Pannels [0];

		// These subscriptions are removed again in OnDestroy.
		RoomResolveData.Instance.ReceiveChatEvent += this.ReceiveChat;
		RoomResolveData.Instance._event._eventOnSystemMessage += this.ReceiveSystemMessage;
	}

	void OnDestroy()
	{
		RoomResolveData.Instance.ReceiveChatEvent -= this.ReceiveChat;
		RoomResolveData.Instance._event._eventOnSystemMessage -= this.ReceiveSystemMessage;
	}



	public void AddBiTobiList(FishingBarrageItem bi) {
		biList.Add (bi);
	}
	public void RemoveBiFrombiList(FishingBarrageItem bi) {
		biList.Remove (bi);
	}
	public List<FishingBarrageItem> GetBiListMethod() {
		return biList;
	}




	private void ReceiveSystemMessage(CMD_GR_Message msg, int value)
	{
		if (!_showSystemMessage) {
			return;
		}
		// System messages containing this phrase are dropped without being shown.
		if (msg.szContent.Contains ("抱歉")) {
			return;
		}
		string content = Define.FilterText (msg.szContent);
		// After filtering, every space is removed. The history entry uses id 1 and this stripped
		// text.
		string realContent = content.Replace (" ", "");

		FishingHistoryStruct fishingSign = new FishingHistoryStruct();
		fishingSign.id = 1;
		fishingSign.content =realContent;
		this.Show (fishingSign, realContent, SendBarrageEnum.System);
	}

	private void ReceiveChat(CMD_GR_UserChat_Client msg)
	{
		string content = string.Empty;
		FishingHistoryStruct fishingSign = new FishingHistoryStruct();
		fishingSign.id = msg.dwSendUserID;
		int mid;
		// A chat body such as "s:7" names a preset phrase. Removing every "s:" leaves "7", which
		// parses, so the text becomes Chator's entry 7. Text with "s:" that does not reduce to an
		// integer is kept.
		if(msg.szContent.Contains("s:") && int.TryParse(msg.szContent.Replace("s:",string.Empty), out mid))
		{
			msg.szContent =Chator.GetContent (mid);
		}
		// The history entry keeps the unfiltered content; only the barrage text passes through
		// FilterText.
		fishingSign.content = msg.szContent;
		fishingSign.nickname = msg.szSendNickName;
		fishingSign.vip = msg.dwSendVIP;
		// VIP senders are all shown while _showLowVipMessage is on. With it off, only senders
		// whose VIP level is at least the local player's are shown. Non-VIP senders depend on
		// _showNotVipMessage alone.
		if (msg.dwSendVIP > 0)
        {
            if (_showLowVipMessage)
            {
				content = Define.FilterText (msg.szSendNickName) + "VIP" + msg.dwSendVIP + "：" + Define.FilterText (msg.szContent);
                this.Show (fishingSign, content, SendBarrageEnum.VIPPlayer);
            }
            else if (msg.dwSendVIP >= Player.Instance.VIP_Level)
            {
				content = Define.FilterText (msg.szSendNickName) + "VIP" + msg.dwSendVIP + "：" + Define.FilterText (msg.szContent);
                this.Show (fishingSign, content, SendBarrageEnum.VIPPlayer);
            }
            
        }
		else if (_showNotVipMessage)
		{
			content=Define.FilterText (msg.szSendNickName) + "：" + Define.FilterText (msg.szContent);
			this.Show (fishingSign, content, SendBarrageEnum.CommonPlayer);
		}
	}

	public void Show(FishingHistoryStruct msg,string content, SendBarrageEnum sbe,bool islocal =false)
	{
		string showstring = string.Empty;
		// Colour follows the source: common players white, VIP yellow, system red. Player messages
		// go to history as Me when the sender id equals the local user id, and as Player
		// otherwise.
		switch (sbe)
		{
		case SendBarrageEnum.CommonPlayer:
			showstring = ShowABarrage (content, "white",_defaultFontSize, _defaultSpawnEnum);
			if (msg.id == Player.Instance.dwUserID)
			{
				fbpc.PushToHistoryPanel (BubbleType.Me, msg);
			} 
			else
			{
				fbpc.PushToHistoryPanel (BubbleType.Player, msg);
			}
			break;
		case SendBarrageEnum.VIPPlayer:
			showstring = ShowABarrage (content, "yellow",_defaultFontSize, _defaultSpawnEnum);
			if (msg.id == Player.Instance.dwUserID)
			{
				fbpc.PushToHistoryPanel (BubbleType.Me, msg);
			} 
			else
			{
				fbpc.PushToHistoryPanel (BubbleType.Player, msg);
			}
			break;
		case SendBarrageEnum.System:
			showstring = ShowABarrage (content, "red",_defaultFontSize, _defaultSpawnEnum);
			fbpc.PushToHistoryPanel (BubbleType.System, msg);
			break;
		}
	}

		
	public FishingBarrageItem InsANewBarrage()
    {
        // The item joins biList before its Show runs, so CheckIsOverFlow sees it and must skip it
        // by id. Ids come from a per-manager counter.
        GameObject mytemp = ObjectPoolController.Instantiate(BarragePrefab);
        mytemp.transform.SetParent(Canvastra);

        FishingBarrageItem fff = mytemp.GetComponent<FishingBarrageItem>();
        fff.id = idcount++;
		fff.BeRigisterDelegate (this.Init,this.RemoveBiFrombiList);
        AddBiTobiList(fff);
        return fff;
    }
		
    //设计一个接受string的方法
	public string ShowABarrage(string _strContent, Color contentColor)
	{
		string str = _strContent;

		FishingBarrageItem fff = InsANewBarrage ();
		fff.Show(_strContent,contentColor, _defaultFontSize, _defaultSpawnEnum);

		return str;
	}

	/// <summary>
	/// The size tag uses the raw fontSize, while the Text component gets it clamped to
	/// [minFontSize, maxFontSize]. With limits 20 and 40, a request of 50 gives tag 50 but fontSize
	/// 40. The returned copy is always sized 18.
	/// </summary>
	public string ShowABarrage(string _strContent, string colorName, int fontSize,SpawnBarragePosEnum sbpe)
	{
		string str = "<size=" + fontSize + "><color=" + colorName + ">" + _strContent + "</color></size>";

        FishingBarrageItem fff = InsANewBarrage ();
		fff.Show(str, Color.white, Mathf.Clamp(fontSize,minFontSize,maxFontSize),sbpe);
        string ss1 = "<size=18><color=" + colorName + ">" + _strContent + "</color></size>";
        return ss1;
	}
		
	public string ShowABarrage(string _strContent, string colorName)
	{
		string str = "<color=" + colorName + ">" + _strContent + "</color>";

        FishingBarrageItem fff = InsANewBarrage ();
		fff.Show(str, Color.white, _defaultFontSize, _defaultSpawnEnum);

        string ss1 = "<size=18><color=" + colorName + ">" + _strContent + "</color></size>";

		return ss1;
	}

	public string ShowABarrage(string _strContent,int fontSize)
	{
		string str = "<size="+fontSize+">" + _strContent + "</size>";

		FishingBarrageItem fff = InsANewBarrage ();
		fff.Show(str, Color.white, Mathf.Clamp(fontSize,minFontSize,maxFontSize),_defaultSpawnEnum);
		string ss1 = "<size=18>" + _strContent + "</size>";
		return ss1;
	}
    #endregion


    #region MoveBarrage
    /// <returns>场景中的弹幕信息初始化，返回一个指定位置</returns>


    public Vector2 Init(SpawnBarragePosEnum whereSpawn, FishingBarrageItem bm)
    {

	    // Draws a random height in the band for whereSpawn, redrawing while CheckIsOverFlow
	    // rejects it. After 51 rejected redraws the last height is used anyway, so a crowded band
	    // still spawns a line, possibly overlapping.
	    switch (whereSpawn)
	    {
	        case SpawnBarragePosEnum.TopHalf:
                      _fMyPosY = UnityEngine.Random.Range(0, _allSpawnYRangeFloat);
	              	isOKShow = CheckIsOverFlow(bm);	

	              	while (isOKShow == false)
	              	{
		                  _fMyPosY = UnityEngine.Random.Range(0, _allSpawnYRangeFloat);
		                  isOKShow = CheckIsOverFlow(bm);	
		                  _nLoopCount++;
		                  if (_nLoopCount > 50)
		                  {
		                      isOKShow = true;
		                      break;
		                  }
	              	}	
	              	break;
	         case SpawnBarragePosEnum.BottomHalf:
                      _fMyPosY = UnityEngine.Random.Range(-_allSpawnYRangeFloatBottom, 0);
	              	isOKShow = CheckIsOverFlow(bm);	

	              	while (isOKShow == false)
	              	{
		                  _fMyPosY = UnityEngine.Random.Range(-_allSpawnYRangeFloatBottom, 0);
		                  isOKShow = CheckIsOverFlow(bm);

		                  _nLoopCount++;
		                  if (_nLoopCount > 50)
		                  {
		                      isOKShow = true;
		                      break;
		                  }
	              	}	

	              	break;
	         case SpawnBarragePosEnum.Full:
	              	_fMyPosY = UnityEngine.Random.Range(-_allSpawnYRangeFloatBottom, _allSpawnYRangeFloat);
	              	isOKShow = CheckIsOverFlow(bm);	

	              	while (isOKShow == false)
	              	{
		                  _fMyPosY = UnityEngine.Random.Range(-_allSpawnYRangeFloatBottom, _allSpawnYRangeFloat);
		                  isOKShow = CheckIsOverFlow(bm);	

		                  _nLoopCount++;
		                  if (_nLoopCount > 50)
		                  {
		                      isOKShow = true;
		                      break;
		                  }
	              	}	
	              	break;
	    }
              // Reset here so the retry limit counts per barrage rather than across calls.
              _nLoopCount = 0;

		// The start x is offset by half the text width, so a width of 200 gives 669. The Vector3
		// converts to the Vector2 return type, dropping z.
		return new Vector3(569f + bm._strContent.preferredWidth / 2, _fMyPosY, 0);
    }

    /// <summary>
    /// Returns true when _fMyPosY is usable. It returns false if any other item with isBlock set
    /// has its origin within one preferredHeight of this new item above or below. Example: height
    /// 30 and another line at y 100 rule out candidates between 70 and 130. With fewer than two
    /// items in biList it is always true.
    /// </summary>
    private bool CheckIsOverFlow(FishingBarrageItem bm)
    {
        float _height = bm._strContent.preferredHeight;
        if (biList .Count > 1)
        {
			foreach (FishingBarrageItem item in biList)
            {
                if (item.id == bm.id)
                {
                    continue;
                }
                //因为删除后不是马上销毁。所以有残影。所以使用blockPax进行弹幕位置过滤
                if (item.isBlock && _fMyPosY < item._barrageOrigin.y + _height && _fMyPosY > item._barrageOrigin.y - _height)
                {
                    return false;
                }
            }
        }
        return true;
    }
    #endregion
}
