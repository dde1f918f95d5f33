/*
 * A player row in the dissolve-vote panel. ShowDissMissPlanePlayerData fills the avatar, a name
 * cut to six characters and a vote sprite. UpdatePlayerStatus later swaps only the sprite when a
 * vote arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class DaAFriendDissMissGamePlayerItem : DaAFriendPlayerUIBase
{
	[Header("三种状态： 同意，不同意，未选择")]
	public Image _missImage;

	/// <summary>
	/// 解散玩家选择显示
	/// </summary>
	/// <param name="strNickName"></param>
	/// <param name="nGender"></param>
	/// <param name="_status"></param>
	/// <param name="strFaceURL"></param>
	public void ShowDissMissPlanePlayerData(string strNickName, int nGender, Sprite _status, string strFaceURL = "")
	{
		_playerface.Init(strNickName, nGender, strFaceURL, null, true);
		strNameText.text = SplitName(strNickName, 6, "…");
		// overrideSprite changes the displayed sprite without replacing the Image's own sprite,
		// and SetNativeSize then resizes the image to the new sprite.
		_missImage.overrideSprite = _status;
		_missImage.SetNativeSize();
	}

	/// <summary>
	/// 同意者选择刷新
	/// </summary>
	/// <param name="_status"></param>
	public void UpdatePlayerStatus(Sprite _status)
	{
		if (_missImage != null)
		{
			_missImage.overrideSprite = _status;
			_missImage.SetNativeSize();
		}
	}

}
