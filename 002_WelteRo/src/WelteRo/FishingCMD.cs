/*
 * Defines the fishing command ids and the message classes exchanged with the server. Client
 * requests derive from CMD_C_BASE. Its Init asks the subclass for the total size, writes the
 * header through RoomResolveData, lets the subclass append its fields and pushes the buffer to the
 * send controller. Server messages are plain classes whose constructors read fields from a
 * ByteBuffer one after another, so each read order must match the order the sender writes. Ids
 * below 100 are client requests, 101 to 103 are replies, and 500 upward are server notices.
 */
namespace WelteRo
{
    /// <summary>
    /// Client ids are passed to CMD_C_BASE.Init as sub ids. Server ids are the keys of
    /// FishingResolveData's handler tables.
    /// </summary>
    public class FishingCMD_Define
    {
        public const int GAME_SCENE_FREE = 0;
        public const int SUB_C_SHOOTBULLET = 1; // 发射
        public const int SUB_C_CHANGECANNONLV = 2; // 切换炮台
        public const int SUB_C_HITFISH = 3; // 子弹击中鱼
        public const int SUB_C_CASTSKILL = 4; // 施放技能
        public const int SUB_C_KillFish = 5; // 杀鱼

        public const int SUB_C_TaskComplete = 6; // 任务完成
        public const int SUB_C_RESETPOWERCANNO = 8; // 重置充能炮


        public const int SUB_S_CHANGECANNONLV_RESP = 101; // 切换炮台
        public const int SUB_S_CASTSKILL_RESP = 102; // 施放技能
        public const int SUB_S_KillFish_RESP = 103; // 杀鱼


        public const int SUB_S_CREATEFISH_NTF = 500; // 鱼创建
        public const int SUB_S_FISHLIFEUSEUP_NTF = 501; // 鱼死亡
        public const int SUB_S_CREATEFISHGROUP_NTF = 502;  // 鱼群创建
        public const int SUB_S_FISHGROUPLIFEUSEUP_NTF = 503; // 鱼群死亡
        public const int SUB_S_FISHGROUPDEAD_NTF = 504; // 鱼群击中死亡
        public const int SUB_S_FISHDEAD_NTF = 505; // 鱼正常死亡
        public const int SUB_S_FISHINGBOOMSTATE_NTF = 506; // 鱼暴击状态通知
        public const int SUB_S_SKILLCASTEND_NTF = 507; // 技能释放结束
        public const int SUB_S_SKILLCASTSTATE_NTF = 508; // 技能释放状态（杀完鱼返回
        public const int SUB_S_CORNFISHPROPORTION_NTF = 509; // 奖励鱼概率
        public const int SUB_S_POWCANNOEND_NTF = 510; // 充能炮结束
        public const int SUB_S_POWERCANNOSTART_NTF = 511; // 充能炮开始
    }
    /// <summary>
    /// Base for outgoing requests. A subclass overrides WriteData to add its fields and GetDataSize
    /// to give the matching total size.
    /// </summary>
    public class CMD_C_BASE
    {
        public CMD_C_BASE()
        {
        }

        protected virtual void WriteData(ByteBuffer buffer)
        {
        }

        /// <summary>
        /// Every size in this file is 8 more than the payload its class writes: 12 for one int, 13
        /// for a byte plus an int, and 16 + 4n for HitFish. The default 9 fits the one-byte
        /// payloads of ShootBullet and ChangeCannonLv, which don't override it.
        /// </summary>
        protected virtual int GetDataSize()
        {
            return 9;
        }

