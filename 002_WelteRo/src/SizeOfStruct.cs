/*
 * Holds fixed byte sizes for server records, one constant per record type, each named after its
 * record. The friend room create record and the join record share the same size, 216 bytes.
 */
using UnityEngine;

public class SizeOfStruct {

	public const int size_tagGameServer						= 200;									//游戏房间
	public const int size_tagGameKind						= 80;									//游戏类型
	public const int size_CMD_GP_UserDailyTaskInfoResult	= 152;  //用户日常任务数据
	public const int size_DBR_GP_UserMsgInfoResult			= 562;	//用户消息数据
	public const int size_CMD_GR_ExChangeGoodsRecord		= 56;	//兑换记录
	public const int size_CMD_GR_ReturnLuckyPrize			= 156;	//幸运翻盘
	public const int size_DBR_GR_GameProps					= 72;	//游戏道具
	public const int size_DBR_GR_FriendRoomRecord			= 300;	//好友场记录
	public const int size_DBR_GR_FriendRoomRecordDetail		= 260;	//好友场记录详情
	public const int size_DBR_GR_FriendRoomCreateRecord		= 216;	//游戏好友创建记录
	public const int size_DBR_GR_FriendRoomJoinRecord		= 216;	//游戏好友桌子加入记录
}
