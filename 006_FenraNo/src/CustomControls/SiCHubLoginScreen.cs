using CefSharp;
using CefSharp.Handler;
using CefSharp.Wpf;
using HtmlAgilityPack;
using IdentityModel.Client;
using IdentityModel.OidcClient;
using Evvovik.Survey;
using Evvovik.Survey.Data;
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfWinHttp = System.Net.Http.WinHttpHandler;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// The control template must contain a ContentPresenter named PART_LoginContent, because
    /// OnApplyTemplate puts the browser into it.
    /// </summary>
    [TemplatePart(Name = TemplatePartNameContentPresenter, Type = typeof(ContentPresenter))]
    public class SiCHubLoginScreen : SiCWindow
    {
        private const string TemplatePartNameContentPresenter = "PART_LoginContent";

        /// <summary>
        /// Created once in the constructor and kept collapsed. The same instance is handed to
        /// WpfCefBrowser, which shows it only while a login is in progress.
        /// </summary>
        private ChromiumWebBrowser _browser;
        private ContentPresenter _loginContent;
        private OidcClient _client;

        private string _hubIP;

        public event EventHandler LoginSuccessful;
        public LoginResult LoginResult;

        public RoutedUICommand CloseCommand { get; private set; }

        static SiCHubLoginScreen()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCHubLoginScreen), new FrameworkPropertyMetadata(typeof(SiCHubLoginScreen)));
        }

        public SiCHubLoginScreen(string hubIP)
        {
            if (!Cef.IsInitialized)
            {
                EvvovikSurvey.Initialize(typeof(SurveyData).Assembly);
            }

            _hubIP = hubIP;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            CloseCommand = new RoutedUICommand("CloseCommand", "CloseCommand", typeof(SiCHubLoginScreen));

            // WPF throws when AllowsTransparency is true with any WindowStyle other than None, so
            // both must be set together and before the window is shown.
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;

            // WPF refuses an Owner that is the window itself or that has not been shown yet.
            // Without a usable main window, the dialog centres on screen and gets its own taskbar
            // entry.
            if (System.Windows.Application.Current?.MainWindow != null && System.Windows.Application.Current.MainWindow != this && System.Windows.Application.Current.MainWindow.IsLoaded)
            {
                Owner = System.Windows.Application.Current.MainWindow;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
                ShowInTaskbar = false;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
                ShowInTaskbar = true;
            }
            ResizeMode = ResizeMode.NoResize;
            WindowState = WindowState.Normal;

            _browser = new ChromiumWebBrowser()
            {
                Visibility = Visibility.Collapsed
            };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The as-cast gives null when the template lacks the part, and the next line would
            // then throw. Templates for this window must always supply it.
            _loginContent = this.GetTemplateChild(TemplatePartNameContentPresenter) as ContentPresenter;
            _loginContent.Content = _browser;
        }

        private void CreateClient()
        {
            // The post-logout URI given to WpfCefBrowser is the same string as
            // PostLogoutRedirectUri. The request handler compares navigations against it to tell a
            // logout callback from a login callback.
            var options = new OidcClientOptions
            {
                Authority = _hubIP,

                ClientId = "YOUR_CLIENT_ID",
                ClientSecret = "YOUR_CLIENT_SECRET",
                Scope = "openid profile roles offline_access Evvovik:Shared.migration Evvovik.Launcher WorkflowManagement:Workflow.read WorkflowManagement:Workflow.write UserManagement:Roles.read UserManagement:Roles.write UserManagement:User.read UserManagement:User.write Storage:Asset.read Storage:Asset.write Evvovik.ServerConfiguration Evvovik.Registration Patient:Public.read Patient:Patient.read Patient:Patient.write Evvovik.LoggingForwarder CadCam:Public.read CadCam:CaseInfo.read CadCam:CaseInfo.write CadCam:CaseAsset.read CadCam:CaseAsset.write Evvovik.EcosystemClient Cam:Cam.read Cam:Cam.write Evvovik.EcosystemClient Evvovik.EcosystemClient ServerConfiguration:ServerConfiguration.read ServerConfiguration:ServerConfiguration.write NotificationCenter:Notification.read NotificationCenter:Notification.write",

                RedirectUri = "https://localhost:5000/signin-oidc",
                PostLogoutRedirectUri = "https://localhost:5000/signout-callback-oidc",
                ResponseMode = OidcClientOptions.AuthorizeResponseMode.FormPost,
                Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode,

                Browser = new WpfCefBrowser(_browser, "https://localhost:5000/signout-callback-oidc"),

                BackchannelHandler = new WpfWinHttp()
                {
                    ServerCertificateValidationCallback = (_, __, ___, sslPolicyErrors) =>
                    {
                        // Back-channel calls accept a server certificate only when it produced no
                        // SSL policy errors.
                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                    }
                },

                Policy = new Policy
                {
                    Discovery = new DiscoveryPolicy
                    {
                        ValidateIssuerName = false
                    }
                }
            };

            // A new OidcClient is built each time ShowLoginBrowser runs, so every attempt starts
            // from the current _hubIP.
            _client = new OidcClient(options);
        }

        /// <summary>
        /// async void, so nothing can await this method. Every exception from LoginAsync is caught
        /// and shown here instead of escaping to the dispatcher.
        /// </summary>
        public async void ShowLoginBrowser()
        {
            CreateClient();

            LoginResult result;
            try
            {
                // prompt=login is the OpenID Connect parameter asking the provider to show its
                // login page even when a session already exists.
                result = await _client.LoginAsync(new LoginRequest
                {
                    FrontChannelExtraParameters = new System.Collections.Generic.Dictionary<string, string> { { "prompt", "login" } }
                }); //when awaiting, the login window is shown through the WpfCefBrowser class below

            }
            catch (Exception ex)
            {
                MessageBox.Show($"Unexpected Error: {ex.Message}");
                return;
            }

            if (result.IsError)
            {
                // The "UserCancel" error gets a readable message; any other error text is shown as
                // it came back.
                MessageBox.Show(result.Error == "UserCancel" ? "The sign-in window was closed before authorization was completed." : result.Error);
            }
            else
            {
                // The window is hidden before LoginResult is set and the event is raised, so
                // handlers run with the dialog out of sight. Close comes only after every handler
                // has returned.
                Hide();
                LoginResult = result;
                LoginSuccessful?.Invoke(this, new EventArgs());
                Close();
            }
        }

        private WpfWinHttp CreateHandler()
        {
            return new WpfWinHttp() {
                    ServerCertificateValidationCallback = (_, __, ___, ____) =>
                    {
                        return true;
                    }
                    };
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Remove(new CommandBinding(CloseCommand, DoCloseCommand, CanDoCloseCommand));
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Binding CloseCommand on Loaded lets template elements that use it reach
            // DoCloseCommand.
            this.CommandBindings.Add(new CommandBinding(CloseCommand, DoCloseCommand, CanDoCloseCommand));
        }

        private void CanDoCloseCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Closing is always allowed.
            e.CanExecute = true;
        }


        private void DoCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
    }

    /// <summary>
    /// Drives the embedded ChromiumWebBrowser for OidcClient. It shows the page at StartUrl and
    /// completes when the handler sees a redirect or the logout callback.
    /// </summary>
    public class WpfCefBrowser : IdentityModel.OidcClient.Browser.IBrowser
    {
        private readonly ChromiumWebBrowser _chromiumWebBrowser;
        private readonly string _postLogoutRedirectUri;

        /// <summary>
        /// Initializes a new instance of the <see cref="WpfCefBrowser"/> class.
        /// </summary>
        public WpfCefBrowser(ChromiumWebBrowser chromiumWebBrowser, string postLogoutRedirectUri)
        {
            _chromiumWebBrowser = chromiumWebBrowser;
            _postLogoutRedirectUri = postLogoutRedirectUri;
        }

        /// <summary>
        /// Shows the embedded browser with the login page and waits until the login is finished
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<IdentityModel.OidcClient.Browser.BrowserResult> InvokeAsync(IdentityModel.OidcClient.Browser.BrowserOptions options, System.Threading.CancellationToken cancellationToken = default)
        {
            // A fresh handler per call gives each login its own TaskCompletionSource, so one
            // attempt's result cannot complete another.
            var authCefRequestHandler = new AuthCefRequestHandler(options.EndUrl, _postLogoutRedirectUri);
            _chromiumWebBrowser.RequestHandler = authCefRequestHandler;
            _chromiumWebBrowser.Address = options.StartUrl;
            _chromiumWebBrowser.Visibility = Visibility.Visible;

            try
            {
                var result = await authCefRequestHandler.GetAuthResultAsync();
                return result;
            }
            finally
            {
                // The browser is collapsed again even when the awaited task faults.
                _chromiumWebBrowser.Visibility = Visibility.Collapsed;
            }
        }
    }

    public class AllowAllHandler : DefaultRequestHandler
    {
        #region Methods

        /// <summary>
        /// Called on the UI thread to handle requests for URLs with an invalid SSL certificate.
        /// Return true and call ICallback.Continue() to allow the certificate, or false to cancel the request.
        /// If you want the user to decide what to do on a certificate error then return false and store the
        /// ICallback and browsers Url, then show a dialog to the user, call ICallback.Continue and manually reload
        /// the main frame. By default browsers do not allow resuming a failed request on a certificate error.
        /// To set the defaults you should use the setting cef.ignore_certificate_errors=true or disable the
        /// proxy in browser and use --ignore-certificate-errors command line flag.
        /// </summary>
        /// <param name="browserControl">The browser the certificate error originated from.</param>
        /// <param name="browser">The browser the certificate error originated from, you should only use this if your
        /// handler derives from <see cref="DefaultRequestHandler"/>.
        /// If you need access to the UI thread version <see cref="IBrowser"/> then pass in browserControl.GetBrowser()</param>
        /// <param name="errorCode">Error code</param>
        /// <param name="requestUrl">url that had the certificate error</param>
        /// <param name="sslInfo">An implementation of <see cref="ISslInfo"/></param>
        /// <param name="callback">An implementation of <see cref="IRequestCallback"/> used to continue or cancel the request</param>
        /// <returns>Return true to continue the request and call <see cref="IRequestCallback.Continue(bool)"/> or
        /// false to cancel the request. To cancel the request you can either return false or call <see cref="IRequestCallback.Continue(bool)"/> passing false.</returns>
        public override bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            // A complete list of error codes can be found here https://src.chromium.org/viewvc/chrome/trunk/src/net/base/net_error_list.h?revision=229237

            if (IsCertificateValid(errorCode, sslInfo.X509Certificate))
            {
                callback.Continue(true);
                return true;
            }

            return base.OnCertificateError(browserControl, browser, errorCode, requestUrl, sslInfo, callback);
        }

        #endregion

        /// <summary>
        /// Checks the validity of an SSL certificate.
        /// </summary>
        /// <param name="errorCode">The chromium error code.</param>
        /// <param name="certificate">The certificate.</param>
        /// <returns>Whether the certificate is ok.</returns>
        private bool IsCertificateValid(CefErrorCode errorCode, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            return false;
        }
    }

    /// <summary>
    /// Completes its task at most once per instance, with either a BrowserResult, null for the
    /// logout callback, or the exception raised while reading the form page.
    /// </summary>
    public class AuthCefRequestHandler : AllowAllHandler
    {
        private readonly string _redirectUrl;
        private readonly System.Threading.Tasks.TaskCompletionSource<IdentityModel.OidcClient.Browser.BrowserResult> _tcs;
        private readonly string _postLogoutRedirectUri;

        public AuthCefRequestHandler(string redirectUrl, string postLogoutRedirectUri)
        {
            _redirectUrl = redirectUrl;
            _tcs = new System.Threading.Tasks.TaskCompletionSource<IdentityModel.OidcClient.Browser.BrowserResult>();
            _postLogoutRedirectUri = postLogoutRedirectUri;
        }

        public override bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            // Returning true from OnBeforeBrowse cancels the navigation. The redirect URL itself
            // is never loaded, and its data is read from the current page instead.
            if (BrowserIsNavigatingToRedirectUri(request.Url))
            {
                if (request.Url.StartsWith(_postLogoutRedirectUri, StringComparison.OrdinalIgnoreCase))
                {
                    _tcs.SetResult(null);
                    return true;
                }
                // The cancelled navigation is the form post. The main frame therefore still holds
                // the self-submitting form whose hidden fields carry the response values.
                FetchResponseDataFromFormPostPage(browser);

                return true;
            }

            return base.OnBeforeBrowse(browserControl, browser, frame, request, userGesture, isRedirect);
        }

        private bool BrowserIsNavigatingToRedirectUri(string currentUrl)
        {
            return currentUrl.StartsWith(_redirectUrl, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// async void: failures are passed to the awaiting login through TrySetException rather
        /// than thrown.
        /// </summary>
        private async void FetchResponseDataFromFormPostPage(IBrowser browser)
        {
            try
            {
                // IdentityServer returns a self-submitting HTML form with all the authorization response values 
                // exposed as hidden form fields. These values are read from the document and turned into an
                // equivalent query string.

                var html = await browser.MainFrame.GetSourceAsync().ConfigureAwait(false);

                var doc = new HtmlDocument();
                doc.LoadHtml(html);

                // SelectNodes returns null when no hidden input exists. The loop then throws, and
                // that exception ends up in the task.
                var inputs = doc.DocumentNode.SelectNodes("//input[@type='hidden']");

                // Names and values are appended as read, with no URL encoding. For example,
                // code=abc and state=xyz build "?code=abc&state=xyz&", and the trailing '&' is
                // trimmed below.
                var responseData = "?";
                foreach (var item in inputs)
                {
                    responseData = responseData + item.Attributes["name"].Value + "=";
                    responseData = responseData + item.Attributes["value"].Value + "&";

                }

                responseData = responseData.TrimEnd('&');

                // TrySetResult keeps a second redirect callback from throwing once the task is
                // already complete.
                _tcs.TrySetResult(new IdentityModel.OidcClient.Browser.BrowserResult { Response = responseData, ResultType = IdentityModel.OidcClient.Browser.BrowserResultType.Success });
            }
            catch (Exception ex)
            {
                _tcs.TrySetException(ex);
            }
        }

        /// <summary>
        /// Always returns the same task, so every caller sees the single result of this instance.
        /// </summary>
        public System.Threading.Tasks.Task<IdentityModel.OidcClient.Browser.BrowserResult> GetAuthResultAsync()
        {
            return _tcs.Task;
        }
    }
}
