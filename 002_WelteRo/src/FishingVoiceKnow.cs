/*
 * Push-to-talk voice input: pressing starts a recording through the YunVaImSDK singleton and shows
 * a recording indicator, releasing stops it, and the recognized speech is filtered, trimmed and
 * written into an input field. While recording, Update moves the indicator's progress and stops
 * the recording on its own after 15 seconds. OnDown must run before OnUp or the timeout, because
 * it sets the startre and alreadyend flags that both stop paths read. Both stop paths pass the
 * same three callbacks, and only the last one changes the field.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using YunvaIM;

public class FishingVoiceKnow : MonoBehaviour {

    public InputField _ifVoiceField;               //存储录音的返回值
    public Elem_VoiceRecordCenter _eVoiceIcon;
    public RectTransform _rVoiceButtonRec;

    public float recordLimit;             //录音限制时间
    private float timer;                  //计时器，
    public bool startre;
    /// <summary>
    /// Set when Update has already stopped the recording on timeout, so a later OnUp skips a second
    /// stop request; each OnDown clears it.
    /// </summary>
    private bool alreadyend;

    void Awake()
    {
        // Overwrites any value set in the inspector, so progress is always scaled to 15 seconds.
        recordLimit = 15;
        timer = 0f;
    }
    void Start () {
    }

    public void OnDown()
    {
        _eVoiceIcon.gameObject.SetActive(true);
        _eVoiceIcon.StartRecord();
        _rVoiceButtonRec.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f).SetEase(Ease.Linear);
        startre = true;
        alreadyend = false;
        // Each recording gets its own .amr file under persistentDataPath, named by the current
        // time as a file-time number.
        string filePath = string.Format("{0}/{1}.amr", Application.persistentDataPath, System.DateTime.Now.ToFileTime());
        DRAVOLIN.Debug.Log("正在录音中。。。。。。", null);
        DRAVOLIN.Debug.Log(filePath, null);
        MonoSingleton<YunVaImSDK>.instance.RecordStartRequest(filePath, 1, string.Empty);
    }

    public void OnUp()
    {
        timer = 0f;
        _eVoiceIcon.StopRecord();
        startre = false;
        _eVoiceIcon.gameObject.SetActive(false);
        _rVoiceButtonRec.DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetEase(Ease.Linear);
        // After a timeout stop, releasing the button only resets the indicator and button scale
        // and sends no stop request.
        if (!alreadyend)
        {
            // Placeholder text that stays in the field until the recognition callback replaces it.
            _ifVoiceField.text = "转换中...";
            MonoSingleton<YunVaImSDK>.instance.RecordStopRequest(
                (data1) =>
                {
                    string strData = data1.strfilepath;
                    string strText = "停止录音返回:" + strData;
                    DRAVOLIN.Debug.Log("停止录音返回:" + strText, null);
                },
                (data2) =>
                {
                    DRAVOLIN.Debug.Log("上传返回:" + data2.fileurl, null);
                },
                (data3) =>
                {
                    DRAVOLIN.Debug.Log("识别返回:" + data3.text, null);
                    var word = data3.text;
                    word = Define.FilterText(word);
                    // Full-width commas are removed before the length check, and ASCII commas only
                    // after truncation. Example: 30 characters left after filtering keeps the
                    // first 20, and the 5-character suffix makes 25, which matches the raised
                    // characterLimit.
                    var tex = word.Replace("，", string.Empty);
                    if (tex.Length >= 20)
                    {
                        tex = tex.Substring(0, 20);
                        var text1 = tex.Replace(",", string.Empty);
                        var text2 = text1 + "(语音转)";
                        _ifVoiceField.characterLimit = 25;
                        _ifVoiceField.text = text2;
                    }
                    else
                    {
                        var text = tex.Replace(",", string.Empty) + "(语音转)";
                        _ifVoiceField.text = text;
                    }
                });
        }
    }

	void Update () {
	    if (startre)
	    {
            
            timer += Time.deltaTime;                 //计时器自加
            // Fraction of the limit elapsed, e.g. 7.5 s of 15 gives 0.5 for the indicator.
            float process = timer / recordLimit;
            _eVoiceIcon.UpdateRecordProgress(process);
            // The timeout stop uses the same callbacks as OnUp but does not reset the button
            // scale, so the button stays enlarged until OnUp.
            if (timer > 15.0f)
            {
                timer = 0;
                _eVoiceIcon.StopRecord();
                startre = false;
                _eVoiceIcon.gameObject.SetActive(false);
                MonoSingleton<YunVaImSDK>.instance.RecordStopRequest(
                    (data1) =>
                    {
                        string strData = data1.strfilepath;
                        string strText = "停止录音返回:" + strData;
                        DRAVOLIN.Debug.Log("停止录音返回:" + strText, null);
                    },
                    (data2) =>
                    {
                        DRAVOLIN.Debug.Log("上传返回:" + data2.fileurl, null);
                    },
                    (data3) =>
                    {
                        DRAVOLIN.Debug.Log("识别返回:" + data3.text, null);
                        var word = data3.text;
                        word = Define.FilterText(word);
                        var tex = word.Replace("，", string.Empty);
                        if (tex.Length >= 20)
                        {
                            tex = tex.Substring(0, 20);
                            var text1 = tex.Replace(",", string.Empty);
                            var text2 = text1 + "(语音转)";
                            _ifVoiceField.characterLimit = 25;
                            _ifVoiceField.text = text2;
                        }
                        else
                        {
                            var text = tex.Replace(",", string.Empty) + "(语音转)";
                            _ifVoiceField.text = text;
                        }
                    });
                // Marks the recording as ended so the release that follows does not stop it again.
                alreadyend = true;

            }
        }
	}
}
