/*
 * Lets a new player choose a nickname. Awake wires the buttons and fills the field with a random
 * name joined from LobbyResolveData's two name lists, and the change button rolls another one. The
 * select button checks the name, stores it in m_UI_Hall.NewNickName, sends the FirstUserName
 * request and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewPlayerName : MonoBehaviour
{
    private InputField playerName;
    private Button change;
    private Button select;
    private void Awake()
    {
        playerName = transform.FindChild("Background/Name").GetComponent<InputField>();

        select = transform.FindChild("Background/Button").GetComponent<Button>();
        change = transform.FindChild("Background/Name/Change").GetComponent<Button>();
        select.onClick.AddListener(() => { Select(); });
        change.onClick.AddListener(() => { ChangeName(); });

        ChangeName();
    }

    void OnEnable()
    {
    }

    void ChangeName()
    {
        int firstIndex = UnityEngine.Random.Range(0, LobbyResolveData.Instance.m_FirstNameList.Count);
        int secondIndex = UnityEngine.Random.Range(0, LobbyResolveData.Instance.m_SecondNameList.Count);
        // Both indices are drawn before this check. With an empty first-name list, the name
        // becomes the literal prefix plus a number from 0 to 99999.
        if (LobbyResolveData.Instance.m_FirstNameList.Count == 0)
        {
            playerName.text = "`你好`" + UnityEngine.Random.Range(0, 100000);
        }
        else
        {
            string strName = LobbyResolveData.Instance.m_FirstNameList[firstIndex] + LobbyResolveData.Instance.m_SecondNameList[secondIndex];
            playerName.text = Define.FilterText(strName);
        }
    }

    void Select()
    {
        string playerNameText = playerName.text;
        if (string.IsNullOrEmpty(playerNameText))
        {
            Global.Instance.Dialog.ShowOne("名字不能为空！");
            return;
        }
        // The limit is in trueLength units, so 6 non-ASCII or 12 ASCII characters fit; for
        // example, 5 Chinese characters plus 3 letters count 13 and are refused.
        if (trueLength(playerNameText) > 12)
        {
            Global.Instance.Dialog.ShowOne("名字不能超过6个汉字或者英文不能超过12个！");
            return;
        }
        Global.Instance.m_UI_Hall.NewNickName = playerName.text;
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.FirstUserName);
        Debug.Log("Selected name: " + playerName.text + "\n");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts each character with a code from 0 to 127 as 1 and every other character as 2; for
    /// example, "ab你" gives 1 + 1 + 2 = 4.
    /// </summary>
    public int trueLength(string str)
    {
        int length = 0;
        int max = str.Length;
        string strTemp = string.Empty;
        for (int i = 0; i < max; i++)
        {
            strTemp = str.Substring(i, 1);
            int strecode = System.Convert.ToChar(strTemp);
            if (strecode < 0 || strecode > 127)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }
        }
        return length;
    }
}
