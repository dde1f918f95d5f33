using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
#if UNITY_EDITOR
using UnityEditor;
#endif

#pragma warning disable 0168
#pragma warning disable 0219

//客户端参数声明文件

public class Define : MonoBehaviour
{
    #region 固定大厅场景名字

    public const string Prefab_Massage = "Message.assetbundle";

    //大厅
    public const string Scene_Hall = "Lobby.unity3d";

    public const string Str_SDKEventGOName = "SDKManager";

    #endregion

    #region 固定大厅场景ID

    public static int m_SceneID_Hall = 0;
    public static int m_SceneID_DDZ = 117;
    public static int m_SceneID_SK = 74;
    public static int m_SceneID_SK_4 = 73;
    public static int m_SceneID_GD = 121;
    public static int m_SceneID_BH = 141;
    public static int m_SceneID_BH_B3 = 142;
    public static int m_SceneID_OX = 105;
    public static int m_SceneID_DA = 606;
    public static int m_SceneID_Fishing = 605;
    public static int m_SceneID_WHMJ = 607;
    public static int m_SceneID_DC = 1701;
    public static int m_SceneID_BJ = 72;
    public static int m_SceneID_HWEDY = 608;
    public static int m_SceneID_Thirteen = 13;
    public static int m_SceneID_Zhajinhua = 201;
    public static int m_SceneID_GDY = 609;
    public static int m_SceneID_GDY_2 = 700;

    #endregion

    #region

    public static bool m_bShow = true;

    #endregion

    #region 客户端系统消息定义

    public static int MAX_GAME_SYSMSG_COUNT = 20;
    public static int SUB_CS_SYSTEM_MSG = 0;
    public static int SUB_CS_EXCHANGE_MSG = 1;
    public static int SUB_CS_MATCH_MSG = 2;
    public static int SUB_CS_LUCKY_MSG = 3;
    public static int SUB_CS_SPEAKER_MSG = 4;		//发送喇叭
    public static int SUB_CS_USER_TALK = 5;

    #endregion

    #region 固定为无效的参数定义

    public const int INVAILD_CHAIR = -1;		//无效chairid
    public const int INVAILD_TABLE = -1;		//无效tableid

    public const int HeadCmdSize = SocketConfig.HEAD_LEN;
    public const int GR_NICK_NAME = 32;
    public const int GAME_PLAYER = Friend_DA_CMD_Define.GAME_PLAYER;
    public const int CREATE_FRIEND_ROOM_OK = 1;
    public const int m_SceneTypeFriend = 1;
    public const int m_GameType = 2;
    public const int m_SceneTypeMatch = 4;
    public enum PlayType { Game_FRIEND_PLAY = m_SceneTypeFriend, Share_FRIEND_PLAY = 3 }
    public const int US_FREE = (int)PlayerState.Free;
    public const int US_SIT = (int)PlayerState.Sit;
    public const int US_READY = (int)PlayerState.Ready;
    public const int US_PLAYING = (int)PlayerState.Play;
    public const int US_OFFLINE = (int)PlayerState.OffLine;

    #endregion

    #region 资源路径与名称定义

    public static string Sound_Thirteen = "Sound/Thirteen/";
    public static string EffectPath = "Effects/2D/";