        /// <summary>
        /// The order matters: the size goes into the header before the payload is written, so
        /// GetDataSize must already be correct for the fields still to come. The same size is
        /// handed to PushSendMsg. Each call builds a fresh buffer, so calling Init twice pushes two
        /// messages.
        /// </summary>
        public virtual void Init(short mainId, short subId)
        {
            int dataSize = GetDataSize();
            ByteBuffer buffer = new ByteBuffer();
            RoomResolveData.Instance.WriteHead(buffer, (short)dataSize, mainId, subId);
            WriteData(buffer);
            WelteRoSendNetMsgCtrler.Instance.PushSendMsg(buffer, dataSize);
        }
    }
    // 炮台被充能
    public class CMD_C_ResetPowerCanno : CMD_C_BASE
    {
        // 充能
        public int isReset;
        protected override int GetDataSize()
        {
            return 12;
        }

        protected override void WriteData(ByteBuffer buffer)
        {
            // The base call writes nothing, so the subclass fields follow the header directly. The
            // same holds for every override below.
            base.WriteData(buffer);
            buffer.WriteInt(isReset);
        }
    }

    // 杀死鱼(检测客户端杀死鱼）
    public class CMD_C_KillFish : CMD_C_BASE
    {
        // 鱼
        public int fishID;

        protected override int GetDataSize()
        {
            return 12;
        }

        protected override void WriteData(ByteBuffer buffer)
        {
            base.WriteData(buffer);
            buffer.WriteInt(fishID);
        }
    }

    // 任务完成
    public class CMD_C_TaskComplete : CMD_C_BASE
    {
        // 任务类型
        public byte taskType;
        // 奖励金币数
        public int rewardCount;

        /// <summary>
        /// One byte of task type plus a four-byte reward: 8 + 1 + 4 = 13.
        /// </summary>
        protected override int GetDataSize()
        {
            return 13;
        }

        protected override void WriteData(ByteBuffer buffer)
        {
            base.WriteData(buffer);
            buffer.WriteByte(taskType);
            buffer.WriteInt(rewardCount);
        }
    }
    // 游戏场景信息
    public class CMD_S_StatusFree_Fishing
    {
        /// 发射速度
        /// <summary>
        /// 点击多次发射时的发射间隔时间
        /// </summary>
        public int nShootSpeed;
        /// 单炮分/金币
        public int nCellScore;
        /// 基础子弹的花费
        public int[] nBulletCostBase;

        /// 初始化
        public CMD_S_StatusFree_Fishing(ByteBuffer buffer)
        {
            // Reads two ints and then a fixed six-element cost array. A null buffer leaves every
            // field at its default, so nBulletCostBase stays null.
            if (buffer != null)
            {
                /// 发射速度
                nShootSpeed = buffer.ReadInt();
                /// 单炮分/金币
                nCellScore = buffer.ReadInt();
                /// 基础子弹的花费
                nBulletCostBase = buffer.ReadIntArray(6);
            }
        }
    }
    // 施放技能请求
    public class CMD_C_CastSkill : CMD_C_BASE
    {
        // 技能
        public int nSkillID;

        protected override int GetDataSize()
        {
            return 12;
        }

        protected override void WriteData(ByteBuffer buffer)
        {
            base.WriteData(buffer);
            buffer.WriteInt(nSkillID);
        }
    }
    // 杀鱼回复
    public class SUB_S_KILLFISH_RESP
    {
        public int w_thisid;

        /// 初始化
        public SUB_S_KILLFISH_RESP(ByteBuffer buffer)
        {
            w_thisid = buffer.ReadInt();
        }
    }
    // 施放技能回复
    public class CMD_S_CastSkill_Resp
    {
        public int nErrorCode; // ==0时表示成功，其他表示失败：0 成功，1 玩家不存在，2 技能不存在，3 正在释放中，4 技能cd时间未到，5 技能花费不足
        public int nSkillId;
        public int nCostCount;
        /// 初始化
        public CMD_S_CastSkill_Resp(ByteBuffer buffer)
        {
            // Fields arrive in the order error code, skill id, cost. FishingResolveData deducts
            // nCostCount only when nErrorCode is 0.
            nErrorCode = buffer.ReadInt();
            nSkillId = buffer.ReadInt();
            nCostCount = buffer.ReadInt();
        }
    }
    // 玩家发射
    public class CMD_C_ShootBullet : CMD_C_BASE
    {
        /// 发射数量
        public byte _bCount;

