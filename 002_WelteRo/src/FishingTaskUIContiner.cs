/*
 * Task panel frame that renders whatever task FishingTaskMoudleManager broadcasts. Subscribing in
 * Awake and unsubscribing in OnDestroy tie it to showtaskevent for the frame's lifetime. Each
 * broadcast fills the index, progress and reward texts, loads icons through Loader callbacks and
 * sets the progress bar. When the task index changes, it also plays a fish banner that slides in
 * and back out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class FishingTaskUIContiner : DRAVOLIN.UI.UGUIBaseFrame {

	public int _alreadyKillFishCount;
	public Text _fishingTaskIndex;
	public Text _fishingProcess;
	public Text _alreadyKillFish;
	public Image _fishType;
	public Image _rewardType;
	public Text _rewardCount;

	public Slider _processBar;

    public GameObject _beautifulFish;

    /// <summary>
    /// The task index last shown; 0 means none yet, so the first broadcast always plays the banner.
    /// </summary>
    private int _nRememberIndex;

    void Awake()
    {
        FishingTaskMoudleManager.Instance.showtaskevent += UpdateTaskPanelUI;
    }

    void OnDestroy()
    {
        FishingTaskMoudleManager.Instance.showtaskevent -= UpdateTaskPanelUI;
    }


	//设置任务信息
	public void UpdateTaskPanelUI (FishingTaskMoudle ftm)
	{
        // The banner runs for a new task index, or while the remembered index is still 0; a task
        // whose index is 0 therefore animates on every call.
        if (ftm.TaskeIndex!=_nRememberIndex ||_nRememberIndex==0)
        {
            _beautifulFish.SetActive(true);

            _nRememberIndex = ftm.TaskeIndex;

            RectTransform bfRec = _beautifulFish.GetComponent<RectTransform>();
            bfRec.DOAnchorPos(new Vector2(-207, -116), 0.5f).SetEase(Ease.Linear);
            StartCoroutine(FishUP());
        }

		_fishingTaskIndex.text = ftm.TaskeIndex.ToString();
		_alreadyKillFish.text = ftm.NowProcess.ToString ();
		_fishingProcess.text = ftm.FishCount.ToString ();

        //奖励类型
		if (ftm.RewardType == 1) {
			// The sprite arrives through a callback; a null sprite leaves the previous icon in
			// place.
			Loader.Instance.LoadRealSprite ("Fishing", "jinbei", (Sprite t) => {
				if (t != null) {
					_rewardType.sprite = t;
				}
			});
			_rewardCount.text = ftm.GainCoin.ToString ();
		}
		if (ftm.RewardType == 2) {
			Loader.Instance.LoadRealSprite ("Fishing", "jiangbei", (Sprite t) => {
				if (t != null) {
					_rewardType.sprite = t;
				}
			});
			_rewardCount.text = ftm.GainTrophy.ToString (); 
		}

		string iconName = null;
		iconName = "FishIcon" + ftm.FishId.ToString ();
		Loader.Instance.LoadRealSprite ("Fishing", "FishIcon/" + iconName, (Sprite t) => {
			if (t != null) {
				_fishType.sprite = t;
			}
		});

		// Progress is parsed back from the texts just set. E.g. NowProcess 3 and FishCount 10 give
		// 0.3; FishCount 0 gives infinity or NaN from the float division.
		int alreadyProgress = int.Parse (_alreadyKillFish.text);
		int progressCount = int.Parse (_fishingProcess.text);

		float totalcal = (float)alreadyProgress / (float)progressCount;

		_processBar.value = totalcal;
	}

    IEnumerator FishUP()
    {
        // The banner stays for 3.5 s, then slides up over 0.5 s and hides on completion; a new
        // task inside that window starts a second coroutine alongside the first.
        yield return new WaitForSeconds(3.5f);

        RectTransform bfRec = _beautifulFish.GetComponent<RectTransform>();
        bfRec.DOAnchorPos(new Vector2(-207, 65), 0.5f).SetEase(Ease.Linear).OnComplete(()=>{ _beautifulFish.SetActive(false); });
    }

	void Update () {
	}
}
