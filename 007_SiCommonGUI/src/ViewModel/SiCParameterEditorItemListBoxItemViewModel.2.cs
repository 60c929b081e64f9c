/*
 * A selectable list-box entry that exposes a header text and an image as dependency properties so
 * a view can bind to them.
 */
using FenraNo.Base;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorItemListBoxItemViewModel : SiCSelectableItemNotifyObject
    {
        public SiCParameterEditorItemListBoxItemViewModel()
        {
        }

        /// <summary>
        /// The new modifier hides a HeaderProperty inherited from the base class, so bindings on
        /// this type use this registration, whose default is an empty string.
        /// </summary>
        public static new readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header",
           typeof(String), typeof(SiCParameterEditorItemListBoxItemViewModel), new FrameworkPropertyMetadata
           (string.Empty));

        [Browsable(false)]
        public String Header
        {
            get { return (String)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty CurrentImageProperty = DependencyProperty.Register("CurrentImage",
           typeof(ImageSource), typeof(SiCParameterEditorItemListBoxItemViewModel), new FrameworkPropertyMetadata
           (null));

        /// <summary>
        /// Defaults to null. The private setter means only code inside this class can assign an
        /// image.
        /// </summary>
        [Browsable(false)]
        public ImageSource CurrentImage
        {
            get { return (ImageSource)GetValue(CurrentImageProperty); }
            private set { SetValue(CurrentImageProperty, value); }
        }

    }
}
