/*
 * Dictionary whose Clone returns a new dictionary holding the same keys and a Clone of each value,
 * so copies do not share value objects.
 */
using System;
using System.Collections.Generic;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Model
{
    internal class SiCCloneableDictionary<T1, T2> : Dictionary<T1, T2>, ICloneable where T2 : ICloneable
    {
        public object Clone()
        {
            var result = new SiCCloneableDictionary<T1, T2>();
            foreach (var item in this)
            {
                result.Add(item.Key, (T2) item.Value.Clone());
            }

            return result;
        }
    }
}
