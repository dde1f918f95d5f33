/*
 * Abstract base for a tree of modules. A parent creates children with StartModule, which
 * constructs them, calls Init and records them. Children are torn down one at a time through
 * RemoveModule, or all at once when the parent's Dispose runs the subclass hook, recurses into
 * every child and then empties the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Core.Cache;
using Core;

namespace Core
{
    /// <summary>
    /// 模型基类
    /// </summary>
    public abstract class ModuleBase
    {
        public abstract string ResRootName{get;}
        private Loader loader;
        protected abstract void OnInit();
        public abstract void Relocate();
        public abstract void OnDispose();

        /// <summary>
        /// Children owned by this module. Only StartModule adds to it, and only RemoveModule and
        /// Dispose take entries out.
        /// </summary>
        List<ModuleBase> moduleList = new List<ModuleBase>();


        protected ModuleBase()
        {
            
        }


        internal void Init()
        {
            
        }


        internal void Dispose()
        {
            OnDispose();
            for(int i = 0;i<moduleList.Count;i++)
            {
                moduleList[i].Dispose();
            }
            moduleList.Clear();
        }


        /// <summary>
        /// 启子模块
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public ModuleBase StartModule<T>() where T : ModuleBase,new()
        {
            T mod = new T();
            mod.Init();
            moduleList.Add(mod);
            return mod;
        }

        /// <summary>
        /// (主动)关闭指定子模块
        /// </summary>
        /// <param name="module"></param>
        public void RemoveModule(ModuleBase module)
        {
            // The Contains check turns removing a module that is not a child, or was already
            // removed, into a no-op instead of a second Dispose.
            if(moduleList.Contains(module))
            {
                moduleList.Remove(module);
                module.Dispose();
            }
        }



        /// <summary>
        /// 同步从磁盘加载预制
        /// </summary>
        /// <param name="relativeFilePath"></param>
        /// <param name="loadedObject"></param>
        /// <param name="progress"></param>
        /// <returns></returns>
        public void LoadPrefab(string relativeFilePath, Action<GameObject> loadedObject, Action<float> progress = null)
        {
            
        }

    }
}
