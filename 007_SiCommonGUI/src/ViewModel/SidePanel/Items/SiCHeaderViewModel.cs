/*
 * Side-panel header item that carries a plain HasIcon flag and four WPF dependency properties for
 * its appearance, registered on this type with defaults false or Stretch. A header never asks for
 * a vertical margin. The Browsable, Category and Description attributes expose these properties in
 * a designer's property grid.
 */
using System.ComponentModel;
using System.Windows;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCHeaderViewModel : SiCSidePanelItemViewModel
    {
        /// <summary>
        /// Plain auto-property with no change notification, so a binding sees a new value only when
        /// it reads the property again.
        /// </summary>
        public bool HasIcon { get; set; }

        /// <summary>
        /// The description asks whether the header uses the IndicationsSidePanel style.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Ist der Header im IndicationsSidePanel-Style?")]
        public bool IsYellowHeader
        {
            get => (bool)GetValue(IsYellowHeaderProperty);
            set => SetValue(IsYellowHeaderProperty, value);
        }

        public override bool NeedsVerticalMargin => false;

        /// <summary>
        /// The metadata carries only the default value, with no layout or render flags, so a change
        /// by itself does not invalidate layout.
        /// </summary>
        public static readonly DependencyProperty IsYellowHeaderProperty =
            DependencyProperty.Register("IsYellowHeader", typeof(bool), typeof(SiCHeaderViewModel),
                new FrameworkPropertyMetadata(false));

        
        /// <summary>
        /// The description gives the side the background sits against; the opposite side gets
        /// rounded corners. The default Stretch fills both sides.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt an, an welcher Seite der Hintergrund anliegen soll. Die andere Seite bekommt abgerundete Ecken.")]
        public HorizontalAlignment BackgroundAlignment
        {
            get => (HorizontalAlignment)GetValue(BackgroundAlignmentProperty);
            set => SetValue(BackgroundAlignmentProperty, value);
        }

        public static readonly DependencyProperty BackgroundAlignmentProperty =
            DependencyProperty.Register("BackgroundAlignment", typeof(HorizontalAlignment), typeof(SiCHeaderViewModel),
                new FrameworkPropertyMetadata(HorizontalAlignment.Stretch));

        
        /// <summary>
        /// The description gives left-aligned backgrounds in the side panel's first column and
        /// right-aligned ones in the second.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt an, ob der Header in der ersten Spalte des Sidepanels links und in der zweiten einen rechts ausgerichteten Hintergrund haben soll.")]
        public bool IsAlignedToSidePanelColumn
        {
            get => (bool)GetValue(IsAlignedToSidePanelColumnProperty);
            set => SetValue(IsAlignedToSidePanelColumnProperty, value);
        }

        public static readonly DependencyProperty IsAlignedToSidePanelColumnProperty =
            DependencyProperty.Register("IsAlignedToSidePanelColumn", typeof(bool), typeof(SiCHeaderViewModel),
                new FrameworkPropertyMetadata(false));


        /// <summary>
        /// The description says the header is kept no taller than its text.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück ob die Höhe von dem Header nicht größer als die Höhe von dem Text sein soll")]
        public bool IsMinimizedToMatchTextHeight
        {
            get => (bool)GetValue(IsMinimizedToMatchTextHeightProperty);
            set => SetValue(IsMinimizedToMatchTextHeightProperty, value);
        }

        public static readonly DependencyProperty IsMinimizedToMatchTextHeightProperty =
            DependencyProperty.Register("IsMinimizedToMatchTextHeight", typeof(bool), typeof(SiCHeaderViewModel),
                new FrameworkPropertyMetadata(false));


        public SiCHeaderViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
        }
    }
}
