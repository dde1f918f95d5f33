// PrefabManager: loads and keeps the hall's bundle prefabs (dialogs, models, game halls, chat icons).
using System;
using System.Collections.Generic;
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    // Reward dialog template that NumList.ShowRewardEffect copies.
    public GameObject m_RewardEffect;

    private Dictionary<string, GameObject> _dictPrefab = new Dictionary<string, GameObject>();

    // Loads a prefab once and hands the kept template to back; back is not called when it is missing.
    private void LoadKept(string moduleName, string path, Action<GameObject> back)
    {
        string key = moduleName + "/" + path;
        GameObject prefab;
        if (_dictPrefab.TryGetValue(key, out prefab) && prefab != null)
        {
            if (back != null) back(prefab);
            return;
        }
        Loader.Instance.LoadPrefab(moduleName, path, (GameObject item) =>
        {
            if (item == null)
            {
                Debug.LogError("PrefabManager: missing prefab " + key);
                return;
            }
            _dictPrefab[key] = item;
            if (back != null) back(item);
        }, null, false);
    }

    // Templates needed from the start, whatever the first screen is.
    public void LoadGameItem()
    {
        LoadKept(Define.PathName_Common, "Com/RewardEffect", (GameObject item) => { m_RewardEffect = item; });
    }

    // The Lobby scene is up: start loading each game's hall so that opening one is quick.
    public void SceneHall_Loaded()
    {
        foreach (int id in GameHallPrefabConfig.dic.Keys) Load_GameHall(id, null);
    }

    // The hall is shown once the Lobby scene has finished loading.
    public void SceneHall_View()
    {
        UI_Hall hall = Global.Instance.m_UI_Hall;
        if (hall == null) return;
        hall.gameObject.SetActive(true);
        if (hall.m_Main != null) hall.m_Main.SetPanelGame(true);
    }

    // A chat animation, as a new object.
    public void LoadChat(string name, Action<GameObject> back)
    {
        Loader.Instance.LoadPrefab(Define.PathName_Common, "Chat/" + name, back, null, true);
    }

    public void Load_GameHall(int sceneId, Action<GameObject> back)
    {
        GameHallPrefabConfig cfg;
        if (!GameHallPrefabConfig.dic.TryGetValue(sceneId, out cfg) || string.IsNullOrEmpty(cfg.prefabHallName))
        {
            Debug.LogError("PrefabManager: no hall prefab for SceneID " + sceneId);
            return;
        }
        LoadKept(cfg.moduleName, cfg.prefabHallName, back);
    }

    public void Load_VIP(Action<GameObject> back) { LoadKept(Define.PathName_Lobby, "Hall/Panel_VIP", back); }
    public void Load_User(Action<GameObject> back) { LoadKept(Define.PathName_Lobby, "Hall/Panel_User", back); }
    public void Load_Task(Action<GameObject> back) { LoadKept(Define.PathName_Lobby, "Hall/Panel_Task", back); }
    public void Load_Shop(Action<GameObject> back) { LoadKept(Define.PathName_Lobby, "Hall/Panel_Shop", back); }
    public void Load_Papale(Action<GameObject> back) { LoadKept(Define.PathName_Lobby, "Hall/Panel_Papale", back); }
    public void Load_Mode_Man(Action<GameObject> back) { LoadKept(Define.PathName_Lobby, "Spine/Man", back); }
    public void Load_Mode_Woman(Action<GameObject> back) { LoadKept(Define.PathName_Lobby, "Spine/Woman", back); }
}
