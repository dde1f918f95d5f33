/*
 * Base for fish prefab containers, with no-op load, destroy and combine hooks. Its static Instance
 * always returns the FishCombinedContainerNoCombine singleton, which is null until that
 * component's Awake runs.
 */
using UnityEngine;
using System.Collections.Generic;
using evleren;
using System;

namespace WelteRo
{
    public class FishCombinedContainerBase : MonoBehaviour
    {
        public static FishCombinedContainerBase Instance
        {
            get
            {
                return FishCombinedContainerNoCombine.instance;
            }
        }
        protected Dictionary<string, GameObject> _dictPrefabs = new Dictionary<string, GameObject>();

        public virtual void LoadPrefab(string modulePath, string strFolder, string strPrefabName, Action<GameObject> actionLoaded)
        {

        }
        public virtual void DestroyFish(GameObject go)
        {

        }
        public virtual void CheckCombined(GameObject go)
        {

        }
    }

}
