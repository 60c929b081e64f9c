using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Notificationwindow with backgroundimage and headericon
    /// </summary>
    [TemplatePart(Name = PART_CloseButton, Type = typeof(Button))]
    public class SiCNotificationBubble : SiCWindow
    {
        private const string PART_CloseButton = "PART_CloseButton";

        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register(
            "HeaderText", typeof(string), typeof(SiCNotificationBubble), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HeaderIconProperty = DependencyProperty.Register(
            "HeaderIcon", typeof(ImageSource), typeof(SiCNotificationBubble), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gap kept between the bubble and the owner's right and bottom edges when the theme is not
        /// Fluent.
        /// </summary>
        public static readonly Thickness WindowMargin = new Thickness(24);

        private Button _closeButton;

        /// <summary>
        /// Setzt den Text, der im Header angezeigt werden soll, oder gibt diesen zurück.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Setzt den Text, der im Header angezeigt werden soll, oder gibt diesen zurück.")]
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        /// <summary>
        /// Setzt oder gibt das Icon zurück, das im Header angezeigt werden soll.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Setzt oder gibt das Icon zurück, das im Header angezeigt werden soll.")]
        public ImageSource HeaderIcon
        {
            get { return (ImageSource)GetValue(HeaderIconProperty); }
            set { SetValue(HeaderIconProperty, value); }
        }

        /// <summary>
        /// Identifier of bubble
        /// </summary>
        public string Id { get; set; }

        static SiCNotificationBubble()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCNotificationBubble), new FrameworkPropertyMetadata(typeof(SiCNotificationBubble)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCNotificationBubble"/> class.
        /// </summary>
        public SiCNotificationBubble()
        {
            // Placeholder values, shown until the caller sets its own.
            Content = "Content";
            HeaderText = "Header";

            Loaded += OnLoaded;
            SizeChanged += OnSizeChanged;

            // The bubble follows the main window: every move, resize or state change of the owner
            // repositions it. Without an owner, UpdatePosition never moves the bubble.
            Owner = System.Windows.Application.Current?.MainWindow;
            if (Owner != null)
            {
                Owner.SizeChanged += OnOwnerSizeChanged;
                Owner.LocationChanged += OnOwnerLocationChanged;
                Owner.StateChanged += OnOwnerWindowStateChanged;

                // Detach from the owner once the bubble is closed, so the owner no longer holds it.
                Window owner = Owner;
                Closed += (s, e) =>
                {
                    owner.SizeChanged -= OnOwnerSizeChanged;
                    owner.LocationChanged -= OnOwnerLocationChanged;
                    owner.StateChanged -= OnOwnerWindowStateChanged;
                };
            }
        }

        /// <summary>
        /// Loaded and the bubble's own size changes also reposition it, because its size feeds into
        /// the position.
        /// </summary>
        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdatePosition();
        }

        protected virtual void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePosition();
        }

        protected virtual void OnOwnerLocationChanged(object sender, EventArgs e)
        {
            UpdatePosition();
        }

        protected virtual void OnOwnerSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePosition();
        }

        protected virtual void OnOwnerWindowStateChanged(object sender, EventArgs e)
        {
            UpdatePosition();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The close button is optional. Without it, no click handler is attached.
            _closeButton = this.GetTemplateChild(PART_CloseButton) as Button;
            if (_closeButton != null)
            {
                _closeButton.Click += _closeButton_Click;
            }
        }

        /// <summary>
        /// Pins the bubble's lower-right corner inside the owner's bounds. Example: with the owner
        /// at 100,50 sized 1200×800 and a 300×150 bubble, the default style gives Left 976 and Top
        /// 676. Fluent uses 15 from the right and 15 + 44 from the bottom, giving Left 985 and Top
        /// 641.
        /// </summary>
        private void UpdatePosition()
        {
            if (Owner != null)
            {
                // ActualWidth and ActualHeight are 0 before the first layout, so the declared size
                // is used until then.
                double width = GetSizeValue(this.ActualWidth, this.Width);
                double height = GetSizeValue(this.ActualHeight, this.Height);

                Rect ownerBounds = SiCWindowService.GetBounds(Owner);

                if(SiCThemeSettings.CurrentControlStyle == EControlStyle.Fluent)
                {
                    int right = 15;

                    Left = ownerBounds.Left + ownerBounds.Width - width - right;
                    Top = ownerBounds.Top + ownerBounds.Height - height - right - 44;
                }
                else
                {
                    Left = ownerBounds.Left + ownerBounds.Width - width - WindowMargin.Right;
                    Top = ownerBounds.Top + ownerBounds.Height - height - WindowMargin.Bottom;
                }

            }
        }

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Gets the size of the value.
        /// </summary>
        /// <param name="actualSize">Actual size of the control.</param>
        /// <param name="size">The size to use if the actual size cant be retrieved.</param>
        /// <returns></returns>
        private double GetSizeValue(double actualSize, double size)
        {
            // Prefers the measured size. A measured 0 falls back to the declared size, and an
            // unset (NaN) declared size becomes 0. Example: actual 0 with declared 320 gives 320,
            // and actual 0 with declared NaN gives 0.
            var value = actualSize;

            if (value == 0)
            {
                value = size;
            }

            if (double.IsNaN(value))
            {
                value = 0;
            }

            return value;
        }

    }
}
