namespace SiCommonGUI.Controls.Administration
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using VelleVan;
    using VelleVan.Consts;
    using FenraNo.Manager;

    /// <summary>
    /// Representing a list button control
    /// </summary>
    public class SiCListButtonControl : Button
    {
        /// <summary>
        /// Register property for the function of the menu item
        /// </summary>
        public static readonly DependencyProperty menuItemFunctionProperty = DependencyProperty.Register("MenuItemFunction", typeof(SiEListMenuItemFunction), typeof(SiCListButtonControl), new FrameworkPropertyMetadata(new PropertyChangedCallback(MenuItemFunctionChanged)));

        /// <summary>
        /// The button image brush property
        /// </summary>
        public static readonly DependencyProperty itemBrushProperty = DependencyProperty.Register("ItemBrush", typeof(Brush), typeof(SiCListButtonControl));

        /// <summary>
        /// Register property for the geometry to show as the icon
        /// </summary>
        public static readonly DependencyProperty ItemGeometryProperty = DependencyProperty.Register("ItemGeometry", typeof(Geometry), typeof(SiCListButtonControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The button text property
        /// </summary>
        public static readonly DependencyProperty itemTextProperty = DependencyProperty.Register("ItemText", typeof(string), typeof(SiCListButtonControl));

        /// <summary>
        /// The button text ressource key
        /// </summary>
        private string textKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCListButtonControl"/> class.
        /// </summary>
        public SiCListButtonControl()
        {
            // Click is attached on Loaded and detached on Unloaded, so the handler exists only
            // while the button is in the visual tree. Each Loaded pairs with an Unloaded, so the
            // handler never stacks up.
            this.Loaded += new RoutedEventHandler(this.SiCListButtonControl_Loaded);
            this.Unloaded += new RoutedEventHandler(this.SiCListButtonControl_Unloaded);
        }

        /// <summary>
        /// Static initializer
        /// </summary>
        static SiCListButtonControl()
        {
            // Makes the theme look up a style keyed to this type instead of reusing the Button
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCListButtonControl), new FrameworkPropertyMetadata(typeof(SiCListButtonControl)));
        }

        /// <summary>
        /// Gets or sets the menu item function
        /// </summary>
        /// <value>The menu item function.</value>
        public SiEListMenuItemFunction MenuItemFunction
        {
            get { return (SiEListMenuItemFunction)this.GetValue(menuItemFunctionProperty); }
            set { this.SetValue(menuItemFunctionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image/icon brush
        /// </summary>
        /// <value>The item brush.</value>
        public Brush ItemBrush
        {
            get { return (Brush)this.GetValue(itemBrushProperty); }
            set { this.SetValue(itemBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the geometry element for svg icons
        /// </summary>
        [DefaultValue(null)]
        [Description("Eine Geometry zur Anzeige als Bild im Button")]
        public object ItemGeometry
        {
            get { return this.GetValue(ItemGeometryProperty); }
            set { this.SetValue(ItemGeometryProperty, value); }
        }

        /// <summary>
        /// Gets or sets the button text
        /// </summary>
        /// <value>The item text.</value>
        public string ItemText
        {
            get { return (string)this.GetValue(itemTextProperty); }
            set { this.SetValue(itemTextProperty, value); }
        }

        /// <summary>
        /// Handles the menu item function changed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">event argument</param>
        private static void MenuItemFunctionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCListButtonControl mi = sender as SiCListButtonControl;
            if (mi == null)
            {
                return;
            }

            // The icon resource key is "IDI_" plus the enum value name. A missing resource or one
            // that is not an ImageBrush yields null and falls through to the dummy icon.
            ImageBrush brush = System.Windows.Application.Current.TryFindResource("IDI_" + args.NewValue?.ToString()) as ImageBrush;

            // Ist der Brush null, dann nehmen wir den Dummy-Icon Brush
            if (brush == null)
            {
                brush = System.Windows.Application.Current.TryFindResource("IDI_DummyIcon45") as ImageBrush;
            }

            // The brush is assigned before the text-key check, so the icon is refreshed even when
            // the caption key stays the same.
            mi.ItemBrush = brush;

            string key = "IDS_" + args.NewValue?.ToString();

            // Returns early when the text key is unchanged, so the same language binding is not
            // rebuilt on every assignment.
            if (string.CompareOrdinal(mi.textKey, key) == 0)
            {
                return;
            }

            mi.textKey = key;

            // When the language manager cannot bind the "IDS_" key, the caption shows the plain
            // enum value name.
            if (!SiCLanguageManager.BindDependencyProperty(mi.textKey, mi, itemTextProperty))
            {
                mi.ItemText = args.NewValue.ToString();
            }
        }

        /// <summary>
        /// Handles the unloaded event of the list and rmeoves the click event handler
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">routed event argument</param>
        private void SiCListButtonControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // A newly created delegate still removes the handler, because delegates compare equal
            // by target and method.
            this.Click -= new System.Windows.RoutedEventHandler(this.SiCListButtonControl_Click);
        }

        /// <summary>
        /// Handles the loaded event of the list and attaches the click event listener
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">routed event argument</param>
        private void SiCListButtonControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Click += new System.Windows.RoutedEventHandler(this.SiCListButtonControl_Click);
        }

        /// <summary>
        /// Handles the click event of the button
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">routed event argument</param>
        private void SiCListButtonControl_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SendResponse();
        }

        /// <summary>
        /// Sends a message to the application
        /// </summary>
        private void SendResponse()
        {
            // The message carries the function read at click time, not the one held when the
            // button was loaded.
            SiSMessageWFAListMenuSelectedData md = new SiSMessageWFAListMenuSelectedData();
            md.eMenuItemFunction = this.MenuItemFunction;
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAListMenuSelectedLevel2(md));
        }
    }
}
