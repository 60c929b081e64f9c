using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Input = System.Windows.Input;

namespace SiCerecOrthoLauncher
{
    /// <summary>
    ///     The entry point class of the launcher
    /// </summary>
    internal class Starter
    {
        /// <summary>
        ///     The name of the application domain
        /// </summary>
        private const string SW_CerecOrtho = "/CerecOrtho";

        /// <summary>
        ///     The name of the loading image
        /// </summary>
        private const string IMG_CerecOrtho = "Resources/ApplicationSplashScreen.png";

        /// <summary>
        ///     The name of the loading image
        /// </summary>
        private const string IMG_CerecOrtho_Facelift = "Resources/ApplicationSplashScreen_Fluent.png";

        /// <summary>
        ///     The domain rules. This is an unrestricted permission set
        /// </summary>
        private static readonly PermissionSet domainRules = new PermissionSet(PermissionState.Unrestricted);

        /// <summary>
        ///     The domain evidence
        /// </summary>
        private static readonly Evidence domainEvidence = null;

        /// <summary>
        ///     The domain strongnames
        /// </summary>
        private static readonly StrongName[] strongNames = null;

        /// <summary>
        ///     The SI Configuration application instance
        /// </summary>
        private static SiConfiguration.SiCLauncherApp app;

        /// <summary>
        ///     The assembly name
        /// </summary>
        private static string asmName;

        /// <summary>
        ///     true if the facelift splash screen is used; declared before splashScreen, whose
        ///     initializer reads it
        /// </summary>
        public static bool m_isFaceLiftActive = true;

        /// <summary>
        ///     Simplest UI for the program
        /// </summary>
        private static SplashScreen splashScreen = new SplashScreen(m_isFaceLiftActive ? IMG_CerecOrtho_Facelift : IMG_CerecOrtho);

        /// <summary>
        ///     The timer which closes the splash screen
        /// </summary>
        private static DispatcherTimer fadeOutTimer = new DispatcherTimer();

        /// <summary>
        ///     true of the application is loaded as process
        /// </summary>
        public static bool IsProcess = false;

        /// <summary>
        ///     true if the application is loaded as domain
        /// </summary>
        public static bool IsDomain = false;

        /// <summary>
        ///     additional used arguments
        /// </summary>
        private static List<string> additionalArgs;

        /// <summary>
        ///     Gets the application domain
        /// </summary>
        public static AppDomain ApplicationDomain { get; private set; }

        /// <summary>
        ///     The entry point of this C# program
        /// </summary>
        /// <param name="Args">The argument list</param>
        [STAThread]
        private static void Main(string[] Args)
        {
            // Shows the wait cursor from the start; the first-start dialog clears it when it shows,
            // and RunAsDomainPart resets it.
            Input.Mouse.OverrideCursor = Input.Cursors.Wait;

            bool IsPreloadActive = false;

            additionalArgs = new List<string>();
            // Args is not checked for null again in the loop below, so a null array would fail
            // there anyway.
            if ((Args != null) && (Args.Length > 0))
            {
                additionalArgs.AddRange(Args);
            }

            // Only leading "/preload" switches count; the loop stops at the first other argument,
            // so "/preload" later in the list is ignored.
            for (int nN = 0; nN != Args.Length; nN++)
            {
                if (string.Equals(Args[nN], "/preload", StringComparison.OrdinalIgnoreCase))
                {
                    IsPreloadActive = true;
                    continue;
                }

                break;
            }

            // With "/preload" the launcher ends here without showing the dialog or starting
            // anything.
            if (IsPreloadActive)
            {
                return;
            }

            if (SiConfiguration.SiCLauncherApp.IsWindows10())
            {
                asmName = System.IO.Path.GetDirectoryName(typeof(Starter).Assembly.Location) + @"\CEREC OrthoWin10.exe";
            }
            else
            {
                asmName = System.IO.Path.GetDirectoryName(typeof(Starter).Assembly.Location) + @"\CEREC Ortho.exe";
            }

            app = new SiConfiguration.SiCLauncherApp();
            app.Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/CerecOrthoApplication.ico"));
            // The main program is started only from this event, after the configuration dialog
            // closes.
            app.StartApp += new EventHandler(OnDialogClosed);
            // Blocks and runs the dispatcher loop until shutdown, which appProcess_Exited
            // requests.
            app.Run();
        }

        /// <summary>
        ///     Event handler which is called when the wizzard dialog of the configuration manager has been closed.
        /// </summary>
        /// <param name="sender">The sender object of the method call</param>
        /// <param name="e">The argument list of the event</param>
        private static void OnDialogClosed(object sender, EventArgs e)
        {
            // If the licence was not accepted, nothing is started and the launcher keeps running
            // until its app ends.
            if (SiConfiguration.SiCConfigurationManagerBase.Instance.GetLicenseAgreementAccepted())
            {
                // Deinitialize runs before the program is started, so the configuration manager is
                // released before the child process begins.
                SiConfiguration.SiCConfigurationManagerBase.Instance.Deinitialize();

                RunAsProcess(splashScreen, asmName, additionalArgs.ToArray());
            }
        }

