/*
 * Fish prefab container whose CheckCombined does nothing. The first instance to Awake becomes the
 * singleton, and later ones destroy their own GameObject. At Start it walks FishConfig.dic, loads
 * each distinct model's prefab once, and preloads each loaded prefab into the object pool.
 * LoadPrefab delegates to WelteRoLoadedPrefabContainer, and DestroyFish returns fish to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using evleren;
using System;

namespace WelteRo
{
    /// <summary>
    /// 不用合批待配一些
    /// </summary>
    public class FishCombinedContainerNoCombine : FishCombinedContainerBase
    {
        static FishCombinedContainerNoCombine _Instance;
        public static FishCombinedContainerNoCombine instance
        {
            get
            {
                return _Instance;
            }
        }
        private static Action<GameObject> ne;
        private void Awake()
        {
            if (_Instance == null)
                _Instance = this;
            else
            {
                Destroy(gameObject);
                return;
            }
        }
        List<GameObject> _lstNeedDes = new List<GameObject>();
        private void Start()
        {
            PreLoadFish();
        }

        private void PreLoadFish()
        {
            var dicEnu = FishConfig.dic.GetEnumerator();
            try
            {
                HashSet<int> _hashKnow = new HashSet<int>();
                while (dicEnu.MoveNext())
                {
                    var fcfg = dicEnu.Current;
                    // Several configs can share a modelId; the set makes sure each model is
                    // requested only once.
                    if (_hashKnow.Contains(fcfg.Value.modelId))
                        continue;
                    
                    var fishPrefabName = Define.Prefix_FishPrefab + fcfg.Value.modelId;
                    // Goes through the base Instance, which resolves to this singleton's
                    // LoadPrefab; null results are not preloaded.
                    FishCombinedContainerBase.Instance.LoadPrefab(Define.PathName_Fishing, Define.PathName_FishingFish, fishPrefabName, (go) =>
                    {
                        if (go != null)
                            ObjectPoolController.Preload(go);
                    });
                    _hashKnow.Add(fcfg.Value.modelId);
                }
            }
            finally
            {
                // The enumerator is disposed even if loading throws partway through the walk.
                dicEnu.Dispose();
            }
        }
        public override void LoadPrefab(string modulePath, string strFolder, string strPrefabName, Action<GameObject> actionLoaded)
        {
            // Folder and prefab name are joined with '/' to form the path within the module.
            WelteRoLoadedPrefabContainer.Instance.LoadPrefab(modulePath, strFolder + "/" + strPrefabName, actionLoaded);
        }
        public override void DestroyFish(GameObject go)
        {
            ObjectPoolController.Destroy(go);
        }
        public override void CheckCombined(GameObject go)
        {
        }
    }
}
