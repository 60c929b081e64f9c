using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;


namespace SiCommonGUI.Controls.SelectionList.FilterOptions
{
    /// <summary>
    /// Stellt ein Item dar, datat Identifikation für Filteroptionen.
    /// </summary>
    public class SiCFilterOptionsViewItem : ListViewItem
    {
        #region DependencyProperties

        /// <summary>
        /// Gets or sets the ImageSource.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt ein Icon.")]
        public ImageSource Icon
        {
            // Null by default. SiCFilterOptionsItemsControl sets it only for the chip-moving
            // target.
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Backing Dependency Property für Eigenschaft <see cref="SiCFilterOptionsViewItem.Icon"/>
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(SiCFilterOptionsViewItem)
              , new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the orientation of the text
        /// </summary>
        [Description("Gibt zurück oder setzt die Orientation des Text")]
        [Category("Appearance")]
        [Browsable(true)]
        public Orientation OrientationText
        {
            // Vertical by default. SiCFilterOptionsItemsControl sets it to Horizontal only for the
            // chip-moving target.
            get { return (Orientation)GetValue(OrientationTextProperty); }
            set { SetValue(OrientationTextProperty, value); }
        }

        /// <summary>
        /// Backing Dependency Property für Eigenschaft <see cref="OrientationText"/>
        /// </summary>
        public static readonly DependencyProperty OrientationTextProperty =
            DependencyProperty.Register("OrientationText", typeof(Orientation), typeof(SiCFilterOptionsViewItem)
                , new FrameworkPropertyMetadata(Orientation.Vertical));


        /// <summary>
        /// Gets or sets the ischeched state
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den Checked Status")]
        public bool IsChecked
        {
            // False by default. Nothing in this class writes it.
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Backing Dependency Property für Eigenschaft <see cref="IsChecked"/>
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(SiCFilterOptionsViewItem),
            new System.Windows.FrameworkPropertyMetadata(false));
        #endregion

        static SiCFilterOptionsViewItem()
        {
            
            // Lets a theme style keyed on this type replace the inherited ListViewItem style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFilterOptionsViewItem), new FrameworkPropertyMetadata(typeof(SiCFilterOptionsViewItem)));
        }
    }
}
