/*
 * A list box item with two extra dependency properties, a string SelectedElement and an int
 * ItemIndex, that bindings and styles can read or set; its static constructor makes WPF look up a
 * style keyed by this type instead of the plain ListBoxItem style.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Mill.DMU
{
    internal class SiSSummaryListItem : ListBoxItem
    {
        #region Dependency Properties

        /// <summary>
        /// Registered without metadata, so the value is null until set.
        /// </summary>
        public static readonly DependencyProperty SelectedElementProperty = DependencyProperty.Register("SelectedElement", typeof(string), typeof(SiSSummaryListItem));
        /// <summary>
        /// Without metadata the default is 0, so an item whose index was never set reads as index
        /// 0.
        /// </summary>
        public static readonly DependencyProperty ItemIndexProperty = DependencyProperty.Register("ItemIndex", typeof(int), typeof(SiSSummaryListItem));
        
        #endregion

        static SiSSummaryListItem()
        {
            // Without this override the item would keep the ListBoxItem style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiSSummaryListItem), new FrameworkPropertyMetadata(typeof(SiSSummaryListItem)));
        }

        #region public properties
		
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Selected Element Name")]
        public string SelectedElement
        {
            get { return (string)GetValue(SelectedElementProperty); }
            set { SetValue(SelectedElementProperty, value); }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("enthält den ItemIndex (Slotnummer)")]
        public int ItemIndex
        {
            get { return (int)GetValue(ItemIndexProperty); }
            set { SetValue(ItemIndexProperty, value); }
        }
        #endregion
    }
}
