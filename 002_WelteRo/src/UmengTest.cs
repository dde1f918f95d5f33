/*
 * Starts Umeng analytics when its game object starts and offers thin wrappers that pass sign-in,
 * level, currency, payment and item events straight to the GA API.
 */
using UnityEngine;
using Umeng;

public class UmengTest : MonoBehaviour {
    void Start()
    {
        string channel = "android";
        channel = "android";
        // Builds the channel id as "android_" plus Define.ChannelName, e.g. a channel name of
        // store gives android_store.
        channel = channel + "_" + Define.ChannelName;
        Umeng.Analytics.StartWithAppKeyAndChannelId(Define.UmengAppkey, channel);
        Umeng.Analytics.SetLogEnabled(true);
    }
    //************* 成就及自定义事件统计 *************
    //注册AccountId  
    public void SignIn(string userId)
    {
        GA.ProfileSignIn(userId);
    }
    //注销
    public void SignOff()
    {
        GA.ProfileSignOff();
    }
    //关卡开始
    public void StartLevel(string name)
    {
        GA.StartLevel(name);
    }
    //关卡成功
    public void FinishLevel(string name)
    {
        GA.FinishLevel(name);
    }
    //设置等级
    public void SetUserLevel(int level)
    {
        GA.SetUserLevel(level);
    }
    //赠送货币
    public void Bonus(int count, int chanel)
    {
        // The int is cast straight to GA.BonusSource, so callers pass the enum's numeric value;
        // Pay does the same with GA.PaySource.
        GA.Bonus(count, (GA.BonusSource)chanel);
    }
    //支付
    public void Pay(float rmb, int chanel, float gold)
    {
        // Mathf.Abs turns a negative gold amount into a positive one, e.g. -50 is sent as 50.
        GA.Pay(rmb, (GA.PaySource)chanel, Mathf.Abs(gold));
    }
    //购买道具
    public void Buy(string itemName, int itemCount, float price)
    {
        GA.Buy(itemName, itemCount, Mathf.Abs(price));
    }
    //使用道具
    public void Use(string itemName, int itemCount, float reward)
    {
        GA.Use(itemName, itemCount, Mathf.Abs(reward));
    }
}
