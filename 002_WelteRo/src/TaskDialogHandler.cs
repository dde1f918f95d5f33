/*
 * Shows the daily task list held in Player.Instance.m_TaskList. OpenTaskList activates the dialog,
 * and CreatTaskUI clones the hidden TaskItem template into one row per distinct task type and
 * sizes the scroll content. UpdateTaskList then fills those rows in list order, hiding claimed or
 * filtered tasks. Each row's Go button carries a BaseValue holding the task ID, type, status and a
 * clickable flag, which ClickTask reads to either open an external page or send a Task_Result
 * request. The End icon appears whenever no row is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TaskDialogHandler : MonoBehaviour
{
    GameObject m_close;
    GameObject m_Parent;
    GameObject m_EndIcon;
    GameObject m_Item;

    void Awake()
    {
        // The TaskItem template stays inactive and serves only as the clone source; the dialog
        // itself stays hidden until OpenTaskList.
        m_Parent = gameObject.transform.FindChild("Content/ContentList").gameObject;
        m_EndIcon = transform.FindChild("End").gameObject;
        m_EndIcon.SetActive(false);
        m_Item = transform.FindChild("TaskItem").gameObject;
        m_Item.SetActive(false);
        gameObject.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OpenTaskList()
    {
        Debug.Log(Time.time);
        gameObject.SetActive(true);
        // Rows must exist before UpdateTaskList runs, because it only fills existing children and
        // never creates any.
        CreatTaskUI();
        UpdateTaskList();
    }

    void CreatTaskUI()
    {
        if (Player.Instance.m_TaskList == null || Player.Instance.m_TaskList.Count == 0)
            return;

        // The rebuild is skipped when the child count equals the raw list size. Rows are made one
        // per distinct dwTaskType, though, so with repeated types the counts differ and the rows
        // are rebuilt on every open.
        if (Player.Instance.m_TaskList.Count == m_Parent.transform.childCount)
            return;

        Define.DeleteChild(m_Parent.transform);
        int showCount = 0;
        List<int> list = new List<int>();
        for (int i = 0; i < Player.Instance.m_TaskList.Count; i++)
        {
            CMD_GP_UserDailyTaskInfoResult info = Player.Instance.m_TaskList[i];
            // Keeps the first entry of each dwTaskType; later entries with the same type get no
            // row.
            if(list.IndexOf(info.dwTaskType) >=0)
                continue;
            list.Add(info.dwTaskType);

            showCount++;
            GameObject task = GameObject.Instantiate(m_Item);
            task.SetActive(true);
            task.transform.SetParent(m_Parent.transform,false);
            task.transform.localScale = Vector3.one;
            GameObject btn = task.transform.FindChild("Go").gameObject;
            EventTriggerListener.Get(btn).onClick = ClickTask;
            // UpdateTaskList stores the row data in the BaseValue added here, and ClickTask reads
            // it back.
            btn.AddComponent<BaseValue>();
        }
        RectTransform trans = m_Parent.transform.parent.GetComponent<RectTransform>();
        // Content height is 120 per row plus however much the parent exceeds 600, and never below
        // 480. For example, 3 rows in a 700-high parent give 360 + 100 = 460, raised to 480; 5
        // rows in a 500-high parent give 600.
        float heigt = showCount * 120;
        if (trans.rect.height > 600)
        {
            heigt += trans.rect.height - 600;
        }
        if (heigt < 480)
        {
            heigt = 480;
        }
        RectTransform rect = m_Parent.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.rect.width, heigt);
    }

    int m_TaskType_Link = 100;
    public void UpdateTaskList()
    {
        if (Player.Instance.m_TaskList == null || Player.Instance.m_TaskList.Count == 0)
        {
            // With no tasks, every existing row is hidden and the End icon is shown; the rows are
            // kept for reuse.
            for (int j = 0; j < m_Parent.transform.childCount; j++)
                m_Parent.transform.GetChild(j).gameObject.SetActive(false);
            m_EndIcon.SetActive(true);
            return;
        }

        int showCount = 0;
        List<int> list = new List<int>();
        // showCount is the index of the next row to fill. Each pass hides that row first, so an
        // entry skipped by a continue leaves the row hidden for the next entry to reuse. The loop
        // stops once the rows run out.
        for (int i = 0; i < Player.Instance.m_TaskList.Count; i++)
        {
            if(showCount >= m_Parent.transform.childCount)
            {
                break;
            }
            Transform trans = m_Parent.transform.GetChild(showCount);
            trans.gameObject.SetActive(false);
            CMD_GP_UserDailyTaskInfoResult info = Player.Instance.m_TaskList[i];
            // Entries with task ID 100 and claimed entries (status 2) are never shown. The type is
            // recorded only after these checks, so a claimed entry does not block a later
            // unclaimed entry of the same type.
            if(info.dwTaskID == 100)
            {
                continue;
            }
            if (list.IndexOf(info.dwTaskType) >= 0)
                continue;
            if(info.dwTaskStatus == 2)//已领取
            {
                continue;
            }
            list.Add(info.dwTaskType);
            trans.gameObject.SetActive(true);
            GameObject task = trans.FindChild("Go").gameObject;
            BaseValue w = task.GetComponent<BaseValue>();
            GameObject mask = trans.FindChild("Mask").gameObject;
            GameObject help = task.transform.FindChild("Icon_1").gameObject;
            GameObject link = task.transform.FindChild("Icon_2").gameObject;
            Text pro_text = trans.FindChild("Progress/ProgressText").GetComponent<Text>();
            Image pro_img = trans.FindChild("Progress/ProgressBar").GetComponent<Image>();
            Text giftgold = trans.FindChild("Gold").GetComponent<Text>();
            Text text = trans.FindChild("Text").GetComponent<Text>();
            // Link-type rows use Icon_2 and all others use Icon_1. BaseBool decides whether
            // ClickTask acts. A link row is clickable for status 0 and 1, with its mark shown only
            // for 1. Any other row is clickable only for status 1 and shows its mark for status 0.
            if(info.dwTaskType == m_TaskType_Link)
            {
                link.SetActive(true);
                help.SetActive(false);
                GameObject icon = link.transform.FindChild("Image").gameObject;
                if (info.dwTaskStatus == 2)
                {
                    mask.SetActive(true);
                    icon.SetActive(true);
                    w.BaseBool = false;
                }
                else if (info.dwTaskStatus == 1)
                {
                    mask.SetActive(false);
                    icon.SetActive(true);
                    w.BaseBool = true;
                }
                else
                {
                    mask.SetActive(false);
                    icon.SetActive(false);
                    w.BaseBool = true;
                }
            }
            else
            {
                link.SetActive(false);
                help.SetActive(true);
                GameObject icon = help.transform.FindChild("Image").gameObject;
                if (info.dwTaskStatus == 2)
                {
                    mask.SetActive(true);
                    icon.SetActive(true);
                    w.BaseBool = false;
                }
                else if (info.dwTaskStatus == 1)
                {
                    mask.SetActive(false);
                    icon.SetActive(false);
                    w.BaseBool = true;
                }
                else
                {
                    mask.SetActive(false);
                    icon.SetActive(true);
                    w.BaseBool = false;
                }
            }
        
            
            pro_text.text = info.dwCurrentCount + " / " + info.dwTotalCount;
            // Multiplying by 1f forces float division, so 3 out of 10 fills 0.3 of the bar instead
            // of 0.
            pro_img.fillAmount = (info.dwCurrentCount * 1f) / info.dwTotalCount;
            // The task ID, type and status are stored on the button for ClickTask, with the type
            // cast to short.
            w.BaseInt = info.dwTaskID;
            w.BaseShort = (short)info.dwTaskType;
            w.BaseInt_2 = info.dwTaskStatus;
            // The gift value is followed by a unit label from GetGiftName, which is empty for
            // unknown types.
            giftgold.text = info.dwGiftValue + GetGiftName(info.dwGiftType);
            text.text = info.szTaskContent;
            showCount++;
        }
        // Rows left over after the last shown task are hidden.
        for (int i = showCount; i < m_Parent.transform.childCount; i++) m_Parent.transform.GetChild(i).gameObject.SetActive(false);
        if (showCount == 0)
        {
            m_EndIcon.SetActive(true);
        }
        else
        {
            m_EndIcon.SetActive(false);
        }
    }

    string GetGiftName(int type)
    {
        string name = string.Empty;
        if(type == 1)
        {
            name = "金币";
        }else if(type == 2)
        {
            name = "奖杯";
        }else if(type == 3)
        {
            name = "元宝";
        }
        return name;
    }

    void ClickTask(GameObject btn)
    {
        // A button with no BaseValue, or with BaseBool false, does nothing. BaseBool is cleared
        // before acting, so further clicks are ignored until UpdateTaskList sets it again.
        BaseValue w = btn.GetComponent<BaseValue>();
        if(w == null)
        {
            return;
        }
        if(!w.BaseBool)
        {
            return;
        }
        w.BaseBool = false;
        Player.Instance.m_CurTaskId = w.BaseInt;
        // A link-type task with status 0 opens an external page built from Define.StoreLink and
        // sets Define.bRequestTask. Every other case sends a Task_Result request after m_CurTaskId
        // was set above.
        if(w.BaseShort == m_TaskType_Link && w.BaseInt_2 == 0)//跳转link未完成
        {
			string temp = "?action=FiveStar&userid=" + Player.Instance.dwUserID + "&kindid=" + Define.m_RuleID+ "&iphone=" + Assist.Platform + "&password="+Player.Instance.szPassword;
            string url = Define.StoreLink + temp;
            Application.OpenURL(url);
            Define.bRequestTask = true;
        }else
        {
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.Task_Result);
        }
        
    }
    void OnDestroy()
    {
        
        // Removes the cloned rows when the dialog is destroyed.
        Define.DeleteChild(m_Parent.transform);
    }

}
