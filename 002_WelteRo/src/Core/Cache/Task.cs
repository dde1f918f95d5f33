//
// Task  加载任务数据块
using System;

namespace Core.Cache
{

    /// <summary>
    /// Carries one load request: load type, module name, relative path, optional dependency names,
    /// and the completion and progress callbacks.
    /// </summary>
    class Task
    {
        //加载完成回调
        public Action<CacheItem> Back;
        public Action<float> Progress;

        /// <summary>
        /// Stays null when the constructor receives a null or empty array, so callers must test for
        /// null rather than for zero length.
        /// </summary>
        public string[] Dependences;
        public string RelativePath { get; private set; }

        /// <summary>
        /// 加载方式
        /// </summary>
        public LoadType LoadType { get; private set; }

  
        public string ModuleName { private set; get; }


        /// <summary>
		/// 构造
		/// </summary>
		/// <param name="loadType"> 加载类型</param>
		/// <param name="relativePath">相对路径</param>
		/// <param name="back">加载完成回调</param>
        public Task(LoadType loadType,string moduleName, string relativePath,string[] dependencies, Action<CacheItem> back,Action<float> progress)
        {
            this.LoadType = loadType;
            this.ModuleName = moduleName;
            this.RelativePath = relativePath;
            if (dependencies != null && dependencies.Length > 0)
            {
                this.Dependences = dependencies;
            }
            // Null callbacks are skipped, so Back and Progress can stay null and must be checked
            // before they are invoked.
            if (back != null)
            {
                this.Back += back;
            }
            if (progress!=null)
            {
                this.Progress += progress;
            }
            
        }


        public void Dispose()
        {
            // Clearing both delegates means no callback can fire for this task after disposal.
            this.Back =  null;
            this.Progress = null;
         }
    }
}
