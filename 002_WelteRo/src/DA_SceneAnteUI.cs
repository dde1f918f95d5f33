/*
 * Builds and refreshes the room-fee panel from the scene data singleton. Init loads the prefab
 * asynchronously, parents it under a background panel, caches four rows with their Text labels,
 * then fills them. UpdateGameView keeps calling Init while the prefab has not arrived, and
 * otherwise redraws. UpdateGameAnteInfo hides the panel while the game status is zero. Otherwise
 * it shows row 0 alone, or row 1 plus row 2 for bMing and row 3 for bDu.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.DaA;

/// <summary>
/// 房费UI管理类
/// </summary>
public class DA_SceneAnteUI
{
    public GameObject m_BaseObject;
    /// <summary>
    /// Slots 0–3 map to prefab children 1–4, and each Text is the first child of its row.
    /// </summary>
    GameObject[]  m_AnteInfo = new GameObject[4];
    Text[]        m_AnteText = new Text[4];

    public DA_SceneAnteUI()
    {
    }

    public void Init()
    {
        // The callback fills m_BaseObject only once the prefab is available, so the field stays
        // null until then.
        Loader.Instance.LoadPrefab("DaDaA", "UI/Game_Ante_Info", (go) =>
        {
            m_BaseObject = go;
            // The panel goes under the child at index 7 of the background panel; resetting
            // position and scale afterwards puts it at the parent's origin at unit size.
            m_BaseObject.transform.SetParent(SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance._Pannels[(int)DaASceneCtrl.UIType.GUI_Back_Ground].GetChild(7));
            m_BaseObject.transform.localPosition = new Vector3(0, 0, 0);
            m_BaseObject.transform.localScale    = new Vector3(1, 1, 1);
            for (byte i = 0; i < 4; i++)
            {
                m_AnteInfo[i] = m_BaseObject.transform.GetChild(1 + i).gameObject;
                m_AnteText[i] = m_AnteInfo[i].transform.GetChild(0).GetComponent<Text>();
            }
            UpdateGameAnteInfo(Singleton<DA_SceneDataMgr>.Instance.bMingDa, Singleton<DA_SceneDataMgr>.Instance.bDuDa);
        }, null, true);
    }

    public bool UpdateGameView()
    {
        // Returns false while the load is pending so the caller can retry; each such call requests
        // the prefab again.
        if (null == m_BaseObject)
        {
            Init(); 
            return false;
        }
        UpdateGameAnteInfo(Singleton<DA_SceneDataMgr>.Instance.bMingDa, Singleton<DA_SceneDataMgr>.Instance.bDuDa);
       
        return true;
    }

    /// <summary>
    /// 更新游戏底注信息
    /// </summary>
    public void UpdateGameAnteInfo(bool bMing, bool bDu)
    {
        // Every row is hidden first, so a flag cleared since the last call leaves no stale row
        // visible.
        for (byte i = 0; i < 4; i++)
            m_AnteInfo[i].SetActive(false);
        if (Singleton<DA_SceneDataMgr>.Instance.GameStatus > 0)//显示
        {
            m_BaseObject.SetActive(true);
            // Example: bMing true and bDu false shows row 1 with the cell score and row 2 with its
            // fixed text; rows 0 and 3 stay hidden.
            if (!bMing && !bDu)
            {
                m_AnteInfo[0].SetActive(true);
                m_AnteText[0].text = Singleton<DA_SceneDataMgr>.Instance.lCellScore.ToString();
            }
            else
            {
                m_AnteInfo[1].SetActive(true);
                m_AnteText[1].text = Singleton<DA_SceneDataMgr>.Instance.lCellScore.ToString();
                if (bMing)
                {
                    m_AnteInfo[2].SetActive(true);
                    m_AnteText[2].text = "2";
                }
                if (bDu)
                {
                    m_AnteInfo[3].SetActive(true);
                    m_AnteText[3].text = "8";
                }
            }
        }
        else        /*隐藏*/
        {
            m_BaseObject.SetActive(false);
        }
    }
}
