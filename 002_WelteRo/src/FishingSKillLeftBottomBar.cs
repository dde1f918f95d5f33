/*
 * Toggles a collapsible bar on click. A Y scale of 0 expands the bar to 1 over 0.2 s and turns the
 * arrow to 180°. A Y scale of 1 collapses the bar and turns the arrow back to 0°.
 */
using UnityEngine;
using DG.Tweening;

public class FishingSKillLeftBottomBar : MonoBehaviour {
    public RectTransform _barTrans;
    public RectTransform _arrowTrans;

	void Start () {
	
	}
    public void barButtonOnClick()
    {
        WelteRo.WelteRoSoundCtrler.Instance.PlaySFX((int)SFXDefine.ButtonClick);
        // The comparisons are exact, so clicks made while the scale is between 0 and 1 do nothing.
        if (_barTrans.localScale.y == 0f)
        {
            _barTrans.DOScaleY(1f, 0.2f).SetEase(Ease.Linear);
            _arrowTrans.DORotate(new Vector3(0,0,180),0.2f).SetEase(Ease.Linear);
        }
        else if (_barTrans.localScale.y == 1f)
        {
            _barTrans.DOScaleY(0f, 0.2f).SetEase(Ease.Linear);
            _arrowTrans.DORotate(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.Linear);
        }
    }
	void Update () {
	
	}
}
