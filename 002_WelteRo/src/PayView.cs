/*
 * A payment panel that scales in and out. Show stores the buy type and hides the apple button, and
 * a payment button passes that stored type to Global.Instance.IOS.BuyItem before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PayView : MonoBehaviour
{
    private Transform panel;
    private Button zhifubao;
    private Button weixin;
    private Button apple;
    private Button human;
    private Button close;
    private BuyType buyType;

    void Awake()
    {
        panel = transform.FindChild("Background");
        zhifubao = panel.FindChild("PayItems/0").GetComponent<Button>();
        weixin = panel.FindChild("PayItems/1").GetComponent<Button>();
        apple = panel.FindChild("PayItems/2").GetComponent<Button>();
        human = panel.FindChild("PayItems/3").GetComponent<Button>();
        close = panel.FindChild("Close").GetComponent<Button>();
        // All four payment buttons are bound to PayZhifubao.
        zhifubao.onClick.AddListener(PayZhifubao);
        weixin.onClick.AddListener(PayZhifubao);
        apple.onClick.AddListener(PayZhifubao);
        human.onClick.AddListener(PayZhifubao);
        close.onClick.AddListener(() =>
        {
            Close();
        });
        EventTriggerListener.Get(transform.FindChild("Gray").gameObject).onClick = (x) =>
        {
            Close();
        };
        // The panel starts at zero scale, so Show can animate it up to full size.
        panel.transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }

    public void Show(BuyType buyType)
    {
        this.gameObject.SetActive(true);
        apple.gameObject.SetActive(false);
        this.buyType = buyType;
        panel.transform.DOScale(Vector3.one, 0.3f);
    }
    public void Close()
    {
        panel.transform.DOScale(Vector3.zero, 0.3f);
        // Deactivates only after the 0.3 second shrink has run.
        TimerManager.AddTimer(0.3f, (i) =>
         {
             this.gameObject.SetActive(false);
         }, 1);
    }

    void PayZhifubao()
    {
        // Uses the buyType stored by the most recent Show call.
        Global.Instance.IOS.BuyItem(buyType);
        Close();
    }
    void PayWeixin()
    {
        Global.Instance.IOS.BuyItem(buyType);
        Close();
    }
    void PayApple()
    {
        Global.Instance.IOS.BuyItem(buyType);
        Close();
    }
    void PayHuman()
    {
        Global.Instance.IOS.BuyItem(buyType);
        Close();
    }
}
