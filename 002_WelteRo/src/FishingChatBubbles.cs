/*
 * Fills a chat bubble's text and fits the layout to it. System text containing "上线" and "VIP"
 * shows the VIP icon and keeps the text from '玩' onward. Other system text is indented with
 * full-width spaces, and all other text is shown as it is. If the text is wider than the box, the
 * new height is reported through _eventchangeParentTrans so the owning entry can grow. Otherwise
 * the box shrinks to fit and the background moves toward the sender's side.
 */
using UnityEngine;
using DRAVOLIN.UI;
using UnityEngine.UI;

public class FishingChatBubbles : MonoBehaviour
{

    public delegate void changeParentTrans(float _fHeight);

    /// <summary>
    /// Invoked without a null check; FishingHistoryTalkPre subscribes in its Awake.
    /// </summary>
    public event changeParentTrans _eventchangeParentTrans;

    public BubbleType _tType;
    public Image backImage;
    public Image vipIcon;
    public Text content;

    public void AddContent(string _strcontent)
    {
      
            if (_tType == BubbleType.System)
            {                 

                if (_strcontent.Contains("上线") && _strcontent.Contains("VIP"))
                {
                    vipIcon.gameObject.SetActive(true);
                    // j is the index of '玩'. When it is 5, icon level 10 is used. Otherwise the
                    // single digit just before it is parsed, so "7" at index j−1 gives
                    // FindVipIcon(7).
                    var j = _strcontent.IndexOf('玩');
                    if (j == 5)
                    {
                        vipIcon.sprite = Global.Instance.NumList.FindVipIcon(10);
                    }
                    else
                    {
                        var g = _strcontent.ToCharArray();
                        var vipLevle = int.Parse(g[j - 1].ToString());
                        vipIcon.sprite = Global.Instance.NumList.FindVipIcon(vipLevle);
                    }

                    // Keeps the text from '玩' onward behind six full-width spaces; the non-VIP
                    // branch uses three.
                    var fj = _strcontent.Substring(j);
                    string agg = "　　　　　　" + fj;
                    content.text = agg;
                }
                else
                {
                    vipIcon.gameObject.SetActive(false);
                    string agg = "　　　" + _strcontent;
                    content.text = agg;
                }
            }
            else
            {
                content.text = _strcontent;
            }          

        //改变自己的位置
        if (content.preferredWidth > content.rectTransform.sizeDelta.x)
        {
            float consHeight = content.preferredHeight + 6;

            if (consHeight > 52f)
            {
                _eventchangeParentTrans(consHeight);
            }

        }
        else
        {
            if (_tType != BubbleType.Me)
            {
                // Width becomes the text width + 5, and the background moves by half the unused
                // width. With a 300 box and 200 text the width is 205 and the shift is 50:
                // leftward here, rightward for Me.
                content.GetComponent<LayoutElement>().preferredWidth = content.preferredWidth + 5;
                Vector2 a = backImage.rectTransform.localPosition;
                a.x -= (content.rectTransform.sizeDelta.x - content.preferredWidth) / 2f;
                backImage.rectTransform.localPosition = a;

            }
            else
            {
                content.alignment = TextAnchor.MiddleRight;

                content.GetComponent<LayoutElement>().preferredWidth = content.preferredWidth + 5;
                Vector2 a = backImage.rectTransform.localPosition;
                a.x += (content.rectTransform.sizeDelta.x - content.preferredWidth) / 2f;
                backImage.rectTransform.localPosition = a;
                
            }
        }
    }
}
