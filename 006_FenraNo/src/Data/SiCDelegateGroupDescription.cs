using System;
using System.Globalization;
using System.ComponentModel;

namespace FenraNo.Data
{
    /// <summary>
    /// Groups the items of a view by the key a delegate gives for each.
    /// </summary>
    public class SiCDelegateGroupDescription<TItem, TKey> : GroupDescription
    {
        private readonly Func<TItem, TKey> _keySelector;

        public SiCDelegateGroupDescription(Func<TItem, TKey> keySelector)
        {
            _keySelector = keySelector;
        }

        public override object GroupNameFromItem(object item, int level, CultureInfo culture)
        {
            return item is TItem typed ? _keySelector(typed) : null;
        }
    }
}
