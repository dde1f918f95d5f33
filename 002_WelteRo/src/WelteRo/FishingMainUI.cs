/*
 * Main fishing HUD frame. In Awake it registers itself, its cannon, its bottom bar and its touch
 * area with WelteRoScene, so other code reaches them through that singleton. Start subscribes to
 * the player AFK event and puts the cannon into its Init state, and OnDestroy unsubscribes. The
 * other methods switch effect objects on and off, pass notices and timed effects to their
 * elements, and open the chat panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DRAVOLIN.UI;

namespace WelteRo
{
	public class FishingMainUI : UGUIBaseFrame
	{

        public FishingBarragePanelController fbpc;

		public FishingFrameAFKTips _frameAFK;

        public Elem_Ntf _ntf;

        public ElemNtf_Notice _notice;

        public Elem_CoinCircleEffect _coinCircleEffect;

        public Elem_JiSuEffect _jisuEffect;

        public Elem_Cannon _canno;

        public Elem_FishingBottom _frameBottom;

        public FishingGameTouchArea _touchArea;

        public GameObject chatpanel;

        public RectTransform contentrt;

        public GameObject cornEffect;
        public GameObject completetaskEffect;
        public GameObject completetrophyEffect;

        public GameObject powerCannoEffect;

        void Awake()
        {
            // This is done in Awake so the references exist before other scene objects use them in
            // their Start methods.
            WelteRoScene.Instance._MainUI = this;
            WelteRoScene.Instance._elemCannon = _canno;
            WelteRoScene.Instance._elemBottom = _frameBottom;
            WelteRoScene.Instance._TouchArea = _touchArea;

            FishingBarrageManager.Instance.fbpc = fbpc;
        }

        void Start()
        {
            WelteRoScene.Instance._welteRoGame._event._eventOnPlayerAFK += _event__eventOnPlayerAFK;
            _canno.ChangeState(Elem_Cannon.State.Init);
        }

        public void PlayPowerCannoEffect()
        {
            powerCannoEffect.SetActive(true);
            _canno._cannoEffect.SetActive(true);
            // The "paotai_bf" child is switched with the two effect objects, and
            // ClosePowerCannoEffect turns the same three off.
            transform.FindChild("paotai_bf").gameObject.SetActive(true);
        }

        public void ClosePowerCannoEffect()
        {
            powerCannoEffect.SetActive(false);
            _canno._cannoEffect.SetActive(false);
            transform.FindChild("paotai_bf").gameObject.SetActive(false);
        }

        public void PlayCompleteEffect(FishingTaskMoudle ftm)
        {
            // RewardType 1 uses the task effect, and any other value uses the trophy effect. The
            // module is passed to the effect component at a fixed child path before activation, so
            // it is already set when the effect enables.
            if(ftm.RewardType == 1)
            {
                completetaskEffect.transform.Find("coin_all/coin_find/find_dh").GetComponent<Elem_CompleteTaskEffect>().ftm = ftm;
                completetaskEffect.SetActive(true);
            }else{
                completetrophyEffect.transform.Find("trophy_all/trophy_find/find_dh").GetComponent<Elem_CompleteTaskEffect>().ftm = ftm;
                completetrophyEffect.SetActive(true);
            }
        }

        public void OnBeClickChatButton()
        {
            // Opens the chat panel by setting its scale to one, not by activating it.
            chatpanel.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        void OnDestroy()
        {
            WelteRoScene.Instance._welteRoGame._event._eventOnPlayerAFK -= _event__eventOnPlayerAFK;
        }

        public void ShowNotice(string strText)
        {
            // The notice element is activated before ShowNotice is called on it.
            _notice.gameObject.SetActive(true);
            _notice.ShowNotice(strText);
        }

        public void PlayJiSuEffect(float fDur)
        {
            _jisuEffect.gameObject.SetActive(true);
            _jisuEffect.PlayAnim(fDur);
        }

        public void PlayBoardEffect()
        {
            cornEffect.SetActive(true);
        }

        void _event__eventOnPlayerAFK()
        {
            _frameAFK.gameObject.SetActive(true);
            // Both values come from the same GameDefine entry: elements 0 and 1 of its defineNum.
            _frameAFK.Init(
                GameDefine.dic[Define.GameDefineID_FishingPlayerAFKCheckDur].defineNum[0],
                GameDefine.dic[Define.GameDefineID_FishingPlayerAFKCheckDur].defineNum[1]);
        }
	}
}
