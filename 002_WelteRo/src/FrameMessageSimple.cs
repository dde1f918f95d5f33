/*
 * Shows a short toast message at a given position that fades out after a delay and then
 * deactivates itself. The static ShowMessageSimple asks UGUIManager for the frame and, in the show
 * callback, calls ShowMessage and then the optional callback. So the callback runs right after the
 * toast appears, not after it fades. Only MoveType.Simple changes anything; None and Up leave the
 * frame as it is.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using DG.Tweening;

public class FrameMessageSimple : UGUIBaseFrame
{
    [SerializeField]
    private Text MsgText;
    [SerializeField]
    private Image MsgImage;

    private Tweener SimpleTween;

    public enum MoveType
    {
        None = 0,
        Simple = 1,
        Up = 2,
    }

    public delegate void VOIDDELEGATE();

    public static void ShowMessageSimple(string MessageText, Vector3 vecPosition, MoveType type, float delay = 2f, VOIDDELEGATE back = null)
    {
        UGUIManager.Instance.ShowUI(UGUIFrameID.ID_FrameMessageSimple, (iframe) =>
        {
            FrameMessageSimple frameSimple = iframe as FrameMessageSimple;
            frameSimple.ShowMessage(MessageText, vecPosition, delay, type);
            if (back != null)
            {
                back();
            }
        });
    }

    private void ShowMessage(string MessageText, Vector3 vecPosition, float delay, MoveType type)
    {
        switch (type)
        {
            case MoveType.None:
                break;
            case MoveType.Simple:
                // The CanvasGroup is added if missing and reset to full alpha, since a previous
                // fade may have left it at zero.
                CanvasGroup canvasGroup = Assist.GetComponentForce<CanvasGroup>(transform);
                canvasGroup.alpha = 1f;
                transform.localPosition = vecPosition;
                transform.localScale = Vector3.one;
                MsgText.text = MessageText;
                gameObject.SetActive(true);
                RectTransform imageRect = MsgImage.GetComponent<RectTransform>();
                // The background fits the text: a preferred text width of 200 gives a 280 by 108
                // box.
                imageRect.sizeDelta = new Vector2(MsgText.preferredWidth + 80f, 108f);
                MsgImage.color = Color.white;
                MsgText.color = new Color(255f, 255f, 255f, 255f);
                if (SimpleTween != null)
                {
                    // Killing the old tween stops its OnComplete from hiding this newer message
                    // part way through.
                    SimpleTween.Kill(false);
                }
                SimpleTween = canvasGroup.DOFade(0f, 1f).SetEase(Ease.Linear).SetDelay(delay).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
                break;
            case MoveType.Up:
                break;
        }
    }
}
