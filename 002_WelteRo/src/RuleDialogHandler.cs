/*
 * Builds a list of rule buttons, one per hall scene plus one extra, and shows downloaded rule text
 * for the clicked button. Awake hides the Item template and calls Init, which clones it into the
 * scroll content, names each clone by its scene ID and asynchronously applies sprites by those
 * names. ClickRule reads the ID back from the name, highlights that button, builds a URL and hands
 * it to the download manager, whose callback InitData fills and resizes the label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class RuleDialogHandler : BaseDialog {

    Text UI_Text;
    Transform m_BtnList;
    GameObject m_Item;
    bool[] m_Show = new bool[6];

    void Awake()
    {
        base.Awake();
        GameObject UI_TrendClose = gameObject.transform.FindChild("Close").gameObject;
        UI_TrendClose.AddComponent<ButtonScal>();
        EventTriggerListener.Get(UI_TrendClose).onClick = OnClickClose;

        UI_Text = gameObject.transform.FindChild("Content/Text").GetComponent<Text>();

        m_BtnList = transform.FindChild("Scroll View/Viewport/Content");

        UI_Text.text = string.Empty;

        m_Item = transform.FindChild("Item").gameObject;
        m_Item.SetActive(false);

        Init();
    }

    void Init()
    {
        int index = 0;//实际button创建数

        // The loop runs one step past the end of the list; that pass keeps value at 0 and creates
        // an item named 0, which ClickRule maps to the contact path.
        for (int i = 0; i <= Define.m_HallSceneList.Count; i++)
        {
            int value = 0;
            if (i < Define.m_HallSceneList.Count)
            {
                value = Define.m_HallSceneList[i];
            }

            // Items for these three scene IDs are not created and do not advance index, so the
            // remaining items stay evenly spaced.
            if (value == Define.m_SceneID_BH_B3 || value == Define.m_SceneID_SK_4 ||
                 value ==Define.m_SceneID_Fishing)
                continue;

            GameObject go = GameObject.Instantiate(m_Item) as GameObject;
            go.transform.SetParent(m_BtnList, false);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.transform.localPosition = new Vector3(0, -80*index, 0);
            go.name = value.ToString();
            go.SetActive(true);

            Button btn = go.GetComponent<Button>();
            btn.onClick.AddListener(() => ClickRule(go));

            index++;
        }

        // Items sit 80 units apart but the content height uses 85 per item; with 5 items the last
        // is at y -320 and the content is 425 high.
        float height = 85 *index;
        RectTransform rec = m_BtnList.GetComponent<RectTransform>();
        rec.sizeDelta = new Vector2(0, height);

        Loader.Instance.LoadMultipleTexture("Lobby", "Message/Rule/dialog_rule", (Object[] objects) =>
        {
            Dictionary<string, Sprite> dict = new Dictionary<string, Sprite>();
            for (int i = 0; i < objects.Length; i++)
            {
                // Sprites with these two names are left out of the lookup; any other duplicate
                // name would make Dictionary.Add throw.
                if ((objects[i].name == "dialog_rule") || (objects[i].name == "z_30"))
                {
                    continue;
                }
                dict.Add(objects[i].name, objects[i] as Sprite);
            }
            foreach (Transform t in m_BtnList)
            {
                // A button named 5 takes its title sprite from 5_1 and its icon from 5_0; a
                // missing sprite leaves that image unchanged.
                if (dict.ContainsKey(t.name + "_1"))
                    t.FindChild("T").GetComponent<Image>().overrideSprite = dict[t.name + "_1"];

                if (dict.ContainsKey(t.name + "_0"))
                    t.FindChild("Image/Image").GetComponent<Image>().overrideSprite = dict[t.name + "_0"];
            }
        });
    }

    void ClickRule(GameObject btn)
    {
        // The name check guards the int.Parse below, which would throw on a non-numeric name.
        if (!Define.IsDigitCheck(btn.name)) 
            return;

        foreach (Transform t in m_BtnList)
        {
            t.FindChild("btn_bk").gameObject.SetActive(true);
            t.FindChild("Image").gameObject.SetActive(false);
        }
        
        btn.transform.FindChild("btn_bk").gameObject.SetActive(false);
        btn.transform.FindChild("Image").gameObject.SetActive(true);
        
        string szPath = string.Empty;

        int nameInt = int.Parse(btn.name);
        if (nameInt == Define.m_SceneID_SK)
        {
            // The random v parameter makes each request URL differ from the last.
            szPath = LobbyCmd.ServerPath_Rule_SK + "?v=" + Random.Range(0, 1000000);
        }
        else if (nameInt == Define.m_SceneID_GD)
        {
            szPath = LobbyCmd.ServerPath_Rule_GD + "?v=" + Random.Range(0, 1000000);
        }
        else if (nameInt == Define.m_SceneID_BH)
        {
            szPath = szPath = LobbyCmd.ServerPath_Rule_BH + "?v=" + Random.Range(0, 1000000);
        }
        else if (nameInt == Define.m_SceneID_DC)
        {
            szPath = LobbyCmd.ServerPath_Rule_DC + "?v=" + Random.Range(0, 1000000);
        }
        else if (nameInt == Define.m_SceneID_OX)
        {
            szPath = LobbyCmd.ServerPath_Rule_OX + "?v=" + Random.Range(0, 1000000);
        }
        else if (nameInt == Define.m_SceneID_BJ)
        {
            szPath = LobbyCmd.ServerPath_Rule_BJ + "?v=" + Random.Range(0, 1000000);
        }
        else if (nameInt == Define.m_SceneID_Thirteen)
        {
            szPath = LobbyCmd.ServerPath_Rule_Thirteen + "?v=" + Random.Range(0, 1000000);
        }
        else if (nameInt == 0) //联系我们
        {
            szPath = LobbyCmd.ServerPath_Rule_ContactUs + "?v=" + Random.Range(0, 1000000);
        }
        else if (nameInt == Define.m_SceneID_GDY)
        {
            szPath = LobbyCmd.ServerPath_Rule_GDY + "?v=" + Random.Range(0, 1000000);
        }
        else if (nameInt == Define.m_SceneID_DA)
        {
            szPath = LobbyCmd.ServerPath_Rule_DDA + "?v=" + Random.Range(0, 1000000);
        }

        Global.Instance.ReadFileManager.DownLoadRes(szPath, InitData, null);
    }

    public void Show(int type)
    {
        gameObject.SetActive(true);
        base.Show();
        // Selecting the last child loads its rules at once; after Init that is the item named 0
        // unless the content already held other children.
        if (m_BtnList.childCount > 0)
            ClickRule(m_BtnList.GetChild(m_BtnList.childCount - 1).gameObject);
    }

    public void OnClickClose(GameObject go)
    {
        Global.Instance.Dialog.Hide(DialogType.GameRule);
    }

    public void InitData(WWW www)
    {
        // Leading whitespace is trimmed, and the label gets a fixed 620 width and its preferred
        // height plus 20 so the scroll view fits the whole text.
        UI_Text.text = www.text.TrimStart();
        Vector2 vec = new Vector2(620, UI_Text.preferredHeight + 20);
        UI_Text.GetComponent<RectTransform>().sizeDelta = vec;
    }
}
