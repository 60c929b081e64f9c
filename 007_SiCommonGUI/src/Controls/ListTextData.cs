using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Datatype to hold the style data of the control, which contains only
    /// a text.
    /// </summary>
    public class ListTextData
    {
        private string _display = string.Empty;
        /// <summary>
        /// This string will be displayed. The string can contain tabulators
        /// by writing "\t", which will be converted automatically at the time
        /// of display.
        ///	</summary>
        public string Display
        {
            get { return _display; }
            // The literal two-character sequence backslash-t becomes a real tab, so "a\\tb" in
            // data shows as "a", a tab, then "b". A null value throws here.
            set { _display = value.Replace("\\t", "\t"); }
        }
        /// <summary>
        /// Indicate, weather or not the entry is selected. Use null to indicate
        /// that the property is not valid for this entry.
        /// </summary>
        public bool? IsSelected { get; set; }
        /// <summary>
        /// The ID, which returned when the user select the entry. The value of the
        /// item has no effect on how it is displayed.
        /// </summary>
        public UInt32 Id { get; set; }
    }
}
