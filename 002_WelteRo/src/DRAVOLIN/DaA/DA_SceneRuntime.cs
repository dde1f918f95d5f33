/*
 * Gathers the game's constants: state codes, card masks, card-type codes, layout values, timer ids
 * and durations. It also holds helpers for seat conversion, array copying, state mapping and score
 * formatting. Init replaces the static Instance, and the instance methods need it. The seat
 * helpers read the local seat from Player.Instance, while the state mappings read round counters
 * from friend-room and personal-room data.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 打大A常量值
/// </summary>
namespace DRAVOLIN.DaA
{
    /// <summary>
    /// Instance methods such as ToClientChairID and CopyMemory need DA_SceneRuntime.Init to have
    /// run; the static helpers do not.
    /// </summary>
    public class DA_SceneRuntime
    {
        //游戏状态
        public const byte GS_Free      = 0x00;                    //空闲状态
        /// <summary>
        /// State codes jump from 0 to 0x64 and skip 0x65; TranslateToPersonalState maps each
        /// nonzero code listed here to Playing.
        /// </summary>
        public const byte GS_SendCard   = 0x64;                    //待发牌状态
        public const byte GS_ShowZhuA  = 0x66;                    //待反A状态
        public const byte GS_FanA      = 0x67;                    //已反A状态
        public const byte GS_LastCard  = 0x68;                    //待底牌状态
        public const byte GS_ShowCiA  = 0x69;                    //待岂A状态
        public const byte GS_Playing   = 0x6A;                    //游戏状态

        //牌数据定义
        public const byte MAX_COUNT = 0x1A;                //最大数目
        public const byte GAME_PLAYER = 0x05;                //游戏人数

        //空闲定义
        public const int INVALID_CHAIR = (-1);            //无效椅子

        //扑克定义
        public  const byte FULL_COUNT = 108;               //全牌数目
        public  const byte INVALID_CARD = 0xFF;            //无效扑克
        /// <summary>
        /// A card byte packs suit in the high nibble and value in the low nibble; for example 0x3D
        /// &amp; MASK_COLOR gives 0x30 and 0x3D &amp; MASK_VALUE gives 0x0D.
        /// </summary>
        public  const  int MASK_COLOR = 0xF0;             //花色掩码 高4位表示花色
        public  const  int MASK_VALUE = 0x0F; //数值掩码 低4位表示数值

        public const byte CARD_POP_Y = 30;     //单张牌弹出的Y点值

        // 排序类型定义
        public  const int ST_ORDER = 0;                    //大小排序
        public  const int ST_COUNT = 1;                    //数目排序
        public  const int ST_VALUE = 2;                    //数值排序
        public  const int ST_COLOR = 3;                    //花色排序
        public  const int ST_CUSTOM = 4;                   //自定排序

        // 牌型定义
        public   const byte CT_ERROR = 0x00; //错误类型
        public   const byte CT_SINGLE = 0x01;                   //单牌类型
        public   const byte CT_DOUBLE = 0x02;                   //对牌类型
        public   const byte CT_SINGLE_W      = 0x03;                     //单反类型 单张大王反小王得分类型
        public    const byte CT_DA_A           = 0x04;                     //打A类型
        public   const byte CT_SINGLE_LINK = 0x05;                   //单链类型
        public   const byte CT_DOUBLE_LINK = 0x06;                   //对链类型
        public   const byte CT_THREE = 0x07;                   //三条类型
        public   const byte CT_BOMB          = 0x08;                     //炸 弹类型
        public   const byte CT_BOMB_DOUBLE_W = 0x09;                     //炸反类型 双王反三个得分类型
        public   const byte CT_THREE_LINK    = 0x0A;                     //三张类型

        /// <summary> 贾巴炸弹 8个</summary>
        public   const byte CT_BOMB_JIABA    = 0x0B;
        /// <summary> 阵气炸弹 双王</summary>
        public   const byte CT_BOMB_ZHENQI    = 0x0C;
        /// <summary> 带A炸弹 三个王</summary>
        public   const byte CT_BOMB_THREE_W    = 0x0D;

        /// <summary> 天王炸弹 同花顺 </summary>
        public   const byte CT_BOMB_TW          = 0x0E;
        /// <summary> 超级炸弹 四个2</summary>
        public   const byte CT_BOMB_DOUBLE_A    = 0x0F;
        /// <summary> 最大值 </summary>
        public   const byte CT_BOMB_MAX    = 0x10;

        // 坐标定义
        public  const int HAND_CARD_SPACE_MIN = 40;
        public  const int HAND_CARD_SPACE_MAX = 80;

        public  const int HAND_SREEN_WIDTH = 880;

        // 定时器标示
        public  const byte IDI_OUT_CARD    = 100;                    // 出牌定时器
        public  const byte IDI_START_GAME  = 101;                    // 开始定时器
        public  const byte IDI_SHOW_A          = 102;                    // 叫A定时器
        public  const byte IDI_SHOW_CIA        = 103;                    // 岂A定时器
        public  const byte IDI_FAN_CARD    = 104;                    // 反牌定时器
        public  const byte IDI_AUTO_CARD   = 105;                    // 自动出牌定时器
        public  const byte IDI_AUTO_PASS   = 106;                    // 托管定时器
        public  const byte IDI_DISPATCH_CARD = 108;                  // 发牌定时器
        public  const byte IDI_CONTINUE_GAME = 109;                  // continue定时器
        public  const byte IDI_FINALLY_CARD = 110;


        public  const byte TIME_START_GAME  = 10;                    // 开始定时器
        public  const byte TIME_OUT_CARD    = 20;                    // 出牌定时器
        public  const byte TIME_SHOW_A      = 5;                    // 叫A定时器
        public  const byte TIME_SHOW_CI_A   = 5;                    // 岂A定时器
        public  const byte TIME_FAN_CARD    = 5;                     // 反牌定时器
        public  const byte TIME_AUTO_CARD   = 2;                    // 自动出牌定时器
        public  const byte TIME_AUTO_PASS   = 5;                    // 托管定时器
        public  const byte TIME_CONTINUE_GAME = 15;                    // continue定时器
        public  const byte TIME_FINALLY_CARD = 10;

        public  const byte MAX_TIME_OUT = 3;                    // 超时托管定时器


        /// <summary>
        /// Static handle, recreated by each Init call, which DA_SceneMain makes in OnEnable.
        /// </summary>
        public static DA_SceneRuntime Instance;

        public static void Init()
        {
            Instance = new DA_SceneRuntime();
        }

        public static int GetMeChairID()
        {
            // Returns the local player's server seat number, which the seat conversions below
            // subtract.
            return Player.Instance.nSeatID;
        }

        /// <summary>
        /// 服务器位置转成本地位置
        /// </summary>
        /// <param name="chairID"></param>
        /// <returns></returns>
        public int ToClientChairID(int chairID)
        {
            // Same relative-seat rule as SwitchChairID: adding GAME_PLAYER keeps the sum
            // non-negative before the modulo.
            return (chairID - Player.Instance.nSeatID + GAME_PLAYER) % GAME_PLAYER;
        }
        /// <summary>
        /// 获得对其他玩家逻辑位置
        /// </summary>
        /// <param name="ChairID"></param>
        /// <returns></returns>
        public static int SwitchChairID(int ChairID)
        {
            // Example with five seats: local seat 3 and chair 1 give 1 - 3 + 5 = 3, and 3 % 5 = 3.
            // The local seat itself always maps to 0, and adding GAME_PLAYER keeps the sum
            // non-negative for chairs 0 to 4.
            int nxtChair = ChairID - Player.Instance.nSeatID + GAME_PLAYER;
            return nxtChair % GAME_PLAYER;
        }
        /// <summary>
        /// 获得目标椅子相对自己椅子的位置
        /// </summary>
        public int SwitchChairID(int desChairID, int myChairID)
        {
            // Same rule with an explicit own seat: desChairID 0 and myChairID 4 give 0 + 5 - 4 =
            // 1.
            int nxtChair = desChairID + GAME_PLAYER - myChairID;
            return nxtChair % GAME_PLAYER; ;
        }

        //内存拷贝
        public void CopyMemory(List<byte> destList, List<byte> srcList, byte count)
        {
            // Appends the first count elements of srcList instead of overwriting, so destList
            // grows by count.
            for (byte i = 0; i < count; i++)
            {
                destList.Add(srcList[i]);
            }
        }

        /// <summary>
        /// Copies from index 0 of both arrays, so both must hold at least count elements.
        /// </summary>
        public void CopyMemory(byte[] desData, byte[] srcData, byte count)
        {
            for (byte i = 0; i < count; i++)
            {
                desData[i] = srcData[i];
            }
        }
        
        public void CopyMemory(short[] desData, short[] srcData, byte count)
        {
            for (byte i = 0; i < count; i++)
            {
                desData[i] = srcData[i];
            }
        }

        /// <summary>
        /// Example: desIdx 2, srcIdx 5 and Count 3 copy srcData[5..7] into desData[2..4].
        /// </summary>
        public void CopyMemory(byte[] desData, byte[] srcData, byte desIdx, byte srcIdx, byte Count)
        {
            for (byte i = 0; i < Count; i++)
            {
                desData[i + desIdx] = srcData[i + srcIdx];
            }
        }
        //内存清零
        public static void ZeroMemory(byte[] arr)
        {
            // Zeroes the array in place; its length stays the same.
            for (byte i = 0; i < arr.Length; i++)
            {
                arr[i] = 0;
            }
        }

        /// <summary>
        /// 游戏状态转换为房间状态
        /// </summary>
        /// <param name="MJState"></param>
        /// <returns></returns>
        public static PersonalRoomData.PersonalGameState TranslateToPersonalState(byte MJState)
        {
            // The free state maps to Init once the friend rule's current round is above zero, and
            // to Prepare before that. Any code not listed falls back to Prepare.
            switch (MJState)
            {
                case GS_Free:
                    {
                        if (DaAFriendResolveData.Instance._data._friendRule.m_iCurRound > 0)
                        {
                            return PersonalRoomData.PersonalGameState.Init;
                        }
                        return PersonalRoomData.PersonalGameState.Prepare;
                    }

                case GS_SendCard:
                case GS_ShowZhuA:
                case GS_FanA:
                case GS_ShowCiA:
                case GS_LastCard:
                case GS_Playing:
                    {
                        return PersonalRoomData.PersonalGameState.Playing;
                    }
            }

            return PersonalRoomData.PersonalGameState.Prepare;
        }
        /// <summary>
        /// 服务器游戏状态转换为本地游戏状态
        /// </summary>
        /// <param name="MJState"></param>
        /// <returns></returns>
        public static PersonalRoomData.PersonalGameState PlayStateToPersonalState(byte MJState)
        {
            // These cases are the plain numbers 0–6, not the GS_ constants. Codes 5 and 6 always
            // give Playing. Codes 0, 1, 2, 3 and 4 give Playing once RoomRound is above zero;
            // before that, 3 gives Init and the rest give Prepare. Unlisted codes give Prepare.
            switch (MJState)
            {
                case 0:
                case 1:
                case 2:
                case 4:
                    {
                        if (Player.Instance.personalRoomData.RoomRound > 0)
                        {
                            return PersonalRoomData.PersonalGameState.Playing;
                        }
                        else
                            return PersonalRoomData.PersonalGameState.Prepare;

                    }
                case 3:
                    {
                        if (Player.Instance.personalRoomData.RoomRound > 0)
                        {
                            return PersonalRoomData.PersonalGameState.Playing;
                        }
                        else
                            return PersonalRoomData.PersonalGameState.Init;
                    }
                case 5:
                case 6:
                    {
                        return PersonalRoomData.PersonalGameState.Playing;
                    }
            }

            return PersonalRoomData.PersonalGameState.Prepare;
        }


        /// <summary>
        /// Formats the magnitude of score with short units. Values below 10000 stay as they are,
        /// and below a million they are shown in units of 10000 rounded to two decimals. Below a
        /// hundred million they are shown in whole units of 10000, and above that in units of
        /// 100000000 with two decimals. Passing false for bArtFront swaps the letter units for
        /// Chinese characters.
        /// </summary>
        public static string GetFontText(int score, bool bArtFront = true, bool bSing = false)
        {
            string str = string.Empty;
            string unitW = "w";
            string unitY = "y";
            if (!bArtFront)
            {
                unitW = "万";
                unitY = "亿";
            }
            // Example: score -123456 with bSing true gives 123456 / 10000 = 12.3456, rounded to
            // 12.35, so the result is "-12.35w".
            float lscore = Math.Abs(score) * 1.0f;
            if (lscore < 10000)
                str = lscore.ToString();
            else if (lscore < 1000000)
                str = (Math.Round(lscore / 10000.0f, 2)).ToString() + unitW;
            else if (lscore < 100000000)
                str = ((int)(lscore / 10000.0f)).ToString() + unitW;
            else
                str = (Math.Round(lscore / 100000000, 2)).ToString() + unitY;
            // A minus sign is prefixed only when bSing is set; otherwise a negative score shows
            // just its magnitude.
            if (bSing && score < 0)
            {
                str = "-" + str;
            }
            return str;
        }

    }
}
