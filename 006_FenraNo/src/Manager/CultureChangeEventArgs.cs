using System;
using System.Globalization;

namespace FenraNo.Manager
{
    /// <summary>
    /// Carries the culture that <see cref="SiCLanguageManager"/> switched to.
    /// </summary>
    public class CultureChangeEventArgs : EventArgs
    {
        public CultureChangeEventArgs(CultureInfo newCultureInfo)
        {
            NewCultureInfo = newCultureInfo;
        }

        public CultureInfo NewCultureInfo { get; private set; }
    }
}
