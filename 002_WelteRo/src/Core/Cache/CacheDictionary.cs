/*
 * Dictionary of disposable values whose OnRemove hook disposes the value and whose OnCleared hook
 * unloads unused Unity assets and forces a garbage collection.
 */
using System;
using UnityEngine;

namespace Core.Cache {
    class CacheDictionary<Tkey, Tvalue> : DictionaryBase<Tkey, Tvalue> where Tvalue : IDisposable {
        public CacheDictionary() {

        }

        protected override void OnCleared() {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        protected override void OnRemove(Tvalue value) {
            value.Dispose();
        }
    }
}
