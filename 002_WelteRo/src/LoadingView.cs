/*
 * Runs the startup loading screen: a progress bar and tip text first, then two login buttons
 * revealed by ShowFirstLoadingPanel. The yellow button starts the SDK login through
 * Global.Instance.IOS. The green button opens an account panel, and that panel's login button
 * copies the typed account and password into the static fields and logs in with
 * NetDetailType.LocalLogin. LoginProcess_Native.Login reads those statics, together with
 * accounterLogin, to choose which credentials to send. Once the green button is showing, Update
 * keeps the yellow button's visibility in line with _bIsShowYellowBtn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DRAVOLIN;
using evleren;

public class LoadingView : MonoBehaviour
{
    private GameObject loadingObj;
    private Text loadingTip;
    private Slider loadingSlider;
    private Image gestLoading;
    private Image counterLoading;

    private GameObject loadingPanel;
    private GameObject versionObj;
    private GameObject versionNum;
    /// <summary>
    /// Reset to false in Awake and set to true only by the account panel's login button;
    /// LoginProcess_Native.Login reads it to prefer the typed credentials over the stored ones.
    /// </summary>
    public static bool accounterLogin;
    public static String Account;
    public static String Passwod;

    private bool _bIsShowYellowBtn = true;//是否可见

    void Awake()
    {
        // Cleared on every Awake, so each new instance of this view sends stored credentials until
        // the panel's button is pressed.
        accounterLogin = false;
        loadingObj = transform.FindChild("Background").gameObject;
        loadingTip = transform.FindChild("Background/Tip").GetComponent<Text>();
        loadingSlider = transform.FindChild("Background/Slider").GetComponent<Slider>();

        gestLoading = transform.FindChild("yellow").GetComponent<Image>();
        EventTriggerListener.Get(gestLoading.gameObject).onClick = GestLoading;
        gestLoading.gameObject.SetActive(false);

        counterLoading = transform.FindChild("green").GetComponent<Image>();
        EventTriggerListener.Get(counterLoading.gameObject).onClick = ShowCounterLoadingPanel;
        counterLoading.gameObject.SetActive(false);

        loadingPanel = transform.FindChild("LoadPanel").gameObject;
        EventTriggerListener.Get(loadingPanel.transform.FindChild("loginButton").gameObject).onClick = CounterLoading;
        EventTriggerListener.Get(loadingPanel.transform.FindChild("background/Close").gameObject).onClick = CloseCounterPanel;
        loadingPanel.SetActive(false);

        versionObj = transform.FindChild("versionDescript").gameObject;
        versionObj.SetActive(false);

        versionNum = transform.FindChild("version").gameObject;
        versionNum.SetActive(false);

        CheckShowBtn();
    }

    private void CheckShowBtn()
    {
        _bIsShowYellowBtn = true;
    }

    private void OnCheckShowBtn()
    {
        _bIsShowYellowBtn = false;
        // A negative key value hides the yellow button, and any value of 0 or above shows it.
        int nValue = SingletonMonoBehaviour<WebGameDefine>.Instance.GetKeyValue(Define.WGameDefineID_CheckShowWeChatLoginVersion, 0);
        _bIsShowYellowBtn = nValue >= 0 ? true : false;
    }

    void Update()
    {
        // Runs only while the green button is active, so before ShowFirstLoadingPanel both buttons
        // stay hidden whatever _bIsShowYellowBtn holds. SetActive is called only when the state
        // differs.
        if (counterLoading.gameObject.activeInHierarchy && gestLoading.gameObject.activeInHierarchy != _bIsShowYellowBtn)
        {
            DRAVOLIN.Debug.Log("<color=cyan>Update Set Active :" + _bIsShowYellowBtn + "</color>", null);
            gestLoading.gameObject.SetActive(_bIsShowYellowBtn);
        }
    }

    /// <summary>
    /// Hides the progress background and shows both login buttons; if _bIsShowYellowBtn is false,
    /// the next Update hides the yellow one again.
    /// </summary>
    public void ShowFirstLoadingPanel()
    {
        loadingObj.SetActive(false);
        gestLoading.gameObject.SetActive(true);
        counterLoading.gameObject.SetActive(true);
    }

    void GestLoading(GameObject go)
    {
        if (Global.Instance.Dialog != null)
        {
            Global.Instance.Dialog.Show(DialogType.Waiting);
        }
        Global.Instance.IOS.OnYSDKLogin();
    }

    void ShowCounterLoadingPanel(GameObject go)
    {
        loadingPanel.SetActive(true);
    }

    void CounterLoading(GameObject go)
    {
        accounterLogin = true;
        LoadingView.Account = transform.FindChild("LoadPanel/Account").GetComponent<InputField>().text;
        LoadingView.Passwod = transform.FindChild("LoadPanel/Password").GetComponent<InputField>().text;
        if (Global.Instance.Dialog != null)
        {
            Global.Instance.Dialog.Show(DialogType.Waiting);
        }
        Global.Instance.NetworkManager.Login(NetDetailType.LocalLogin);
    }

    void CloseCounterPanel(GameObject go)
    {
        loadingPanel.SetActive(false);
    }

    public void SetTip(string content)
    {
        if (loadingTip != null && content != null)
        {
            loadingTip.text = content;
        }
    }

    public void SetProgress(float progress)
    {
        // Clamps the value to the range 0 to 1 before writing the slider, so 1.3 becomes 1 and
        // -0.2 becomes 0.
        progress = progress >= 1 ? 1 : progress < 0 ? 0 : progress;
        if (loadingSlider != null)
        {
            loadingSlider.value = progress;
        }
    }
}
