using System.Windows;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// A window that floats above its owner and can be docked into the dock areas it names.
    /// </summary>
    public class SiCFloatingWindow : SiCWindow, SiIBasicDockInfo
    {
        public static readonly DependencyProperty IsDockedProperty =
            DependencyProperty.Register("IsDocked", typeof(bool), typeof(SiCFloatingWindow), new PropertyMetadata(false));

        static SiCFloatingWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFloatingWindow), new FrameworkPropertyMetadata(typeof(SiCFloatingWindow)));
        }

        public SiCFloatingWindow()
        {
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        public bool IsDocked
        {
            get { return (bool)GetValue(IsDockedProperty); }
            set { SetValue(IsDockedProperty, value); }
        }

        /// <summary>
        /// The identifiers of the dock areas the window may dock into, separated by commas.
        /// </summary>
        public string PossibleDockAreas { get; set; }

        /// <summary>
        /// Where the window sits in its dock area, as a part of the area's height from its top;
        /// null for the top.
        /// </summary>
        public double? DockedOffset { get; set; }

        /// <summary>
        /// Fits the window to the size of its content again.
        /// </summary>
        public void UpdateSize()
        {
            SizeToContent = SizeToContent.Manual;
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}