    public static string WGameDefineID_CheckShowWeChatLoginVersion = "WeChatLoginVersion";
    public static string WGameDefineID_ShareURL = "ShareURL";
    public static string WGameDefineID_QuickStartForceFirstRoom = "QuickStartForceFirstRoom";
    public static string BeenLoaded = "BeenLoaded";
    public static string LoginNameTXT = "LoginName.txt";
    public static string ModelName_WHMJ = "MaJiang";
    public static string SceneName_WHMJ = "MaJiang";
    public static string LayerName_UI = "UI";
    public static string LayerName_Bullet = "Bullet";
    public static string LayerName_Fish = "Fish";
    public static string LayerName_FishSprite = "FishSprite";
    public static string LayerName_AutoAimFish = "AutoAimFish";
    public static int LayerIndex_IgnorRaycast = 2;
    public static string PathName_Fishing = "Fishing";
    public static string PathName_FishingBulletSprite = "Bullet";
    public static string PathName_FishingFish = "Fish";
    public static string PathName_FishingGroup = "FishGroup";
    public static string PathName_FishingBG = "FishingBG";
    public static string PathName_FishingBase = "Base";
    public static string PathName_FishingSkillIcon = "SkillIcon";
    public static string PathName_FishIcon = "FishIcon";
    public static string PathName_Lobby = "Lobby";
    public static string PathName_FishingMultiText = "Fishing/MultiText";
    public static string PathName_Effect = "Effect";
    public static string PathName_MaJiang = "MaJiang";
    public static string PathName_BaoJian = "BaoJian";
    public static string PathName_MJBrightGroup = "BrightGroup";
    public static string PathName_DaDaA = "DaDaA";
    public static string PathName_HongWu = "HongWu";
    public static string PathName_QingQiu = "QingQiu";
    public static string PathName_Common = "Common";
    public static string Sound_GD = "Sound/GD_Sound/";
    public static int GameDefineID_CannonInterval = 1;
    public static int GameDefineID_CannonAngleLimit = 2;
    public static int GameDefineID_FishBoomParam = 3;
    public static int GameDefineID_BulletLvMapDesEffectIndex = 4;
    public static int GameDefineID_FishingRoomGoldLimit = 5;
    public static int GameDefineID_FishingPlayerAFKCheckDur = 6;
    public static int GameDefineID_VoiceRecord = 7;
    public static string Prefix_BulletSpriteName = "Bullet";
    public static string Prefix_FishPrefab = "Fish_";
    public static string Prefix_FishGroupPrefab = "FishGroup_";
    public static string Prefix_FishingBG = "FishingBG";
    public static string Prefix_CoinEffectPrefab = "CoinEffect_";
    public static string Prefix_FishIcon = "FishIcon";
    public static string Prefix_FishingMultiText = "Multi";
    public static string Prefix_BulletDesEffect = "hit";
    public static string Prefix_MJBrightGroup = "MaJiangBrightGroup";
    public static string Prefix_MJDiceFace = "ShaiZiValue";
    public static int Fishing_InvalidGroupId = -1;
    public static int Fishing_NetMaxCount = 1;
    public static string Str_CannonAnimName_Fire = "fire";
    public static string Str_CannonAnimName_Ready = "ready";
    public static string Str_CannonAnimName_Stand = "stand";
    public static string Str_CannonShootEventName = "Bullet";

    #endregion

    #region

    public static int m_MaxBackCardNum = 3;
    public static List<int> m_HallSceneList = new List<int>();

    #endregion

    #region

    #region iTunes产品ID定义
    //iTunes内购的产品ID定义
    public static string m_ProduceID_ios;
    #endregion

    public static int m_RuleID = 0;

