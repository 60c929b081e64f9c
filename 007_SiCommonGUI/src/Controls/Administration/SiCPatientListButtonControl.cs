/*
 * A button that posts a menu-selected message built from its MenuKey and MenuItemFunction values
 * when it is clicked. Setting MenuItemFunction looks up an application resource brush and string
 * whose keys are built from the function value, and stores them in ItemBrush and ItemText for the
 * control's template to show. The Click handler is attached on Loaded and removed on Unloaded, so
 * a click is only handled while the button is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Administration
{
    internal class SiCPatientListButtonControl : Button
    {
        #region static Constructor
        static SiCPatientListButtonControl()
        {
            // Makes the control look up a default style keyed by its own type instead of
            // inheriting the Button style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCPatientListButtonControl), new FrameworkPropertyMetadata(typeof(SiCPatientListButtonControl)));
        }
        #endregion

        #region MenuKeyDependency
        public static readonly DependencyProperty menuKeyProperty =
            DependencyProperty.Register("MenuKey", typeof(SiCMenuKey), typeof(SiCPatientListButtonControl));

        public SiCMenuKey MenuKey
        {
            get { return (SiCMenuKey)GetValue(menuKeyProperty); }
            set { SetValue(menuKeyProperty, value); }
        }
        #endregion

        #region MenuItemFunctionDependency
        /// <summary>
        /// The change callback runs only when the value actually changes, so ItemBrush and ItemText
        /// stay unset until MenuItemFunction gets a value different from its current one.
        /// </summary>
        public static readonly DependencyProperty menuItemFunctionProperty =
            DependencyProperty.Register("MenuItemFunction", typeof(SiEMenuItemFunction), typeof(SiCPatientListButtonControl), new FrameworkPropertyMetadata(functionChanged));

        public SiEMenuItemFunction MenuItemFunction
        {
            get { return (SiEMenuItemFunction)GetValue(menuItemFunctionProperty); }
            set { SetValue(menuItemFunctionProperty, value); }
        }

        private static void functionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCPatientListButtonControl senderAsprovided = sender as SiCPatientListButtonControl;
            if (senderAsprovided != null)
            {
                // The enum value is converted to its member name, so a function named Foo looks up
                // the keys IDI_Foo and IDS_Foo; a resource that is missing or of the wrong type
                // leaves the property null instead of throwing.
                senderAsprovided.ItemBrush = Application.Current.TryFindResource("IDI_" + args.NewValue) as Brush;
                senderAsprovided.ItemText = Application.Current.TryFindResource("IDS_" + args.NewValue) as string;
            }
        }
        #endregion

        #region ItemDependencyProperty
        public static readonly DependencyProperty itemBrushProperty =
            DependencyProperty.Register("ItemBrush", typeof(Brush), typeof(SiCPatientListButtonControl));

        public Brush ItemBrush
        {
            get { return (Brush)GetValue(itemBrushProperty); }
            set { SetValue(itemBrushProperty, value); }
        }

        public static readonly DependencyProperty itemTextProperty =
            DependencyProperty.Register("ItemText", typeof(string), typeof(SiCPatientListButtonControl));

        public string ItemText
        {
            get { return (string)GetValue(itemTextProperty); }
            set { SetValue(itemTextProperty, value); }
        }
        #endregion

        public SiCPatientListButtonControl()
        {
            // Click is subscribed in Loaded and removed in Unloaded, so these two handlers must
            // stay paired; removing a freshly created delegate works because delegates to the same
            // method on the same instance compare equal.
            this.Loaded += new RoutedEventHandler(SiCPatientListButtonControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SiCPatientListButtonControl_Unloaded);
        }

        #region unregisterEvent
        private void SiCPatientListButtonControl_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Click -= new RoutedEventHandler(SiCPatientListButtonControl_Click);
        }
        #endregion

        #region registerEvent
        private void SiCPatientListButtonControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Click += new RoutedEventHandler(SiCPatientListButtonControl_Click);
        }
        #endregion

        #region mouseClickEvent
        private void SiCPatientListButtonControl_Click(object sender, RoutedEventArgs e)
        {
            sendResponse();
        }

        /// <summary>
        /// Public, so code can send the same message a click would; it always posts the DoAction
        /// command together with the current MenuItemFunction and MenuKey values.
        /// </summary>
        public void sendResponse()
        {
            SiSMessageWFAMenuSelectedData data = new SiSMessageWFAMenuSelectedData();
            data.eMenuItemFunction = MenuItemFunction;
            data.eMenuItemCommand = SiEMenuItemCommand.DoAction;
            data.menuKey = MenuKey;
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAStepMenuSelectedLevel2(data));
        }
        #endregion
    }
}
