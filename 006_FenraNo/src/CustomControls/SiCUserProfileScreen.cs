/*
 * Shows a fixed-size, borderless 1026 by 840 window, centred on the application's main window,
 * that loads the given link in a Chromium browser. OnApplyTemplate creates the browser inside the
 * PART_BrowserContent presenter. The Loaded handler adds the close command binding and then points
 * the browser at the link, so the template must be applied before Loaded for _browser to be set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Window that shows the user profile page in an embedded browser.
    /// </summary>
    [TemplatePart(Name = TemplatePartNameContentPresenter, Type = typeof(ContentPresenter))]
    public class SiCUserProfileScreen : SiCWindow
    {
        private const string TemplatePartNameContentPresenter = "PART_BrowserContent";
        private CefSharp.Wpf.ChromiumWebBrowser _browser;

        private ContentPresenter _browserContent;
        public RoutedUICommand CloseCommand { get; private set; }

        private string _userProfileLink = string.Empty;

        public SiCUserProfileScreen(string userProfileLink)
        {
            _userProfileLink = userProfileLink;
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;

            // Each window creates its own command instance; the binding added in OnLoaded makes it
            // always executable, and executing it closes the window.
            CloseCommand = new RoutedUICommand("CloseCommand", "CloseCommand", typeof(SiCUserProfileScreen));

            Owner = Application.Current?.MainWindow;

            WindowStyle = WindowStyle.None;
            // AllowsTransparency requires WindowStyle.None, which is set on the line before.
            AllowsTransparency = true;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
            WindowState = WindowState.Normal;
            ShowInTaskbar = false;
            Height = 840;
            Width = 1026;
        }
        static SiCUserProfileScreen()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCUserProfileScreen), new FrameworkPropertyMetadata(typeof(SiCUserProfileScreen)));
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _browserContent = GetTemplateChild(TemplatePartNameContentPresenter) as ContentPresenter;
            // Requires the template to supply a ContentPresenter with that name; the browser is
            // created here and kept in _browser for ShowUserProfileBrowser.
            _browserContent.Content = _browser = new CefSharp.Wpf.ChromiumWebBrowser();
        }

        private void ShowUserProfileBrowser()
        {
            // The request handler is installed before Address is set, so it is in place for the
            // first navigation.
            _browser.RequestHandler = new AllowAllHandler();
            _browser.Address = _userProfileLink;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Remove(new CommandBinding(CloseCommand, DoCloseCommand, CanDoCloseCommand));
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Add(new CommandBinding(CloseCommand, DoCloseCommand, CanDoCloseCommand));
            ShowUserProfileBrowser();
        }

        private void CanDoCloseCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DoCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
    }
}