    public static string httpRoot = "https://dda-ios-pay.example/ddz_pay.php";
    public static int PayID = m_SceneID_SK;
    public static void Set_SDk_Value(int sceneId)
    {
        m_RuleID = sceneId;
        string prefix = "sk";
        m_ProduceID_ios = "com.example.ersk.";
        if (sceneId == m_SceneID_SK || sceneId == m_SceneID_SK_4)
        {
            httpRoot = "https://sk-ios-pay.example/ddz_pay.php";
            ShareUrl = "http://sk.example";
            ShareTitle = "双扣（3D）-示例游戏中心十年经典";
            UmengAppkey = "YOUR_UMENG_APPKEY_SK";
            PayID = m_SceneID_SK;
            m_ProduceID_ios = "com.example.ersk.";
            prefix = "sk";
            m_HallSceneList.Add(m_SceneID_Fishing);
            RQcodeLink = "http://share-sk.example/";
        }
        else if (sceneId == m_SceneID_GD)
        {
            UmengAppkey = "YOUR_UMENG_APPKEY_GD";
            httpRoot = "https://gd-ios-pay.example/ddz_pay.php";
            ShareUrl = "http://gd.example";
            ShareTitle = "示例掼蛋（3D炫酷版）-江苏安徽人都在玩的游戏";
            PayID = m_SceneID_GD;
            m_ProduceID_ios = "com.example.gd.";
            prefix = "gd";
            m_HallSceneList.Add(m_SceneID_GD);
            m_HallSceneList.Add(m_SceneID_Fishing);
            RQcodeLink = "http://share.example/";
        }
        else if (sceneId == m_SceneID_DC)
        {
            UmengAppkey = "YOUR_UMENG_APPKEY_DC";
            httpRoot = "http://mobile.pay.example/dc_pay.php";
            ShareUrl = "http://dc.example";
            ShareTitle = "打储（示例游戏）-十年经典";
            PayID = m_SceneID_DC;
            m_ProduceID_ios = "com.example.dc.";
            prefix = "dc";
            m_HallSceneList.Add(m_SceneID_DC);
            m_HallSceneList.Add(m_SceneID_Fishing);
            RQcodeLink = "http://share-dc.example/";
        }
        else if (sceneId == m_SceneID_BJ)
        {
            UmengAppkey = "YOUR_UMENG_APPKEY_BJ";
            httpRoot = "https://bj-ios-pay.example/ddz_pay.php";
            ShareUrl = "http://bj.example";
            ShareTitle = "包尖（3D）-示例游戏中心十年经典";
            PayID = m_SceneID_BJ;
            m_ProduceID_ios = "com.example.bj.";
            prefix = "bj";
            m_HallSceneList.Add(m_SceneID_BJ);
            m_HallSceneList.Add(m_SceneID_Fishing);
            m_HallSceneList.Add(m_SceneID_OX);
            m_HallSceneList.Add(m_SceneID_Thirteen);

            RQcodeLink = "http://share-bj.example/";
        }
        else if (sceneId == m_SceneID_DA)
        {
            prefix = "dda";
            PayID = m_SceneID_DA;
            UmengAppkey = "YOUR_UMENG_APPKEY_DA";
            ShareUrl = "https://dda.example";
            PayID = m_SceneID_DA;
            m_ProduceID_ios = "com.example.da.";
            SocketConfig.host = "dda_mobile_android_login_1.example";
            m_HallSceneList.Add(m_SceneID_DA);
            m_HallSceneList.Add(m_SceneID_GDY);
            m_HallSceneList.Add(m_SceneID_Fishing);
        }
        else
        {
            httpRoot = "http://mobile.pay.example/ddz_pay.php";
            ShareUrl = "http://sk.example";
            ShareTitle = "示例平台首款移动棋牌游戏";
            UmengAppkey = "YOUR_UMENG_APPKEY_SK";
            PayID = m_SceneID_SK;
            m_HallSceneList.Add(m_SceneID_DA);
            m_HallSceneList.Add(m_SceneID_Fishing);
        }
    }

    public static string ShareTitle = "示例打大幺（3D炫酷版）-内蒙经典游戏";
    public static string ShareUrl = "http://dda.example";
    public static string UmengAppkey = "YOUR_UMENG_APPKEY_SK";

    public static string ChannelName = "None";
    public static void Set_Channel(string name)
    {
        Define.ChannelName = name;
    }

    public static string StoreLink = "http://jump.example";

    public static string RQcodeLink = "http://share.example/";

    public static bool bRequestTask = false;

    public static string mwShareUrl = "https://a.mlinks.cc/YOUR_MLINK_KEY";

    #endregion

    public static void DeleteChild(Transform parent)
    {
        if (parent == null)
        {
            return;
        }

        if (parent.childCount == 0)
        {
            return;
        }
        int i = 0;
        while (i < parent.childCount)
        {
            Transform t = parent.GetChild(i);
            if (t == null)
            {
                i++;
            }
            t.SetParent(null);
            ObjectPoolController.Destroy(t.gameObject);
            t = null;
        }
    }

