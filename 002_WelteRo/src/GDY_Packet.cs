/*
 * Connects the room and network layer to the GanDengYan table scene by implementing the
 * ClientKernel callbacks. Incoming packets are decoded into command objects and passed to
 * GDY_UI_Main when that scene object exists. When it does not, some values are cached on the
 * GDY_Data singleton so the scene can pick them up later, and others are dropped. Outgoing actions
 * go through RoomResolveData. Sending a card also plays sounds and card effects and writes a
 * record line. GDY_Data and Player.Instance act as the shared state.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Common.NetWork;
using DG.Tweening;

public class GDY_Packet : Sing_SK<GDY_Packet>, ClientKernel 
{
    public GDY_Packet()
    {
        
    }

    public string OnReturnModulName()
    {
        return "GanDengYan";
    }

    public string OnReturnRelativeFilePath()
    {
        return "Scene_GDY";
    }

    public string OnReturnSceneName()
    {
        return "Scene_GDY";
    }

    /// <summary>
    /// Restores table state from a scene snapshot. Only the playing status carries data, and it is
    /// decoded into GDY_Data before the UI check, so the snapshot survives even if the scene has
    /// not loaded yet.
    /// </summary>
    public bool OnGameSceneMessage(byte cbGameStatus, ByteBuffer buf, byte[] buffer)
    {
        switch (cbGameStatus)
        {
            case (byte)SceneType_GDY.Free:
                break;
            case RoomCmd.GS_WK_PLAYING:
                Sing_SK<GDY_Data>.Instance.m_Data_Play = new CMD_S_StatusPlay_GDY(buf);
                break;
        }

        if (GDY_UI_Main.Instance != null)
        {
            switch (cbGameStatus)
            {
                case (byte)SceneType_GDY.Free:
                    break;
                case RoomCmd.GS_WK_PLAYING:
                    GDY_UI_Main.Instance.Receive_ResetGamePhase(Sing_SK<GDY_Data>.Instance.m_Data_Play);
                    break;

            }
            // The snapshot was applied, so no reload is pending.
            Sing_SK<GDY_Data>.Instance.m_bReLoad = false;
        }
        else
        {
            Debug.Log("场景未加载！！！");
            // Flags that m_Data_Play still has to be applied once the scene loads.
            Sing_SK<GDY_Data>.Instance.m_bReLoad = true;
        }

        return true;
    }

    /// <summary>
    /// Every sub-command goes through ResolveDataInfo. Game end and result-request also set the
    /// caller's reset flag. ResolveDataInfo has no branch for result-request, so for that id only
    /// the flag changes.
    /// </summary>
    public bool OnGameMessage(int wSubCmdID, ByteBuffer buf, byte[] buffer, int wDataSize, ref bool reset)
    {
        Sing_SK<GDY_Packet>.Instance.ResolveDataInfo(buf, wSubCmdID);
        if (wSubCmdID == (int)SUB_S.S_GAME_END
            || wSubCmdID == (int)SUB_S.S_REQUEST_RESULT)
        {
            reset = true;
        }
        return true;
    }

    /// <summary>
    /// The score goes straight to the bottom panel when the scene exists, otherwise it is stored
    /// for later.
    /// </summary>
    public void UpdateUserScore(CMD_GR_UserScore UserScore)
    {
        if (GDY_UI_Main.Instance)
        {
            GDY_UI_Main.Instance.m_bottonModule.OnData(UserScore);
        }
        else
        {
            Sing_SK<GDY_Data>.Instance.m_UserScore = UserScore;
        }
    }

    public void OnOrtherUserJoin(tagUserInfoHead userinfo)
    {
        if (GDY_UI_Main.Instance != null)
        {
            GDY_UI_Main.Instance.ReceiveOtherEnter(userinfo);
        }
    }

    /// <summary>
    /// Only reacts to other players: it shows their ready marker, hides their countdown and plays
    /// the ready sound. The local player's own ready is ignored here.
    /// </summary>
    public void OnUserReady(int mChairID, int mUserID)
    {
        if (mUserID != Player.Instance.dwUserID)
        {
            if (GDY_UI_Main.Instance != null)
            {
                GDY_UI_Main.Instance.m_centerModule.showZhunBei(mChairID, true);
                GDY_UI_Main.Instance.m_centerModule.ShowOtherTime(mChairID, false, false);
                GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Player_Ready);
            }
        }
    }

    /// <summary>
    /// The score reaches the match panel only when both the scene and the panel exist. Otherwise
    /// the whole order data is cached.
    /// </summary>
    public void OnMatchOrderData(tagOrderData orderData)
    {
        if (GDY_UI_Main.Instance != null && GDY_UI_Main.Instance.m_PanelMatch != null)
        {
            GDY_UI_Main.Instance.m_PanelMatch.UpdateScore(orderData.lScore);
        }
        else
        {
            Sing_SK<GDY_Data>.Instance.m_OrderData = orderData;
        }
    }

    public GameMatch OnGetMatchPanel()
    {
        if (GDY_UI_Main.Instance != null)
        {
            return GDY_UI_Main.Instance.m_PanelMatch;
        }
        return null;
    }

    public void OnShowMatchReward()
    {
        if (GDY_UI_Main.Instance != null)
        {
            GDY_UI_Main.Instance.OpenEndMatch();
        }
    }

    public void OnUserFreeStatus(CMD_GR_UserStatus userInfo)
    {
        if(GDY_UI_Main.Instance == null)
        {
            return;
        }
        // For another player, only their seat info is hidden. For the local player the table UI is
        // reset: bottom module, trustee mask and state, first-notice flag, and the table user
        // list.
        if(userInfo.dwUserID != Player.Instance.dwUserID)
        {
            GDY_UI_Main.Instance.HidOtherMsg(userInfo.dwUserID);
        }
        else
        {
            GDY_UI_Main.Instance.m_bottonModule.Reset();
            GDY_UI_Main.Instance.SetTrusteeMask(true);
            GDY_UI_Main.Instance.m_cardMoudle.m_bottomCards.SetTrustee(false);
            Sing_SK<GDY_Data>.Instance.FirstNotice = true;
            Player.Instance.m_TableUserList.Clear();
        }
    }

    /// <summary>
    /// Decodes each known sub-command from buf even when the scene is absent.
    /// </summary>
    public void ResolveDataInfo(ByteBuffer buf, int subID)
    {
        if (subID == (int)SUB_S.S_GAME_START)   //游戏开始
        {
            CMD_S_GameStart_GDY gameStart = new CMD_S_GameStart_GDY(buf);
            if (GDY_UI_Main.Instance != null)
            {
                GDY_UI_Main.Instance.ReceiveGameStart(gameStart);
            }
        }
        else if (subID == (int)SUB_S.S_NOTIFY_OUTCARD)   //用户出牌
        {
            CMD_S_OutCard_GDY CMD_S_OutCard = new CMD_S_OutCard_GDY(buf);
            if (GDY_UI_Main.Instance != null)
            {
                GDY_UI_Main.Instance.ReceiveSendCard(CMD_S_OutCard);
            }
            // Out-card and pass packets always update the break-line data, whatever the UI state,
            // so a later reconnect has the current round.
            Sing_SK<GDY_Data>.Instance.UpdateBreakLineData_Out(CMD_S_OutCard);
        }
        else if (subID == (int)SUB_S.S_NOTIFY_PASS)   //过牌
        {
            CMD_S_PassCard_GDY CMD_S_PassCard = new CMD_S_PassCard_GDY(buf);
            if (GDY_UI_Main.Instance != null)
            {
                GDY_UI_Main.Instance.ReceiveNotCard(CMD_S_PassCard);
            }
            Sing_SK<GDY_Data>.Instance.UpdateBreakLineData_Pass(CMD_S_PassCard);
        }
        else if (subID == (int)SUB_S.S_GAME_END)
        {
            // Game end returns the state to Free and clears the break-line flag before any UI
            // work, then switches to the free music.
            Sing_SK<GDY_Data>.Instance.m_State = SceneType_GDY.Free;
            Sing_SK<GDY_Data>.Instance.m_bBreakLine = false;

            GDY_Sound.Instance.PlayMusic_SK(SoundTypeGDY.Music_Free);
            CMD_S_GameEnd_GDY GameEnd = new CMD_S_GameEnd_GDY(buf);

            if (GDY_UI_Main.Instance != null)
            {
                GDY_UI_Main.Instance.ShowEndOtherCard(GameEnd);
                GDY_UI_Main.Instance.SetWinDialogData(GameEnd, false);
            }
        }

    }

    public void Send_Ready()
    {
        RoomResolveData.Instance.Send_Ready();
    }

    /// <summary>
    /// After asking for a new desk, the current scene is marked as the hall.
    /// </summary>
    public void Send_ChangeDesk()
    {
        RoomResolveData.Instance.Send_ChangeDesk();
        Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_Hall;
    }

    public void Send_LeaveDesk()
    {
        RoomResolveData.Instance.Send_LeaveDesk();
    }
    public void Send_ExitGame()
    {
        RoomResolveData.Instance.Send_ExitGame();
    }
    public void Send_PassCard()
    {
        GDY_Sound.Instance.PlaySound_Pass(Player.Instance.cbGender);
        // Pass sends a header with no body, using the same main command as Send_Card but a
        // different sub id.
        RoomResolveData.Instance.OnlySendHead(100, 2);
    }

    public void Send_Card(List<GameObject> listSelectCards)
    {
        // An empty or null selection sends nothing and plays nothing.
        if(listSelectCards == null || listSelectCards.Count == 0)
        {
            return;
        }
        List<Card_GDY> listCards = GDY_Define.GetCardList(listSelectCards);
        byte cbCardType = (byte)Sing_SK<GDY_Logic>.Instance.GetCardType(listCards);
        int Len = listSelectCards.Count;
        CMD_C_OutCard_GDY cmd_C_OutCard = new CMD_C_OutCard_GDY();
        byte[] bytes = GetCardValue(listSelectCards);
        // Card ids are packed into a fixed 27-byte field, padded with zeros past the played count.
        cmd_C_OutCard.m_iUserOutCard = GetNewCardValue(bytes, 27);
        // The count tells the receiver how many leading bytes of the 27 are real cards.
        cmd_C_OutCard.m_iOutCardCount = (byte)Len;
        cmd_C_OutCard.Init(100, 1);

        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Card_Out);
        
        // IsYaPai is evaluated for the local seat and passed to the card voice selection.
        bool isYapai = Sing_SK<GDY_Data>.Instance.IsYaPai(Player.Instance.nSeatID);
        GDY_Sound.Instance.PlaySoundCard(Player.Instance.cbGender, cbCardType, cmd_C_OutCard.m_iUserOutCard, isYapai);

        GDY_Sound.Instance.PlaySoundBomb(cbCardType);

        GDY_UI_Main.Instance.PlayCardEffect(Player.Instance.nSeatID, cbCardType, Len);

        // The one-card warning plays once per seat. For example, with 3 cards in hand, playing 2
        // leaves 1, so the sound plays and m_SoundOne stops it from repeating.
        if (Sing_SK<GDY_Data>.Instance.m_MyCardList.Count - Len == 1 &&
            !Sing_SK<GDY_Data>.Instance.m_SoundOne[Player.Instance.nSeatID])
        {
            Sing_SK<GDY_Data>.Instance.m_SoundOne[Player.Instance.nSeatID] = true;
            GDY_Sound.Instance.PlaySexSound(SoundTypeGDY.Sound_OneCard, Player.Instance.cbGender);
        }

        // Logs the local play using the padded array and the real count.
        string str = "自己出牌：" + Sing_SK<GDY_Data>.Instance.GetRecordText(cmd_C_OutCard.m_iUserOutCard, cmd_C_OutCard.m_iOutCardCount);
        RoomResolveData.Instance.RecordMsg(str);
    }

    /// <summary>
    /// Takes the first byte of BitConverter's output for each card id, which is the low byte on
    /// little-endian platforms. For example, id 0x0105 becomes 0x05. A null list gives an empty
    /// array.
    /// </summary>
    byte[] GetCardValue(List<GameObject> list)
    {
        if(list == null)
        {
            return new byte[0];
        }
        byte[] bytes = new byte[list.Count];
        Card_GDY card = null;
        for(int i = 0; i < list.Count; i++)
        {
            card = list[i].GetComponent<CardList_GDY>().m_cardInfo;
            bytes[i] = System.BitConverter.GetBytes(card.m_nId)[0];
        }

        return bytes;
    }

    /// <summary>
    /// Copies bytes into a new array of length n and zero-fills the rest. For example, 5 cards give
    /// 5 ids followed by 22 zeros when n is 27. bytes.Length must not exceed n, or the copy loop
    /// writes past the end of newbytes.
    /// </summary>
    byte[] GetNewCardValue(byte[] bytes, int n)
    {
        byte[] newbytes = new byte[n];
        int len = n - bytes.Length;
        for (int i = 0; i < bytes.Length; i++)
        {
            newbytes[i] = bytes[i];
        }
        for (int i = 0; i < len; i++)
        {
            newbytes[bytes.Length + i] = 0x0;
        }
        return newbytes;
    }
}
