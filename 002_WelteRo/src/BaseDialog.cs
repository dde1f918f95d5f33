/*
 * Plays the open and close animation shared by dialogs. Show activates the object and tweens its
 * scale from 0.2 to 1 over 0.3 seconds, and also its CanvasGroup alpha when there is one. Hide
 * plays the back sound and tweens both back to 0.2, then EndHide runs. Awake must run first so
 * that the optional CanvasGroup is cached.
 */
using UnityEngine;
using DG.Tweening;

public class BaseDialog : MonoBehaviour {
    private float scal = 0.2f;
    private float time = 0.3f;
    public delegate void EndMove();
    public EndMove action;

    private CanvasGroup canvas;

    public void Awake()
    {
        canvas = gameObject.GetComponent<CanvasGroup>();
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        transform.localScale = new Vector3(scal, scal, scal);
        if (canvas != null)
        {
            canvas.alpha = scal;
        }
        transform.DOScale(Vector3.one, time).SetEase(Ease.OutBack);
        if (canvas != null)
        {
            canvas.DOFade(1, time);
        }
    }

    public void Hide()
    {
        Global.Instance.PlaySound(SoundType.Sound_Back);
        transform.DOScale(new Vector3(scal, scal, scal), time).OnComplete(EndHide).SetEase(Ease.InBack);
        if (canvas != null)
        {
            canvas.DOFade(scal,time);
        }
    }

    private void EndHide()
    {
        // When an action is set, it replaces the default close, so the object stays active unless
        // the callback deactivates it.
        if (action != null)
        {
            action();
        }
        else
        {
            gameObject.SetActive(false);
            Global.Instance.Dialog.HideMsg();
        }
    }
}
