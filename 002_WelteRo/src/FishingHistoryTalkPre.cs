/*
 * Displays one chat history entry. FishingHistoryStruct carries the sender id, VIP level, text and
 * nickname. GetStruct only stores it; Update then calls InitMe once, when fhs.id is nonzero and
 * userid is still 0, and InitMe sets userid. InitMe fills the nickname, VIP icon, head icon and
 * bubble text, appends the entry under _tranContent and scrolls that content. Clicking another
 * player's entry shows twoButton, closing other entries through the registered callback, and the
 * silence button sends a shield request for the sender.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelteRo;
using System;

public struct FishingHistoryStruct
{
    public int id;
    public int vip;
    public string content;
    public string nickname;

    void Start()
    {
    }

    void Update()
    {
    }
}

public class FishingHistoryTalkPre : MonoBehaviour
{
 
    public Text nickName;            
    public Image VipIcon;          
    /// <summary>
    /// 0 means the entry is not yet initialised; InitMe sets it to the sender id.
    /// </summary>
    public int userid;             
    public Image headIcon;         
    public FishingChatBubbles fcb; 
    public FishingHistoryStruct fhs;
    public GameObject twoButton;
    public System.Action<GameObject> hideotheraction;
    public Transform _tranContent;

    private int beyondScreenCount;
    void Awake()
    {
        // A wrapped bubble resizes this entry; the subscription is removed in OnDestroy.
        fcb._eventchangeParentTrans += ChangeMyselfTrans;
    }

    public void GetStruct(FishingHistoryStruct fhs)
    {
        this.fhs = fhs;
    }

    public void Register(System.Action<GameObject> _hideotheraction)
    {
        hideotheraction = _hideotheraction;
    }

    public void InitMe(FishingHistoryStruct fhs)
    {
        userid = fhs.id;
        this.gameObject.GetComponent<RectTransform>().localScale = Vector2.one;
        // Id 1 takes the system path: only the bubble text is set, and the nickname and icons are
        // left untouched.
        if (fhs.id == 1)
        {
            fcb.AddContent(fhs.content);
        }
        else
        {
            nickName.text = Define.FilterText(fhs.nickname);
            if (fhs.vip > 0)
            {
                VipIcon.enabled = true;
                VipIcon.sprite = Global.Instance.NumList.FindVipIcon(fhs.vip);

                int vipnum = fhs.vip;

                // Head icon index: even levels give vip/2 + 1 and odd levels give (vip−1)·(−1.5) +
                // 2·vip. Levels 1 and 2 both give 2, 3 and 4 give 3, and 5 gives 4; without VIP,
                // "headicon/1" is used.
                if (vipnum % 2 == 0)
                {
                    var fg = vipnum / 2 + 1;
                    Loader.Instance.LoadRealSprite("Fishing", "headicon/" + fg, (t) =>
                    {
                        if (t != null)
                        {
                            headIcon.sprite = t;
                        }
                    });

                }
                else
                {
                    var fg = (int)((vipnum - 1) * (-1.5f) + vipnum * 2);
                    Loader.Instance.LoadRealSprite("Fishing", "headicon/" + fg, (t) =>
                    {
                        if (t != null)
                        {
                            headIcon.sprite = t;
                        }
                    });

                }


            }
            else
            {
                VipIcon.enabled = false;
                Loader.Instance.LoadRealSprite("Fishing", "headicon/1", (t) =>
                {
                    if (t != null)
                    {
                        headIcon.sprite = t;
                    }
                });

            }
            fcb.AddContent(fhs.content);
        }
        // Appending as the last sibling keeps the oldest entry at child 0; scale and z are reset
        // after reparenting.
        this.transform.SetParent(_tranContent);
        this.transform.SetAsLastSibling();
        var a = this.GetComponent<RectTransform>();
        a.localScale = Vector3.one;
        var z = a.localPosition;
        z.z = 0;
        a.localPosition = z;

        StartCoroutine(AutoScrollBottom(a));
    }

    private IEnumerator AutoScrollBottom(RectTransform rt)
    {
        // Reads the content size 0.1 s later rather than in the same frame. Above 393 the content
        // is moved so that y = height − 393, so a height of 500 gives 107.
        yield return new WaitForSeconds(0.1f);
        var conrt = _tranContent.GetComponent<RectTransform>();
        if (conrt.sizeDelta.y > 393)
        {
            var conrtv3 = conrt.anchoredPosition;
            conrtv3.y = conrt.sizeDelta.y - 393;
            conrt.anchoredPosition = conrtv3;
        }
    }

    public void SliencedOnClick()
    {
        // Calls hideotheraction without a null check, so Register must have run first; the
        // callback hides the previously selected entry's buttons and records this one.
        RoomResolveData.Instance.SendShieldTalk(userid);
        hideotheraction(this.gameObject);
        WelteRo.WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);

    }

    public void CanelOnClick()
    {
        twoButton.SetActive(false);
        WelteRo.WelteRoSoundCtrler.Instance.PlaySFX((int)SFX.SFX_Tase);

    }

    public void MeOnClick()
    {
        // System entries and your own entries ignore clicks.
        if (fcb._tType == BubbleType.System || fcb._tType == BubbleType.Me)
        {
            return;
        }
        if (hideotheraction != null)
        {
            hideotheraction(this.gameObject);
        }
        twoButton.SetActive(true);
    }
    // Use this for initialization

    void Start()
    {
    }

    /// <summary>
    /// Entry height is the bubble height + 26, so 66 gives 92. The LayoutElement then copies the
    /// RectTransform size so the layout group keeps it.
    /// </summary>
    public void ChangeMyselfTrans(float backHeight)
    {
        Vector2 v2 = this.GetComponent<RectTransform>().sizeDelta;
        v2.y = backHeight + 26;
        this.GetComponent<RectTransform>().sizeDelta = v2;

        this.GetComponent<LayoutElement>().preferredWidth = this.GetComponent<RectTransform>().sizeDelta.x;
        this.GetComponent<LayoutElement>().preferredHeight = this.GetComponent<RectTransform>().sizeDelta.y;
    }
    // Update is called once per frame
    void Update()
    {
        if (fhs.id != 0)
        {
            if (userid == 0)
            {
                InitMe(fhs);
            }
        }
    }

    void OnDestroy()
    {
        fcb._eventchangeParentTrans -= ChangeMyselfTrans;
 
    }
}
