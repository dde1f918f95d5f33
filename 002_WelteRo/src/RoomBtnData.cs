/*
 * Remembers one room-button choice across sessions. SetBtn stages values from a BaseValue, SaveBtn
 * commits them to data and rewrites RoomBtn.txt in the persistent data folder as one
 * comma-separated line, and Init reads that line back. GetBtn rebuilds a GameObject carrying a
 * BaseValue only when the scene ID and type match the saved choice. The shared instance also keeps
 * room data keyed by scene ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomBtnData
{
    public class BtnData
    {
        public int sceneID;
        public int type;
        public int BaseInt;
        public int BaseInt_2;
        public short BaseShort;
        public string BaseString;
    }

    private string m_FileName = "RoomBtn.txt";
    private LoginNameFile m_FileScript;
    private ArrayList m_TempList;
    public BtnData data = new BtnData();
    /// <summary>
    /// Staging copy; nothing reaches data or the file until SaveBtn runs.
    /// </summary>
    private BtnData temp = new BtnData();                                             
    private static RoomBtnData script;

    public Dictionary<int, UI_RoomData> m_UIRoomData = new Dictionary<int, UI_RoomData>();

    public static RoomBtnData Instance
    {
        get
        {
            if (script == null)
            {
                script = new RoomBtnData();
            }
            return script;
        }
    }
    public void SetBtn(int sceneID, BaseValue v,int type = 0)
    {
        temp.BaseInt = v.BaseInt;
        // BaseValue.BaseInt_3 is stored in BaseInt_2, and GetBtn maps it back the same way.
        temp.BaseInt_2 = v.BaseInt_3;
        temp.BaseShort = v.BaseShort;
        temp.BaseString = v.BaseString;
        temp.sceneID = sceneID;
        temp.type = type;
    }

    public void SaveBtn()
    {
        data.BaseInt = temp.BaseInt;
        data.BaseInt_2 = temp.BaseInt_2;
        data.BaseShort = temp.BaseShort;
        data.BaseString = temp.BaseString;
        data.sceneID = temp.sceneID;
        data.type = temp.type;

        // Uses m_FileScript, which only Init sets.
        m_FileScript.DeleteFile(Application.persistentDataPath, m_FileName);
        // The field order must match the indices Init parses: sceneID, type, BaseInt, BaseInt_2,
        // BaseShort, BaseString; for example "3,0,100,5,2,abc".
        string value = "" + data.sceneID + "," + data.type + "," + data.BaseInt + "," + data.BaseInt_2 + "," + data.BaseShort + "," + data.BaseString;
       
        m_FileScript.CreateFile(Application.persistentDataPath, m_FileName, value);
    }

    public GameObject GetBtn(int sceneID,int type = 0)
    {
        // Returns null when the saved choice belongs to a different scene or type; otherwise the
        // caller gets a new GameObject.
        if (data.sceneID == sceneID && data.type == type)
        {
            GameObject a = new GameObject();
            a.AddComponent<BaseValue>();
            BaseValue v = a.GetComponent<BaseValue>();
            v.BaseInt = data.BaseInt;
            v.BaseInt_3 = data.BaseInt_2;
            v.BaseShort = data.BaseShort;
            v.BaseString = data.BaseString;
            // The scene ID goes into BaseInt_2 of the rebuilt value.
            v.BaseInt_2 = data.sceneID;
            return a;
        }
        return null;
    }

    public void Init()
    {
        m_FileScript = Global.Instance.LoginFile;
        // Without the login file helper there is nothing to load, and data keeps its defaults.
        if (m_FileScript == null)
        {
            return;
        }
        m_TempList = m_FileScript.LoadFile(Application.persistentDataPath, m_FileName);
        if (m_TempList == null || m_TempList.Count == 0)
        {
            return;
        }
        foreach (string item in m_TempList)
        {
            string[] list = item.Split(',');
            // A line that does not split into exactly six parts makes Init delete the file and
            // keep the current values.
            if (list.Length != 6)
            {
                m_FileScript.DeleteFile(Application.persistentDataPath, m_FileName);
                return;
            }
            data.sceneID = int.Parse(list[0]);
            data.type = int.Parse(list[1]);
            data.BaseInt = int.Parse(list[2]);
            data.BaseInt_2 = int.Parse(list[3]);
            data.BaseShort = short.Parse(list[4]);
            data.BaseString = list[5];
            // Only the first line is read.
            break;
        }
    }

    public UI_RoomData GetRoomData(int sceneID)
    {
        if (m_UIRoomData.ContainsKey(sceneID))
        {
            return m_UIRoomData[sceneID];
        }
        else
        {
            // A missing ID is logged and returns null instead of throwing.
            Debug.Log("GameMainWindowModule's m_UIRoomData does not containsKey: " + sceneID + ".\n");
            return null;
        }
    }
}
