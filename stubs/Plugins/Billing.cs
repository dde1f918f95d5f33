// Stand-in for the phone's billing behind the Android activity's "pay" call: no payment is made, so every order
// is answered unpaid through the activity's failure callback. Only a test's own Settle may answer an order paid.
using System;
using System.Linq;
using UnityEngine;

public static class Billing
{
    public class Order { public string Body, Detail, Price, UserId, PayId, PayType; }

    /// <summary>Set by a test only: the payment provider's side of an order; true answers it paid.</summary>
    public static Func<Order, bool> Settle;
    public static Order Last;

    /// <summary>The activity's pay(body, detail, price, userId, payId, payType).</summary>
    public static void Pay(object[] a)
    {
        string S(int i) => a.Length > i ? a[i]?.ToString() : null;
        var o = Last = new Order { Body = S(0), Detail = S(1), Price = S(2), UserId = S(3), PayId = S(4), PayType = S(5) };
        bool paid = Settle != null && Settle(o);
        string amount = new string((o.Detail ?? "").Where(char.IsDigit).ToArray());
        Send(paid ? "OnYSDKPaySuccessCallBack" : "OnYSDKPayFailCallBack",
            paid ? "{\"pay_ysdkExtInfo\":\"" + o.PayType + "-" + amount + "\"}" : "支付未完成，未扣款");
    }

    // The plug-in's UnitySendMessage: to the live object whose scripts take the callback.
    static void Send(string method, string msg)
    {
        var go = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
            .FirstOrDefault(c => Engine.Method(c.GetType(), method, 1) != null)?.gameObject;
        if (go != null) go.SendMessage(method, msg);
    }
}
