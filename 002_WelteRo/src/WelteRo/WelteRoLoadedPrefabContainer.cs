/*
 * Caches loaded prefabs and sprites in a lazily created singleton, keyed by module name joined to
 * resource name, so later requests reuse the first loaded asset. On a cache hit, each load method
 * calls back at once. On a miss it asks Loader and stores the result inside the callback. Clear
 * only empties both dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelteRo
{
    public class WelteRoLoadedPrefabContainer
    {
        Dictionary<string, GameObject> _dictPrefabs = new Dictionary<string, GameObject>();
        Dictionary<string, Sprite> _dictSprites = new Dictionary<string, Sprite>();

        private static WelteRoLoadedPrefabContainer _Instance;
        public static WelteRoLoadedPrefabContainer Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new WelteRoLoadedPrefabContainer();
                }
                return _Instance;
            }
        }

        public void Clear()
        {
            _dictPrefabs.Clear();
            _dictSprites.Clear();
        }

        public void LoadPrefab(string strModuleName, string strResName, Action<GameObject> afterLoad)
        {
            // Plain concatenation, so module "AB" with resource "C" and module "A" with resource
            // "BC" both give key "ABC" and share one entry.
            string strKey = strModuleName + strResName;
            if (_dictPrefabs.ContainsKey(strKey) == true)
            {
                afterLoad(_dictPrefabs[strKey]);
            }
            else
            {
                Loader.Instance.LoadPrefab(strModuleName, strResName, (go) =>
                {
                    // Checked again because two requests for one key made before the first load
                    // completes both reach this callback. Only the first result is cached, but
                    // each caller still gets the object from its own load. A null result is cached
                    // too, so later hits return null without retrying.
                    if (_dictPrefabs.ContainsKey(strKey) == false)
                    {
                        _dictPrefabs.Add(strKey, go);
                    }
                    afterLoad(go);
                }, null, false);
            }
        }

        public void LoadRealSprite(string strModuleName, string strResName, Action<Sprite> afterLoad )
        {
            string strKey = strModuleName + strResName;
            if (_dictSprites.ContainsKey(strKey) == true)
            {
                afterLoad(_dictSprites[strKey]);
            }
            else
            {
                // Same caching rules as LoadPrefab, applied to sprites.
                Loader.Instance.LoadRealSprite(strModuleName, strResName, (sp) => {
                    if (_dictSprites.ContainsKey(strKey) == false)
                    {
                        _dictSprites.Add(strKey, sp);
                    }
                    afterLoad(sp);
                });
            }
        }
    }
}
