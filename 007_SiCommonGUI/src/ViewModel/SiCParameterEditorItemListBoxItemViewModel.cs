/*
 * View model for one entry of a list-type parameter: a header text and an image, both WPF
 * dependency properties so bindings are notified when they change. The listbox parameter view
 * model creates these entries and fills only Header, with a translated name or the index.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorItemListBoxItemViewModel : FenraNo.Base.SiCSelectableItemNotifyObject
    {
        /// <summary>
        /// Defaults to an empty string, so an entry given no header shows no text.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header",
            typeof (string), typeof (SiCParameterEditorItemListBoxItemViewModel), new FrameworkPropertyMetadata (string.Empty));

      
      
        [System.ComponentModel.Browsable(false)]
        public String Header
        {
            get { return (String) GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        
        

        /// <summary>
        /// Defaults to null; the setter is private, so only this class can assign an image.
        /// </summary>
        public static readonly DependencyProperty CurrentImageProperty = DependencyProperty.Register("CurrentImage",
            typeof (ImageSource), typeof (SiCParameterEditorItemListBoxItemViewModel), new FrameworkPropertyMetadata (null));

        [System.ComponentModel.Browsable(false)]
        public ImageSource CurrentImage
        {
            get { return (ImageSource) GetValue(CurrentImageProperty); }
            private set { SetValue(CurrentImageProperty, value); }
        }


      
    }
}
