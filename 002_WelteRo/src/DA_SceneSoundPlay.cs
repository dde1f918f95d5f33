using UnityEngine;
/// <summary>
/// Values of the common sounds form the clip name in PlayCommonSound. This copy, with other values,
/// is left out of the build: the enum in Enum.cs is the one used (Sound_Common_Take_Card gives "Sound_Common_99").
/// </summary>
#if false
public enum DA_SoundType
{
    Sound_PassCard = 0,  //不要
    Sound_An_Da = 1,     //暗大
    Sound_Show_A = 2,    //亮A
    Sound_Show_DoubleA = 3, //亮双A
    Sound_Ming_Da = 4,      //明大
    Sound_Qi = 5,           //弃牌
    Sound_Common_Click = 10, //按键点击音效
    Sound_Common_Ready = 11, //准备音效
    Sound_Common_Chu_A = 12, //出A音效
    Sound_Common_Bomb1 = 13, //普通炸弹
    Sound_Common_Bomb2 = 14, //炸弹
    Sound_Common_Bomb3 = 15, //炸弹
    Sound_Common_Bomb4 = 16, //炸弹
    Sound_Common_Bomb5 = 17, //炸弹
    Sound_Common_Bomb6 = 18, //炸弹
    Sound_Common_Bomb7 = 19, //炸弹
    Sound_Common_Take_Card = 20//切牌
}
#endif
public class DA_SceneSoundPlay : Singleton<DA_SceneSoundPlay>
{
    private AudioObject m_CurMusic;

    /// <summary>
    /// 播放声音
    /// </summary>
    public void PlaySingleSound(DA_SoundType type, int wChairID)
    {
        string name = string.Empty;
        switch (type)
        {
            case DA_SoundType.Sound_PassCard:
                name = "dialect_passcard"; //过牌
                break;
            case DA_SoundType.Sound_An_Da:
                name = "dialect_show_an"; //暗大
                break;
            case DA_SoundType.Sound_Show_A:
                name = "dialect_show_dan"; //明A
                break;
            case DA_SoundType.Sound_Show_DoubleA:
                name = "dialect_show_du"; //明双A
                break;
            case DA_SoundType.Sound_Ming_Da:
                name = "dialect_show_follow"; //继续抢
                break;
            case DA_SoundType.Sound_Qi:
                name = "dialect_cardtype_qi"; //弃牌
                break;
        }

        //判断性别
        if (Singleton<DA_SceneDataMgr>.Instance.PlayerList.Length <= wChairID)
        {
            return;
        }
        if (Singleton<DA_SceneDataMgr>.Instance.PlayerList[wChairID].cbGender == 0)
        {
            name = "female_" + name;
        }
        Debug.Log("播放音效： "+ name);
        PlaySound_DA(name);
    }

    /// <summary>
    /// 播放普通音效
    /// </summary>
    public void PlayCommonSound(DA_SoundType type)
    {
        int value = (int)type;
        PlaySound_DA(string.Format("Sound_Common_{0}", value));
    }

