/*
 * Declares one list entry for the parameter editor: a selectable item that stores an index and a
 * group as plain properties, and its display text and identifier as WPF dependency properties so
 * that they can be bound.
 */
using System.Windows;
using FenraNo.Base;

namespace SiCommonGUI.ViewModel
{
    #region SiCParameterListitemControlViewModel
    public class SiCParameterEditorListItemViewModel : SiCSelectableItemNotifyObject
    {
        /// <summary>
        /// Registered with a null default, so ItemText reads as null until it is set or bound;
        /// UniqueID below works the same way.
        /// </summary>
        public static readonly DependencyProperty ItemTextProperty = DependencyProperty.Register("ItemText", typeof(string), typeof(SiCParameterEditorListItemViewModel), new FrameworkPropertyMetadata(null));
        public int ItemIndex { get; set; }
        public string ItemGroup { get; set; }
        public string ItemText
        {
            get { return (string)GetValue(ItemTextProperty); }
            set { SetValue(ItemTextProperty, value); }
        }
        public static readonly DependencyProperty UniqueIDProperty = DependencyProperty.Register("UniqueID", typeof(string), typeof(SiCParameterEditorListItemViewModel), new FrameworkPropertyMetadata(null));
        public string UniqueID
        {
            get { return (string)GetValue(UniqueIDProperty); }
            set { SetValue(UniqueIDProperty, value); }
        }
    }
    #endregion
}
