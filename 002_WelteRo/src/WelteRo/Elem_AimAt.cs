/*
 * Draws a targeting marker over the fish the cannon's rotate controller chooses as its target.
 * Start subscribes to that controller's target-change event and hides the object, and OnDestroy
 * unsubscribes; Elem_Cannon.OpenAnimAt shows it again and fades the rotating circle in or out.
 * Each frame it maps the target from the game camera's viewport into the UI camera's world space.
 * When the target changes, the circle shrinks from a large scale down to 1, with a bigger, slower
 * shrink for the first target after each enable.
 */
using UnityEngine;
using DG.Tweening;

namespace WelteRo
{
    public class Elem_AimAt : MonoBehaviour
    {
        public FireThing_BaseFish _fishTarget;
        public Ease _scaleEase = Ease.InQuart;

        /// <summary>
        /// Reset in OnEnable and cleared by the first new target; it picks which scale and duration
        /// pair SetTarget uses.
        /// </summary>
        bool _bFirstAppear = true;
        float _fFirstAppearScale = 10;
        float _fFirstAppearScaleDur = 1f;

        float _fAfterAppearScale = 5;
        float _fAfterAppearScaleDur = 0.5f;
        public Tweener _twCircleColor;

        public Transform _trAnimCircle;
        public UnityEngine.UI.Image[] _imgs;

        Vector3 _posInGameScreen = Vector3.zero;
        Vector3 _posInUIWorld = Vector3.zero;

        public UnityEngine.UI.Image _imgRotateCircle;
        public float _fRoatetSpeed = 10f;

        private Coroutine cirecleShowAndHideCo;

        void Start()
        {
            WelteRoScene.Instance._elemCannon.rotateCtrl._event._eventOnChangeAnimTarget += _event__eventOnChangeAnimTarget;
            // Deactivating here runs OnDisable, clearing any target; the handler stays subscribed,
            // so SetTarget still receives targets while hidden.
            gameObject.SetActive(false);
            _imgRotateCircle.gameObject.SetActive(false);
        }

        void OnEnable()
        {
            _bFirstAppear = true;
        }

        void OnDisable()
        {
            _fishTarget = null;
        }

        #region 转圈动画相关

        /// <summary>
        /// 根据是否开启砲台去呈现晃动圆圈切换
        /// </summary>
        /// <param name="bOpen"></param>
        public void RotateCircleProcess(bool bOpen)
        {
            // Opening activates the circle and fades alpha from 0 to 1 over one second; closing
            // fades 1 to 0 but leaves the circle object active.
            if (bOpen)
            {
                _imgRotateCircle.gameObject.SetActive(bOpen);
                FadeRotateCircle(1, 0, 1);
            }
            else
            {
                FadeRotateCircle(1, 1, 0);
            }
        }

        #endregion

        void OnDestroy()
        {
            WelteRoScene.Instance._elemCannon.rotateCtrl._event._eventOnChangeAnimTarget -= _event__eventOnChangeAnimTarget;
        }

        void _event__eventOnChangeAnimTarget(FireThing_BaseFish fish)
        {
            SetTarget(fish);
        }

        public void SetTarget(FireThing_BaseFish fish)
        {
            // The shrink plays only for a non-null fish that differs from the current one; for
            // example the first target after enabling starts at scale 10 and shrinks to 1 over 1
            // s, later ones start at 5 over 0.5 s.
            if (_fishTarget != fish && fish != null)
            {
                float _fScale = 0f;
                float _fDur = 0f;

                if (_bFirstAppear)
                {
                    _bFirstAppear = false;
                    _fScale = _fFirstAppearScale;
                    _fDur = _fFirstAppearScaleDur;
                }
                else
                {
                    _fScale = _fAfterAppearScale;
                    _fDur = _fAfterAppearScaleDur;
                }

                _trAnimCircle.transform.localScale = Vector3.one * _fScale;
                _trAnimCircle.DOScale(Vector3.one, _fDur).SetEase(_scaleEase);
            }

            // Stored even when null; Update then hides the images on the next frame.
            _fishTarget = fish;
            if (_fishTarget != null)
            {

                ShowOrHideAllImgs(true);

            }
        }

        void Update()
        {
            // Runs before the null check so the circle keeps spinning with no target.
            Update_Rotate();
            if (_fishTarget == null)
            {
                ShowOrHideAllImgs(false);
                return;
            }

            // The root follows the cannon while only _trAnimCircle moves onto the fish.
            transform.position = WelteRoScene.Instance._elemCannon.transform.position;
            // Viewport coordinates carry the fish across cameras; the z from WorldToViewportPoint
            // becomes the depth in front of the UI camera.
            _posInGameScreen = WelteRoScene.Instance._camGame.WorldToViewportPoint(_fishTarget.transform.position);
            _posInUIWorld = WelteRoScene.Instance._uIRootCamera.ViewportToWorldPoint(_posInGameScreen);

            _trAnimCircle.transform.position = _posInUIWorld;
        }

        void Update_Rotate()
        {
            if (_imgRotateCircle.gameObject.activeInHierarchy)
            {
                _imgRotateCircle.transform.Rotate(0, 0, _fRoatetSpeed * Time.deltaTime);
            }
        }

        void ShowOrHideAllImgs(bool bShow)
        {
            // The first image's enabled flag stands for all of them, so nothing is touched when
            // they already match; an empty array does nothing.
            if (_imgs.Length > 0 && _imgs[0].enabled == bShow)
                return;

            for (int i = 0; i < _imgs.Length; i++)
            {
                _imgs[i].enabled = bShow;
            }

        }

        void FadeRotateCircle(float fDur, float fStartValue, float fEndValue)
        {
            Color color = _imgRotateCircle.color;
            color.a = fStartValue;
            _imgRotateCircle.color = color;
            color.a = fEndValue;
            // The tween is kept in _twCircleColor; OutBack overshoots, so alpha briefly passes its
            // end value before settling.
            _twCircleColor = _imgRotateCircle.DOColor(color, fDur);
            _twCircleColor.SetEase(Ease.OutBack);
        }

    }
}