    public static string GetFontText(int score, bool bArtFront = true, bool bSing = false)
    {
        string strFont = string.Empty;
        string strW = "w";
        string strY = "y";
        if (!bArtFront)
        {
            strW = "万";
            strY = "亿";
        }
        float fScore = Math.Abs(score) * 1.0f;

        if (fScore < 10000)
        {
            strFont = fScore.ToString();
        }
        else if (fScore < 1000000) //<100万
        {
            strFont = (Math.Round(fScore / 10000, 2)).ToString() + "" + strW;
        }
        else if (fScore < 100000000) //<1亿
        {
            strFont = ((int)(fScore / 10000)).ToString() + strW;
        }
        else
        {
            strFont = (Math.Round(fScore / 100000000, 2)).ToString() + "" + strY;
        }

        if (bSing)
        {
            if (score >= 0)
            {
                strFont = "+" + strFont;
            }
            else
            {
                strFont = "-" + strFont;
            }
        }
        return strFont;
    }

    public static string[] GetSplitStrArr(string content, string strSeparator)
    {
        char[] ch = strSeparator.ToCharArray();
        string[] strArr = content.Split(ch);

        return strArr;
    }

    //判断是否含有非ASCII字符（汉字）
    public static bool IsChineseName(string text)
    {
        string tags = text;
        char c;
        for (int i = 0; i < tags.Length; i++)
        {
            c = (char)tags[i];
            if (c > 127)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsDigitCheck(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        string tags = text;
        char c;
        for (int i = 0; i < tags.Length; i++)
        {
            c = (char)tags[i];
            if (c == 0)
            {
                continue;
            }
            else if (!char.IsDigit(c))
            {
                return false;
            }
        }


        return true;
    }

    public static Sprite GetCardSprite(int index)
    {
        if (Global.Instance == null)
        {
            return null;
        }
        return Global.Instance.NumList.FindCard(index);
    }

    public static Sprite GetBhBigCardSprite(int index)
    {
        return Global.Instance.NumList.FindCard_BhBig(index);
    }

    public static Sprite GetBhSmallCardSprite(int index)
    {
        return Global.Instance.NumList.FindCard_BhSmall(index);
    }

    public static Sprite GetBhZhangImg(int index)
    {
        return Global.Instance.NumList.FindZhang(index);
    }

    public static string GetSoundByType(SoundType type)
    {
        string source = string.Empty;
        switch (type)
        {
            case SoundType.Sound_Btn:
                source = "anjian";
                break;
            case SoundType.Sound_alert:
                source = "alert";
                break;
            case SoundType.Sound_papa_auto:
                source = "papa_auto";
                break;
            case SoundType.Sound_papa_page:
                source = "papa_page";
                break;
            case SoundType.Sound_papa_run:
                source = "papa_run";
                break;
            case SoundType.Sound_papa_start:
                source = "papa_start";
                break;
            case SoundType.Sound_papa_end:
                source = "papa_end";
                break;

            case SoundType.Sound_Back:
                source = "click_back";
                break;
            default:
                break;
        }
        return source;
    }

    public static bool DNSToIP(string dns, ref string ip)
    {
        IPHostEntry hostInfo = null;
        try
        {
            hostInfo = Dns.GetHostEntry(dns);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            Global.Instance.Dialog.ShowOne("网络已经断开！dns = " + dns, delegate()
            {
                Debug.Log("Quit Game!");
                Application.Quit();
            });
            return false;
        }

        ip = hostInfo.AddressList[0].ToString();
        return true;
    }

    public static string DnsToIp(string dns)
    {
        IPHostEntry hostInfo = null;
        try
        {
            hostInfo = Dns.GetHostEntry(dns);
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
            Global.Instance.Dialog.ShowOne("网络已经断开！dns = " + dns, delegate ()
            {
                Debug.Log("Quit Game!");
                Application.Quit();
            });
            return string.Empty;
        }
        return hostInfo.AddressList[0].ToString();
    }

    public static void Play_EditAnimation(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        var t = obj.GetComponent<DG.Tweening.DOTweenAnimation>();
        if (t != null)
        {
            t.DOPlay();
        }
    }

    //发牌
    public static void Play_SendCard(GameObject obj, Vector3 pos, float time = 0.2f, float scal = 0.9f)
    {
        if (obj == null)
        {
            return;
        }

        obj.transform.DOLocalMove(pos, time);
        DG.Tweening.Tweener tw1 = obj.transform.DOScale((scal - 0.2f), 0.05f);


        tw1.SetDelay(time);
        DG.Tweening.Tweener tw = obj.transform.DOScale(scal, 0.05f);
        tw.SetDelay(time + 0.1f);
    }

    //看牌
    public static void Play_LookCard(GameObject obj, Vector3 pos, Sprite image, float time = 0.5f, float scal = 0.9f)
    {
        if (obj == null)
        {
            return;
        }
        DG.Tweening.Tweener tw = obj.transform.DOLocalMove(pos, time);

        obj.transform.DOScale(scal, time);

        tw.OnComplete(delegate ()
        {
            //翻牌
            DG.Tweening.Tweener tw2 = obj.transform.DORotate(new Vector3(0, 180, 0f), time / 2f);
            tw2.SetEase(DG.Tweening.Ease.Linear);

            tw2.OnComplete(delegate ()
            {
                obj.transform.localRotation = Quaternion.identity;

                var image2 = obj.GetComponent<UnityEngine.UI.Image>();
                if (image2 != null)
                {
                    image2.overrideSprite = image;
                }
            });
        });
    }

    public static void Play_ResetPos(GameObject obj, float x, float time = 0.1f)
    {
        if (obj == null)
        {
            return;
        }
        obj.transform.DOLocalMoveX(x, time);
    }

    public static void Play_ResetPos(GameObject obj, Vector3 x, float time = 0.1f)
    {
        if (obj == null)
        {
            return;
        }
        obj.transform.DOLocalMove(x, time);
    }

    public static void ScalBackGround_1(Transform obj)
    {
        if (obj == null)
        {
            return;
        }
        float value = Screen.height * 1.0f / Screen.width;
        float pbvalue = 0.5633803f;
        if (value > pbvalue)
        {
            float scalNumber = value / pbvalue;
            obj.GetComponent<RectTransform>().localScale = new Vector3(scalNumber, scalNumber, scalNumber);
        } 
    }

    public static void ScalBackGround_2(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        float oldScal = obj.transform.localScale.x;
        float value = Screen.height * 1.0f / Screen.width;
        float pbvalue = 0.5633803f;
        if (value > pbvalue)
        {
            float scalNumber = oldScal * value / pbvalue;
            obj.transform.localScale = new Vector3(scalNumber, scalNumber, scalNumber);
        }
    }

    public static string GetText_VipIcon(int index)
    {
        int temp = index - 1;
        if (temp < 0 || temp >= 10)
        {
            return string.Empty;
        }

        string strIcon = "<quad name=vip" + temp + " size=40 width=2.75 />";

        return strIcon;
    }

    public static string GetName_Color(string name, string color = "ffffff", int size = 26)
    {
        string str = "<color=#" + color + "><size=" + size + ">" + FilterText(name) + "</size></color>";
        return str;
    }

    public static string GetText_Color(string name, string color = "ffffff", int size = 26)
    {
        string str = "<color=#" + color + "><size=" + size + ">" + name + "</size></color>";
        return str;
    }

    public static string FilterText(string name)
    {
        string str = name.Trim();
        string[] strArr = GetSplitStrArr(str, "\r");
        if (strArr != null && strArr.Length > 0)
        {
            str = string.Empty;
            foreach (string s in strArr)
            {
                str += s.Trim();
            }
        }
        strArr = GetSplitStrArr(str, "\0");
        if (strArr != null && strArr.Length > 0)
        {
            str = string.Empty;
            foreach (string s in strArr)
            {
                str += s.Trim();
            }
        }
        return str;
    }
}
