/*
 * Match rules popup. The first show downloads the rules text and caches it in s with leading
 * whitespace trimmed. Later shows display the cached text, and the close icon hides dialogs.
 */
using UnityEngine;
using System;
/// <summary>
/// 比赛弹窗
/// </summary>
public class MatchItemDialogHandler : BaseDialog
{
    GameObject m_close = null;
    UnityEngine.UI.Text m_Text;
    string s=string.Empty;
    void Awake()
    {
        base.Awake();

        m_close = transform.FindChild("Close").gameObject;
        m_close.GetComponentForce<ButtonScal>();
        EventTriggerListener.Get(m_close).onClick = OnClickClose;

        m_Text = transform.FindChild("Content/Text").GetComponent<UnityEngine.UI.Text>();
    }

    public void show()
    {
        gameObject.SetActive(true);
        base.Show();

        if (string.IsNullOrEmpty(s))
        {
            // A random query value from 0 to 999999 is appended so the request URL varies. If the
            // downloaded text is empty after trimming, s stays empty and the next show downloads
            // again.
            Global.Instance.ReadFileManager.DownLoadRes("https://www.game-rules.example/MoblieText/rule_match.txt?v=" + UnityEngine.Random.Range(0, 1000000), InitData, null);
        }
        else
        {
            m_Text.text = s;
        }
  
    }
    void OnClickClose(GameObject go)
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    public void InitData(WWW www)
    {
        s = www.text.TrimStart();
        m_Text.text = s;
    }

}