        /// <summary>
        ///     Run the application as application domain part
        /// </summary>
        /// <param name="sp">Simplest UI for the application</param>
        /// <param name="asmName">The name of the assembly</param>
        /// <param name="additionalArgs">The additional arguments</param>
        private static void RunAsDomainPart(SplashScreen sp, string asmName, string[] additionalArgs)
        {
            sp.Show(true, true);

            // Loads the assembly into this domain first; a missing file throws here before any
            // domain is created.
            Assembly.LoadFrom(asmName);

            ApplicationDomain = AppDomain.CreateDomain(SW_CerecOrtho, domainEvidence, AppDomain.CurrentDomain.SetupInformation, domainRules, strongNames);

            IsDomain = true;
            if (ApplicationDomain != null)
            {
                Input.Mouse.OverrideCursor = Input.Cursors.Wait;
                // The launcher id is passed only when there are no other arguments; with arguments
                // they are passed on unchanged and without it.
                if (additionalArgs.Length == 0)
                {
                    // ExecuteAssembly blocks until the program's entry point returns, and the
                    // domain is unloaded only after that.
                    ApplicationDomain.ExecuteAssembly(asmName, new string[] { "/LauncherID:" + Process.GetCurrentProcess().Id.ToString() });
                }
                else
                {
                    ApplicationDomain.ExecuteAssembly(asmName, additionalArgs);
                }

                AppDomain.Unload(ApplicationDomain);

                Input.Mouse.OverrideCursor = null;
            }

            Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        ///     Run the application as process
        /// </summary>
        /// <param name="sp">Simplest UI for the application</param>
        /// <param name="asmName">The name of the assembly</param>
        /// <param name="additionalArgs">The additional arguments</param>
        private static void RunAsProcess(SplashScreen sp, string asmName, string[] additionalArgs)
        {
            // The splash screen is shown without auto-close; fadeOutTimer_Tick closes it.
            sp.Show(false, false);

            StringBuilder sArguments = new StringBuilder();
            bool argumentWritten = false;
            // Arguments are joined by single spaces, each quoted so the child's parser gets back
            // the same strings.
            foreach (string str in additionalArgs)
            {
                if (argumentWritten)
                {
                    sArguments.Append(' ');
                }
                sArguments.Append(QuoteArgument(str));
                argumentWritten = true;
            }

            // Adds a separator only when arguments came before, so the launcher id never starts
            // with a space.
            if (argumentWritten)
            {
                sArguments.Append(' ');
            }

            // "/LauncherID:" is always appended last, carrying this process's id so the child can
            // identify its launcher.
            sArguments.Append("/LauncherID:" + Process.GetCurrentProcess().Id.ToString());

            ProcessStartInfo psi = new ProcessStartInfo(asmName, sArguments.ToString());

            Process appProcess = new Process();
            appProcess.StartInfo = psi;

            IsProcess = true;

            // Without EnableRaisingEvents the Exited event is never raised and the launcher would
            // not shut down.
            appProcess.EnableRaisingEvents = true;
            appProcess.Exited += new EventHandler(appProcess_Exited);
            try
            {
                // Ideally it should take the average load time of the .exe +0.5 seconds. This will maintain a perfect fadeout transition.
                fadeOutTimer.Interval = new TimeSpan(0, 0, 2);
                // Tick is subscribed on each call; the handler stops the timer, so it fires once
                // per start.
                fadeOutTimer.Tick += new EventHandler(fadeOutTimer_Tick);
                fadeOutTimer.Start();

                // If Start throws, only a message is shown; Exited never fires, so the launcher
                // does not shut down by itself.
                appProcess.Start();
            }
            catch (Exception Except)
            {
                MessageBox.Show(Except.Message);
            }
        }

        /// <summary>
        ///     Quotes a single command line argument so that it is passed on unchanged
        /// </summary>
        /// <param name="argument">The argument to quote</param>
        /// <returns>The quoted argument</returns>
        private static string QuoteArgument(string argument)
        {
            // Uses the Windows command line rule: backslashes are literal unless followed by a
            // quote. For a\"b the result is "a\\\"b".
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in argument ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Before a quote, n backslashes become 2n+1 so the quote stays literal; before
                // other characters they are kept as they are.
                quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                quoted.Append(c);
            }

            // Trailing backslashes are doubled so the closing quote ends the argument; "C:\dir\"
            // becomes "C:\dir\\". A null or empty argument becomes "".
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        private static void fadeOutTimer_Tick(object sender, EventArgs e)
        {
            // A zero fade time closes the splash screen at once.
            splashScreen.Close(new TimeSpan(0));
            fadeOutTimer.Stop();
        }

        /// <summary>
        ///     Event handler method which is called when the process for the CEREC Ortho application has exited.
        /// </summary>
        /// <param name="sender">The object, which initiated the method call</param>
        /// <param name="e">The vent argument</param>
        private static void appProcess_Exited(object sender, System.EventArgs e)
        {
            if (Application.Current != null)
            {
                // Exited is raised on a thread pool thread, so shutdown is sent to the dispatcher
                // instead of being called directly.
                Application.Current.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
            }
        }
    }
}