        /// <summary>
        /// There is no GetDataSize override, so the size is the base 9, which matches this single
        /// count byte.
        /// </summary>
        protected override void WriteData(ByteBuffer buffer)
        {
            base.WriteData(buffer);
            buffer.WriteByte(_bCount);
        }
    }
    // 切换炮台请求
    public class CMD_C_ChangeCannonLv : CMD_C_BASE
    {
        /// 新等级
        public byte _nNewLv;

        /// <summary>
        /// Like ShootBullet, this class relies on the base size of 9 for its one-byte level.
        /// </summary>
        protected override void WriteData(ByteBuffer buffer)
        {
            base.WriteData(buffer);
            buffer.WriteByte(_nNewLv);
        }
    }

    // 切换炮台请求回复
    public class CMD_S_ChangeCannonLv
    {
        public int nErrorCode; // ==0时表示成功，其他表示失败：0 玩家不存在 1 等级超出范围， 2 金钱不足 ， 3可能是离开场景时返回的消息，需要关闭弹出框
        public int nCurLv;

        /// 初始化
        public CMD_S_ChangeCannonLv(ByteBuffer buffer)
        {
            if (buffer != null)
            {
                // Both values are read as single bytes and widened to int, while most messages
                // here read four-byte ints.
                nErrorCode = buffer.ReadByte();
                nCurLv = buffer.ReadByte();
            }
        }
    }

    public class CMD_S_PrintKillFish
    {
        public int nErrorCode; // ==0时表示成功，其他表示失败：0 玩家不存在 1 等级超出范围， 2 金钱不足 ， 3可能是离开场景时返回的消息，需要关闭弹出框

        /// 初始化
        public CMD_S_PrintKillFish(ByteBuffer buffer)
        {
            if (buffer != null)
            {
                // Reads a single byte, like the cannon-level reply.
                nErrorCode = buffer.ReadByte();
            }
        }
    }
    // 收到奖励鱼打中概率
    public class CMD_S_ReceiveCornProportion
    {
        public int m_nHitCornFishProportion;

        /// 初始化
        public CMD_S_ReceiveCornProportion(ByteBuffer buffer)
        {
            if (buffer != null)
            {
                // FishingResolveData stores this as the multiplier in the Req_HitFish coin
                // estimate.
                m_nHitCornFishProportion = buffer.ReadInt();
            }
        }
    }

    // 是否是充能
    public class CMD_S_ReceivePowerCannoEnd
    {
        public int isEnd;
        /// 初始化
        public CMD_S_ReceivePowerCannoEnd(ByteBuffer buffer)
        {
            if (buffer != null)
            {
                // FishingResolveData acts on this only when it is 1.
                isEnd = buffer.ReadInt();
            }
        }
    }

    // 是否是充能
    public class CMD_S_ReceivePowerCannoStart
    {
        public int isStart;
        /// 初始化
        public CMD_S_ReceivePowerCannoStart(ByteBuffer buffer)
        {
            if (buffer != null)
            {
                // FishingResolveData acts on this only when it is 1.
                isStart = buffer.ReadInt();
            }
        }
    }

    // 击中的鱼
    public class CMD_C_HitFish : CMD_C_BASE
    {
        /// 子弹等级
        public int nBulletLevel;
        /// 击中的鱼个数，0表示击中了一条鱼，1表示开全屏了
        public int nHitedFishCount;
        /// 根据击中个数，数组里存放鱼id
        public int[] nHitedFishUid;

        /// <summary>
        /// The size grows by four bytes per hit fish: with nHitedFishCount 3 it is 16 + 12 = 28.
        /// The count and the array are set separately, so the array written must hold exactly
        /// nHitedFishCount ints for the size to match.
        /// </summary>
        protected override int GetDataSize()
        {
            return 16 + 4 * nHitedFishCount;
        }

