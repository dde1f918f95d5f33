/*
 * One row of the friend-room score list, filled in one of two modes. OnSubUpdateData shows a
 * single round's score from DaARecodDataCurrent data, while ShowTotalRecord shows rank, rounds
 * played and total points from a CMD_S_FriendTotalRecord. Each method sets recodType to its mode
 * and keeps the source data and the user ID. Gender (and, for totals, the head URL) comes from the
 * room's user list, and default values are passed when the user is not found. Fonts arrive through
 * a FontConfig callback, so the text font may change after the method returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class DaAFriendRecodPlayerItem : DaAFriendPlayerUIBase
{
	public DaAFriendRecodeSrollRectUI.RecodType recodType;

	/// <summary>
	/// 当前局
	/// </summary>
	public int mRound;

	/// <summary>
	/// 玩家ID
	/// </summary>
	public int mUserID;

	[Header("【实时战绩】")]
	/// <summary>
	/// 得分
	/// </summary>
	public Text _defen;

	[Header("【总战绩】")]

	/// <summary>
	/// 名次
	/// </summary>
	public Text _mOrder;
	/// <summary>
	/// 局数
	/// </summary>
	public Text _mTotalRound;
	/// <summary>
	/// 总分
	/// </summary>
	public Text _mTotalFen;

	//玩家数据
	private DaARecodDataCurrent.playerData _playdata;

	//玩家数据
	private CMD_S_FriendTotalRecord _totalRecord;


	//==============  当前局数据显示  ====================

	// 更新当前结束显示信息
	public void OnSubUpdateData(int round, DaARecodDataCurrent.playerData dataCurrent)
	{
		recodType = DaAFriendRecodeSrollRectUI.RecodType.CurrentRecod;

		// Gender is looked up among the room's users because the round data carries only name,
		// head URL, user ID and score.
		tagUserInfoHead _player = Player.Instance.FindRoomUserById(dataCurrent._userID);
		_playerface.Init(dataCurrent._name, _player != null ? _player.cbGender : default, dataCurrent._headURL, null, true);
		mRound = round;
		_playdata = dataCurrent;
		mUserID = dataCurrent._userID;

		_defen.text = dataCurrent._fen.ToString();
		strNameText.color = _nameColor;

		// Negative scores use font 1, and zero or positive scores use font 3; for example -5 gives
		// 1 and 0 gives 3.
		int font = dataCurrent._fen < 0 ? 1 : 3;
		FontConfig.GetFont(font, delegate (Font _font)
		{
			_defen.font = _font;
		}, this);
	}

	//===================  总战绩显示  ==================

	public void ShowTotalRecord(CMD_S_FriendTotalRecord totalRecord)
	{
		recodType = DaAFriendRecodeSrollRectUI.RecodType.TotalRecod;
		tagUserInfoHead _player = Player.Instance.FindRoomUserById(totalRecord.m_iUserID);
		_playerface.Init(totalRecord.szName, _player != null ? _player.cbGender : default, _player != null ? _player.strUserHeadURL : default, null, true);
		mUserID = totalRecord.m_iUserID;
		_totalRecord = totalRecord;
		mRound = totalRecord.m_iRound;
		_mOrder.text = totalRecord.m_iRanking.ToString();
		_mTotalRound.text = totalRecord.m_iRound.ToString();
		_mTotalFen.text = totalRecord.m_itotalFriendPoint.ToString();
		// Only positive totals get a leading "+": 12 shows "+12", -3 keeps the minus from
		// ToString, and 0 shows "0".
		if (totalRecord.m_itotalFriendPoint > 0)
		{
			_mTotalFen.text = "+"+totalRecord.m_itotalFriendPoint.ToString();
		}

        //字体设置
		int type = totalRecord.m_itotalFriendPoint < 0 ? 4 : 5;
		// Totals below zero use font type 4 and all others type 5. The callback ignores a null
		// font, so the text then keeps its current font.
		FontConfig.GetFont(type, font =>
        {
            if (null == font) return;
            _mTotalFen.font = font;
        },this);

        strNameText.color = _nameColor;
		strNameText.text = SplitName(totalRecord.szName, 6, "…");
	}
}
