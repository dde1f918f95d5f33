/*
 * Shows one player's result in a room log: rank icon or number, face, buy-in total and score. The
 * background tint marks the local player's own row.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_RoomLogItem : UIControl_ListItemBase {

	// Data
	public Image _imgRank;
	public Text _lbRank;
	public Text _lbTotalCount;
	public Text _lbScore;
	public Elem_PlayerFace _playerFace;
	public Image _imgBg;

	[Header("配置数据-↓")]
	public Font _fontPositive;
	public Font _fontNegtive;
	public Sprite[] _spRanks;
	public Color _colorMine = Color.white;
	public Color _colorOther = Color.white;

	public void Init (int nRank, DBR_GR_FriendRoomRecordDetail recordDetail) {
		// 背景
		_imgBg.color = (recordDetail.dwUserID == Player.Instance.dwUserID)?_colorMine:_colorOther;

		SetRank(nRank);
		_playerFace.Init(recordDetail.szNickName, recordDetail.dwFaceID, recordDetail.szHeadImg);
		SetTotal(recordDetail.dwRoomKind, recordDetail.dwRoomScore, recordDetail.dwRoomTimes);
		SetScore(recordDetail.dwExScore);
	}

	void SetTotal(int nRoomKind, int nRoomScore, int nRoomTimes){
		if ( nRoomKind == 2 /* 积分 */){
			// Either branch shows the room score times the room times; for example 10 and 8 give
			// 80.
			_lbTotalCount.text = string.Format(Localization.GetValue("dairu0", LocaliztionLan.CN), (nRoomScore)*(nRoomTimes));
		}else{
			_lbTotalCount.text = string.Format(Localization.GetValue("dairu0", LocaliztionLan.CN), (nRoomScore)*(nRoomTimes));
		}
	}

	void SetScore(int nScore){
		// Zero counts as positive.
		if (nScore >= 0){
			_lbScore.font = _fontPositive;
		}else{
			_lbScore.font = _fontNegtive;
		}
		_lbScore.text = nScore.ToString();
	}

	void SetRank(int nRank){
		// Ranks are 1-based. With 4 sprites, ranks 1 to 3 use sprites 0 to 2. Rank 4 and above use
		// the last sprite and also show the number as text.
		int nRankIndex = nRank-1;
		if (nRankIndex < _spRanks.Length-1){
			_imgRank.sprite = _spRanks[nRankIndex];
			_lbRank.gameObject.SetActive(false);
		}else{
			_imgRank.sprite = _spRanks[_spRanks.Length-1];
			_lbRank.gameObject.SetActive(true);
			_lbRank.text = nRank.ToString();
		}
	}
}