    /// <summary>
    /// //播放出牌音效
    /// </summary>
    public void PlayOutCard(byte cbCardType, byte[] cbCardData, byte cbCardCount, int wChairID)
    {
        byte mValue = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardValue(cbCardData[0]); //获得最大的值
        string name = string.Empty;
        switch (cbCardType)
        {
            case 1://单牌类型
                {
                    name = string.Format("dialect_cardtype_dan_{0}", mValue);
                    break;
                }
            case 3:
                {
                    name = string.Format("dialect_cardtype_dan_{0}", mValue);
                    break;
                }
            case 4:
                {
                    PlayCommonSound(DA_SoundType.Sound_Common_Chu_A);
                    break;
                }
            case 2://对牌类型
                {
                    name = string.Format("dialect_cardtype_dui_{0}", mValue);
                    break;
                }
            case 7://三条类型
                {
                    PlayCommonSound(DA_SoundType.Sound_Common_Bomb3);
                    name = string.Format("dialect_cardtype_san_{0}", mValue);
                    break;
                }
            case 5://单龙
                {
                    name = "dialect_cardtype_danlong";
                    break;
                }
            case 6://双龙
                {
                    name = "dialect_cardtype_shuanglong";
                    break;
                }
            case 10://连炸弹
                {
                    name = "dialect_cardtype_liangzhudan";
                    PlayCommonSound(DA_SoundType.Sound_Common_Bomb6);
                    break;
                }
            case 8://大小炸
                {
                    // The sound and voice depend on the card count: 4 gives the bomb voice with
                    // the value, 5 and other counts give the same voice with different effect
                    // sounds.
                    if (cbCardCount == 4)
                    {
                        PlayCommonSound(DA_SoundType.Sound_Common_Bomb4);
                        name = string.Format("dialect_cardtype_si_{0}", mValue); //炸弹
                    }
                    else if (cbCardCount == 5)
                    {
                        PlayCommonSound(DA_SoundType.Sound_Common_Bomb5);
                        name = "dialect_cardtype_dadanzi"; //炸弹
                    }
                    else
                    {
                        PlayCommonSound(DA_SoundType.Sound_Common_Bomb6);
                        name = "dialect_cardtype_dadanzi"; //大单牌
                    }
                    break;
                }
            case 9://至尊黑桃A至尊红桃A
                {
                    PlayCommonSound(DA_SoundType.Sound_Common_Bomb6);
                    name = "dialect_cardtype_2king"; //两王
                    break;
                }
            case 11://夹八牌
                {
                    name = "dialect_cardtype_jaiba"; //夹八
                    break;
                }
            case 12://真七牌/真八牌
                {
                    PlayCommonSound(DA_SoundType.Sound_Common_Bomb7);
                    if (cbCardCount == 7)
                    {
                        name = "dialect_cardtype_zhenqi"; //真七牌
                    }
                    else
                    {
                        name = "dialect_cardtype_zhenba"; //真八牌
                    }
                    break;
                }
            case 13://闷三网
                {
                    PlayCommonSound(DA_SoundType.Sound_Common_Bomb7);
                    name = "dialect_cardtype_3king"; //闷三网
                    break;
                }
            case 14://闷四网
                {
                    PlayCommonSound(DA_SoundType.Sound_Common_Bomb7);
                    name = "dialect_cardtype_4king"; //闷四网
                    break;
                }
            case 15://四翻板
                {
                    PlayCommonSound(DA_SoundType.Sound_Common_Bomb7);
                        name = string.Format("dialect_cardtype_dui_{0}", mValue); //对二
                    break;
                }
        }
        //判断性别
        if (Singleton<DA_SceneDataMgr>.Instance.PlayerList[wChairID].cbGender == 0)
        {
            name = "female_" + name;
        }
        PlaySound_DA(name);
    }

    /// <summary>
    /// 是否能播放音乐
    /// </summary>
    private bool IsCanPlay()
    {
        if (Player.Instance.m_SceneID == Define.m_SceneID_DA)
        {
            if (DRAVOLIN.DaA.DA_SceneRuntime.Instance == null)
            {
                return false;
            }
            if (Singleton<DA_SceneUIMgr>.Instance.m_AudioController == null)
            {
                RoomResolveData.Instance.RecordMsg("音乐");
                return false;
            }
        }
        return true;
    }

    private void PlaySound_DA(string name)
    {
        //没有声音返回
        if (Player.Instance.m_bMute == 1)
        {
            return;
        }
        SoundManager.Instance.PlaySound(name);
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayMusic_DA()
    {
        string name = "music1";

        Debug.Log("播放背景音效");
        SoundManager.Instance.PlayMusic(name);
    }

    public void ResetVolume(LobbyResolveData.MsgType type, float music = 0.5f, float sound = 0.5f, int mute = 0)
    {
    }
}
