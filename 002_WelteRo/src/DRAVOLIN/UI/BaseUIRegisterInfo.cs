// BaseUIRegisterInfo: table of registration data keyed by frame id.
using System.Collections.Generic;

namespace DRAVOLIN.UI
{
    public class BaseUIRegisterInfo<TId, TData> where TData : class
    {
        protected Dictionary<TId, TData> _dictRegInfo = new Dictionary<TId, TData>();

        // Starts the table afresh; subclasses register their entries after calling this.
        public virtual void InitRegisterAll()
        {
            _dictRegInfo.Clear();
        }

        public void RegisterUI(TId id, TData data)
        {
            _dictRegInfo[id] = data;
        }

        // null when the id was never registered.
        public TData GetReginfo(TId id)
        {
            TData data;
            return _dictRegInfo.TryGetValue(id, out data) ? data : null;
        }
    }
}
