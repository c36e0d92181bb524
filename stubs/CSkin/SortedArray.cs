// Stand-in for CCWin.SkinControl.SortedArray of the CSkin skin-control library (not on NuGet): only the members this project calls.
using System;
using System.Collections.Generic;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 按键排序的键值集合
    /// </summary>
    [Serializable]
    public class SortedArray<TKey, TValue>
    {
        private List<TKey> keys = new List<TKey>();
        private List<TValue> values = new List<TValue>();

        public int Count
        {
            get { return keys.Count; }
        }

        public void Add(TKey key, TValue value)
        {
            int index = keys.BinarySearch(key);
            if (index >= 0)
            {
                throw new ArgumentException("键已存在: " + key);
            }
            keys.Insert(~index, key);
            values.Insert(~index, value);
        }

        public TValue this[TKey key]
        {
            get
            {
                int index = keys.BinarySearch(key);
                if (index < 0)
                {
                    throw new KeyNotFoundException("键不存在: " + key);
                }
                return values[index];
            }
        }
    }
}
