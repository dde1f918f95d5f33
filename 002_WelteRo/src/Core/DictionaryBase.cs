/*
 * Wraps a Dictionary so that adding an existing key overwrites its value and reading a missing key
 * returns a default instead of throwing. Count is tracked by hand. Subclasses can override
 * OnRemove, which Remove and Clear call for each value they drop.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// Dictionary基类
    /// </summary>
    public class DictionaryBase<Tkey, Tvalue>
    {
        public DictionaryBase() { }
        protected Dictionary<Tkey, Tvalue> dic = new Dictionary<Tkey, Tvalue>();
        /// <summary>
        /// Only Add, Remove, RemoveAt and Clear update Count, so a subclass that writes to the
        /// protected dic directly leaves it out of step.
        /// </summary>
        public int Count { get; private set; }

        private Tvalue GetValue(Tkey key)
        {
            // A missing key gives default(Tvalue), which is null for reference types.
            return dic.ContainsKey(key) ? dic[key] : default(Tvalue);
        }

        public void Add(Tkey key, Tvalue value)
        {
            // With an existing key the value is replaced and Count stays the same, so Add(k, a)
            // followed by Add(k, b) leaves Count at 1.
            if (dic.ContainsKey(key))
            {
                dic[key] = value;
                return;
            }
            Count++;
            dic.Add(key, value);
        }
        public Tvalue this[Tkey key]
        {
            get { return GetValue(key); }
            set
            {
                Add(key, value);
            }
        }
        public virtual bool ContainKey(Tkey key)
        {
            return dic.ContainsKey(key);
        }

        public void Remove(Tkey key)
        {
            if (dic.ContainsKey(key))
            {
                Count--;
                // OnRemove runs while the entry is still in dic.
                OnRemove(dic[key]);
                dic.Remove(key);
            }
        }

        /// <summary>
        /// Works like Remove but does not call OnRemove.
        /// </summary>
        public void RemoveAt(Tkey key)
        {
            if (dic.ContainsKey(key))
            {
                Count--;
                dic.Remove(key);
            }
        }

        public void Clear()
        {
            // Calls OnRemove for every value before dic is emptied.
            foreach (KeyValuePair<Tkey, Tvalue> tempKVP in dic)
            {
                OnRemove(tempKVP.Value);
            }

            dic.Clear();
            Count = 0;
        }

        protected virtual void OnRemove( Tvalue value )
        {
        }

        protected virtual void OnCleared()
        {
        }

        
    }
}