        protected override void WriteData(ByteBuffer buffer)
        {
            base.WriteData(buffer);
            buffer.WriteInt(nBulletLevel);
            buffer.WriteInt(nHitedFishCount);
            buffer.WriteIntArray(nHitedFishUid);
        }
    }

    public class CMD_S_SkillCastEnd_Ntf
    {
        public int nSkillID;

        /// 初始化
        public CMD_S_SkillCastEnd_Ntf(ByteBuffer buffer)
        {
            nSkillID = buffer.ReadInt();
        }
    }

    public class CMD_S_SkillCastState_Ntf
    {
        public int nCount;

        //数组变长长度nCount
        public int[] nSkillID;
        //数组变长长度nCount
        public int[] nLeftDur;

        /// 初始化
        public CMD_S_SkillCastState_Ntf(ByteBuffer buffer)
        {
            // The count comes first and sizes both arrays. The arrays arrive back to back, all
            // skill ids and then all remaining durations, not as interleaved pairs.
            nCount = buffer.ReadInt();
            nSkillID = buffer.ReadIntArray(nCount);
            nLeftDur = buffer.ReadIntArray(nCount);
        }
    }

    // 通知客户端鱼正常死亡
    public class CMD_S_FishDead_Ntf
    {
        public int nFishUid;
        public int nGroupId;
        public long lPrice;

        /// 初始化
        public CMD_S_FishDead_Ntf(ByteBuffer buffer)
        {
            // lPrice is the only eight-byte field here. FishingResolveData narrows it to int.
            nFishUid = buffer.ReadInt();
            nGroupId = buffer.ReadInt();
            lPrice = buffer.ReadLong();
        }
    }

    // 通知客户端鱼群被击杀死亡
    public class CMD_S_FishGroupDead_Ntf
    {
        public int nGroupId;
        public long lPrice;

        /// 初始化
        public CMD_S_FishGroupDead_Ntf(ByteBuffer buffer)
        {
            // Same group-id-then-long layout as the single-fish notice, without a fish uid.
            nGroupId = buffer.ReadInt();
            lPrice = buffer.ReadLong();
        }
    }

    // 鱼进入
    public class CMD_S_CreateFishNtf
    {
        public int nUId;
        public int nDefId;
        /// 杀了以后可以得到的金币
		public int nCanGainCoin;

        /// 初始化
        public CMD_S_CreateFishNtf(ByteBuffer buffer)
        {
            nUId = buffer.ReadInt();
            nDefId = buffer.ReadInt();
            nCanGainCoin = buffer.ReadInt();
        }
    }
    // 鱼群创建
    public class CMD_S_CreateFishGroupNtf
    {
        public int nGroupId;
        public int nDefId;
        public int nCount;//数组变长长度nCount
        public int[] nFishIds;

        /// 初始化
        public CMD_S_CreateFishGroupNtf(ByteBuffer buffer)
        {
            nGroupId = buffer.ReadInt();
            nDefId = buffer.ReadInt();
            nCount = buffer.ReadInt();
            // nCount comes before the id array and sets how many ints are read into it.
            nFishIds = buffer.ReadIntArray(nCount);
        }
    }

    // 鱼暴击状态
    public class CMD_S_FishingBoomState_Ntf
    {
        public int nState;

        /// 初始化
        public CMD_S_FishingBoomState_Ntf(ByteBuffer buffer)
        {
            // FishingResolveData treats 0 as off and any other value as on.
            nState = buffer.ReadInt();
        }
    }
    public class CMD_S_FishLifeUseUp
    {
        ///  鱼的uId
        public int nUid;

        /// 初始化
        public CMD_S_FishLifeUseUp(ByteBuffer buffer)
        {
            nUid = buffer.ReadInt();
        }
    }

    public class CMD_S_FishGroupLifeUseUp
    {
        ///  鱼的groupid
        public int nGroupId;

        /// 初始化
        public CMD_S_FishGroupLifeUseUp(ByteBuffer buffer)
        {
            nGroupId = buffer.ReadInt();
        }
    }

}
