/*
 * UI frame listing the current room's per-round records, with close and share buttons. Showing the
 * frame hooks both buttons and asks the scroll list for rows 0 up to the record manager's round
 * count; hiding or destroying it unhooks them. Share hides the close and share buttons and moves
 * the title image to a capture position. It then starts a screenshot of the area between two
 * corner transforms, and the callback restores the buttons and the title.
 */
using UnityEngine;
using DRAVOLIN.UI;
using UnityEngine.UI;

public class DaAFriendRoomCurrentRecord : UGUIBaseFrame
{

	public GameObject _closeButton;//返回 及关闭
	public GameObject _shareButton;//分享按扭


	public DaAFriendRecodeSrollRectUI _friendRecodeScrollRectPlane;



	/********************   截图所用的参数   ************/
	[Header("分享相关")]
	public Image _imgTitle;
	public Transform _trTitleCapturePosition;
	public Transform _btnClose;
	public Transform _trCaptureLB;
	public Transform _trCaptureRT;
	/// <summary>
	/// World position of the title before a share moves it, restored when the capture completes.
	/// </summary>
	private Vector3 _posTitleSrc = Vector3.zero;

	/// <summary>
	 /// 关闭事件
	 /// </summary>
	public delegate void RecodeEvent();

	public RecodeEvent closeRecode;

    /// <summary>
    /// 显示当前局数的战绩事件
    /// </summary>
    /// <param name="round"></param>
	public delegate void ShowRecodeEvent(int round);

	public ShowRecodeEvent showRecodeEvent;

	public override void OnFrameShow()
	{
		base.OnFrameShow();
		RegisterEvent();
		ShowRecodeUI();
	}

	public override void OnFrameHide()
	{
		base.OnFrameHide();
		UnRegisterEvent();
	}

	public override void OnFrameDestroy()
	{
		base.OnFrameDestroy();
		UnRegisterEvent();
	}

	public override void OnFrameLoad()
	{
		base.OnFrameLoad();
	}


	void RegisterEvent()
	{
		EventTriggerListener.Get(_closeButton.gameObject).onClick += CloseRecodeUI;
		EventTriggerListener.Get(_shareButton.gameObject).onClick += ClickShare;
	}

	void UnRegisterEvent()
	{
		EventTriggerListener.Get(_closeButton.gameObject).onClick -= CloseRecodeUI;
		EventTriggerListener.Get(_shareButton.gameObject).onClick -= ClickShare;
	}

    /// <summary>
    ///  显示战绩详情里的数据
    /// </summary>
	void ShowRecodeUI()
	{
		// With no rounds played nothing is requested. Otherwise rounds 0 to _currentRound - 1 are
		// passed, and the list skips rounds that already have rows, so showing the frame again
		// adds only new rounds.
		if (0 == Singleton<DaARecodDataManager>.Instance._currentRound)
		{
			return;
		}

		for (int i = 0, len = Singleton<DaARecodDataManager>.Instance._currentRound; i < len; i++)
		{
			_friendRecodeScrollRectPlane.ShowCurrentRecodeContent(i);
		}

	}

	void CloseRecodeUI(GameObject go)
	{
		// OnFrameHide unregisters the button handlers before the closeRecode listeners run.
		OnFrameHide();

		if (closeRecode != null)
		{
			closeRecode();
		}
	}

	//===========   分  享  ============


	void ClickShare(GameObject go)
	{
		_btnClose.gameObject.SetActive(false);
		_shareButton.gameObject.SetActive(false);

		// The title's position is saved so the screenshot callback can put it back.
		_posTitleSrc = _imgTitle.transform.position;
		_imgTitle.transform.position = _trTitleCapturePosition.position;

		StartCoroutine(ShareManager.Instance.ShareScreenShotByRect(_trCaptureLB, _trCaptureRT, DRAVOLIN.UI.UGUIManager.Instance.cameraUI, () =>
		{
			_btnClose.gameObject.SetActive(true);
			_shareButton.gameObject.SetActive(true);

			_imgTitle.transform.position = _posTitleSrc;
		}));
	}


}
