/*
 * Catches unhandled exceptions, records them and reports them to the user. Start subscribes to the
 * WPF dispatcher's and the app domain's unhandled-exception events, and both lead to
 * HandleUnhandledException. That method logs the exception as fatal, calls Dump, can ask for a
 * case export, and then either ends the process or posts a workflow message. Dump removes the
 * oldest dump folder, creates a new folder named from the executable and a millisecond timestamp,
 * and writes a screenshot, a text file and an optional minidump into it before showing the error
 * dialog. ShowErrorMessageBox shows a dialog supplied by the caller and then runs Dump with no
 * second dialog. Three static flags, shared by every path, control minidumps, case export and
 * exit, and each helper that touches files, the screen or dialogs logs its own exceptions instead
 * of throwing them.
 */
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.MessageHandler;
using SiCommonGUI.Windows;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using Size = System.Drawing.Size;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Represents the centralized exception handling.
    /// </summary>
    public class SiCGlobalExceptionHandler
    {
        #region Fields

        /// <summary>
        /// PurgeMiniDumpsDir removes one folder only when the dumps root holds at least this many
        /// subfolders. With 10 folders it deletes the oldest, leaving 9, and Dump then adds the new
        /// folder, bringing the count back to 10.
        /// </summary>
        private static readonly Int32 MaxNumMiniDumps = 10;

        /// <summary>
        /// This format is used to name dump folders and to parse their timestamps back in
        /// PurgeMiniDumpsDir, and the regex there mirrors its digit layout, so the two must change
        /// together. The hyphen-separated, zero-padded fields sort in time order and ending in
        /// milliseconds keeps ids apart for dumps taken within the same second.
        /// </summary>
        private static readonly String MiniDumpDateTimeFormat = "yyyy-MM-dd_HH-mm-ss-fff";

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets or sets the value indicating whether MiniDumps should be created for unhandled exceptions.
        /// </summary>
        public static Boolean CreateMiniDumpForUnhandledExceptions
        {
            get
            {
                return _createMiniDumpForUnhandledExceptions;
            }

            set
            {
                _createMiniDumpForUnhandledExceptions = value;
            }
        }

        /// <summary>
        /// Defaults to true. CreateDump writes the .dmp file only when this is set, and
        /// GetMessageForMessageBox adds the dump location line only when it is set.
        /// </summary>
        private static Boolean _createMiniDumpForUnhandledExceptions = true;

        /// <summary>
        /// Gets or sets the value indicating whether the current case should be exported on error message.
        /// </summary>
        public static Boolean ExportCaseOnErrorMessage
        {
            get
            {
                return _exportCaseOnErrorMessage;
            }

            set
            {
                _exportCaseOnErrorMessage = value;
            }
        }

        /// <summary>
        /// Defaults to false. When set, HandleUnhandledException and ShowErrorMessageBox both send
        /// an export-case message, and an exit becomes a quit request through the message manager
        /// instead of killing the process.
        /// </summary>
        private static Boolean _exportCaseOnErrorMessage = false;

        /// <summary>
        /// Gets or sets the exit application on error message.
        /// </summary>
        /// <value>
        /// The exit application on error message.
        /// </value>
        public static Boolean ExitApplicationOnErrorMessage
        {
            get
            {
                return _exitApplicationOnErrorMessage;
            }

            set
            {
                _exitApplicationOnErrorMessage = value;
            }
        }

        /// <summary>
        /// Read only by ShowErrorMessageBox. HandleUnhandledException decides whether to exit from
        /// its own parameter instead.
        /// </summary>
        private static Boolean _exitApplicationOnErrorMessage = false;

        #endregion

        #region Private Methods

        /// <summary>
        /// Dispatcher exceptions arrive on the UI thread and are passed on with exitApplication
        /// left false, so the application keeps running after the dump and the dialog.
        /// </summary>
        private static void OnDispatcherUnhandledException(Object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            SiCGlobalExceptionHandler.HandleUnhandledException(sender, e.Exception);
            // Setting Handled stops WPF's default handling of the exception from going any
            // further. It runs after the dump and the dialog have finished.
            e.Handled = true;
        }

        private static void CurrentDomain_UnhandledException(Object sender, System.UnhandledExceptionEventArgs e)
        {
            // IsTerminating is passed as exitApplication, so when the runtime is already ending
            // the process the handler ends it itself, by quitting or killing, once the dump is
            // written.
            SiCGlobalExceptionHandler.HandleUnhandledException(sender, (Exception)e.ExceptionObject, e.IsTerminating);
        }

        private static String GetMiniDumpsDir()
        {
            // The dumps root is read from the configuration manager on every call and is not
            // cached here.
            return SiCConfigurationManager.Instance.GetMiniDumpsDirectory();
        }

        /// <summary>
        /// Picks the subfolder whose name holds the earliest timestamp and deletes it recursively.
        /// Folders whose paths have no parseable timestamp still count toward the limit but are
        /// never chosen for deletion.
        /// </summary>
        private static void PurgeMiniDumpsDir()
        {
            try
            {
                String rootDirectory = SiCGlobalExceptionHandler.GetMiniDumpsDir();
                if (Directory.Exists(rootDirectory))
                {
                    String[] dirs = Directory.GetDirectories(rootDirectory);
                    if (dirs != null && dirs.Length >= SiCGlobalExceptionHandler.MaxNumMiniDumps)
                    {
                        String dirToDelete = null;
                        // Starting at DateTime.MaxValue means the first parseable folder always
                        // becomes the first candidate.
                        DateTime temp = DateTime.MaxValue;
                        Regex regex = new Regex(@"[0-9]{4}-[0-9]{2}-[0-9]{2}_[0-9]{2}-[0-9]{2}-[0-9]{2}-[0-9]{3}");
                        foreach (String dir in dirs)
                        {
                            // The regex runs on the full path. A failed match has an empty Value,
                            // which TryParseExact rejects, so such folders are skipped.
                            Match match = regex.Match(dir);
                            DateTime dirDate;
                            if (match != null && DateTime.TryParseExact(match.Value, SiCGlobalExceptionHandler.MiniDumpDateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dirDate))
                            {
                                // Strict less-than keeps the first folder enumerated when two
                                // timestamps are equal.
                                if (dirDate < temp)
                                {
                                    temp = dirDate;
                                    dirToDelete = dir;
                                }
                            }
                        }

                        if (dirToDelete != null && Directory.Exists(dirToDelete))
                        {
                            // A failed delete is logged under its own message, and no other folder
                            // is removed on this call.
                            try
                            {
                                Directory.Delete(dirToDelete, true);
                            }
                            catch (Exception ex)
                            {
                                SiCLogger.Error(String.Format("Exception occurred in GlobalExceptionHandler.PurgeMiniDumpsDir() while deleting folder {0}:{1}{2}", dirToDelete ?? "<null>", Environment.NewLine, ex.ToString()));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers failures while reading the configured root or enumerating
                // its subfolders.
                SiCLogger.Error("Exception occurred in GlobalExceptionHandler.PurgeMiniDumpsDir():" + Environment.NewLine + ex.ToString());
            }
        }

        /// <summary>
        /// Builds the dump id as the executable's file name, an underscore and the local time in
        /// MiniDumpDateTimeFormat. If any step throws, the error is logged and String.Empty is
        /// returned.
        /// </summary>
        private static String GetMiniDumpId()
        {
            String result = String.Empty;
            try
            {
                // This fallback name is used when the current process or its main module cannot be
                // read.
                String executableName = "Unknown.exe";
                var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                if (currentProcess != null)
                {
                    var mainModule = currentProcess.MainModule;
                    if (mainModule != null)
                    {
                        executableName = System.IO.Path.GetFileName(mainModule.FileName);
                    }
                }

                // Each call reads the clock again, so callers that ask for an id separately from
                // Dump get a different name unless both calls fall in the same millisecond.
                String dateTime = DateTime.Now.ToString(SiCGlobalExceptionHandler.MiniDumpDateTimeFormat);
                result = executableName + "_" + dateTime;
            }
            catch (Exception ex)
            {
                SiCLogger.Error("Exception occurred in GlobalExceptionHandler.GetMiniDumpId():" + Environment.NewLine + ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Returns true only when the folder did not exist and was created. The out path is set
        /// before the existence check, so the caller still gets the path when the folder already
        /// existed.
        /// </summary>
        private static Boolean CreateMiniDumpDirectory(String dumpId, out String currentDumpDir)
        {
            Boolean result = false;
            currentDumpDir = String.Empty;
            try
            {
                currentDumpDir = Path.Combine(SiCGlobalExceptionHandler.GetMiniDumpsDir(), dumpId);
                // An existing folder with the same id returns false, and Dump then skips the text
                // file and the minidump.
                if (!Directory.Exists(currentDumpDir))
                {
                    // A failure to create the folder is not logged here and only leaves the result
                    // false.
                    try
                    {
                        Directory.CreateDirectory(currentDumpDir);
                        result = true;
                    }
                    catch
                    {
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                SiCLogger.Error(String.Format("Exception occurred in GlobalExceptionHandler.CreateMiniDumpDirectory({0}, {1}):{2}{3}", dumpId ?? "<null>", currentDumpDir ?? "<null>", Environment.NewLine, ex.ToString()));
            }

            return result;
        }

        /// <summary>
        /// Creates the screenshot.
        /// </summary>
        /// <param name="screenshotFullPath">The screenshot full path.</param>
        public static void CreateScreenshot(String screenshotFullPath)
        {
            // Without a WPF Application, the screenshot is skipped silently.
            if (Application.Current == null)
            {
                return;
            }

            try
            {
                // The capture covers the whole virtual desktop across all monitors, and its origin
                // can be negative. For example, a 1920-wide monitor to the left of the primary
                // gives a left edge of -1920 and a width of 3840, and CopyFromScreen copies from
                // that origin into the bitmap at (0,0).
                Int32 originX = Convert.ToInt32(SystemParameters.VirtualScreenLeft);
                Int32 originY = Convert.ToInt32(SystemParameters.VirtualScreenTop);
                Int32 physicalWidth = Convert.ToInt32(SystemParameters.VirtualScreenWidth);
                Int32 physicalHeight = Convert.ToInt32(SystemParameters.VirtualScreenHeight);
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(physicalWidth, physicalHeight, PixelFormat.Format32bppArgb))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                    {
                        g.CopyFromScreen(originX, originY, 0, 0, new Size(physicalWidth, physicalHeight));
                        // The target folder must already exist. If Dump could not create it, the
                        // save throws and the error is logged below.
                        bmp.Save(screenshotFullPath, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
            }
            catch (Exception ex)
            {
                SiCLogger.Error(String.Format("Exception occurred in GlobalExceptionHandler.CreateScreenshot({0}):{1}{2}", screenshotFullPath ?? "<null>", Environment.NewLine, ex.ToString()));
            }
        }

        /// <summary>
        /// Writes the text file first and then the minidump. The result reflects only the minidump,
        /// so with CreateMiniDumpForUnhandledExceptions off it returns false even after the text
        /// file was written.
        /// </summary>
        private static Boolean CreateDump(Exception ex, String basicInfoFullPath, String miniDumpFullPath)
        {
            Boolean result = false;

            try
            {
                // The text file is written as UTF-8 and replaces any existing file, since append
                // is false.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(basicInfoFullPath, false, System.Text.Encoding.UTF8))
                {
                    if (Application.Current != null)
                    {
                        if (Application.Current.Properties != null)
                        {
                            file.WriteLine("---Product Infos---");
                            foreach (String key in Application.Current.Properties.Keys)
                            {
                                String str = String.Format("Application property: {0} = {1}", key, Application.Current.Properties[key]);
                                file.WriteLine(str);
                            }
                        }
                    }

                    // From ShowErrorMessageBox the exception is null, so the text file then holds
                    // only the application properties.
                    if (ex != null)
                    {
                        file.WriteLine("\n---Message:" + ex.Message + "\n---Exception Dump---");
                        file.WriteLine(ex.ToString());
                    }

                    file.Close();
                }

                // Create MiniDump ?
                if (CreateMiniDumpForUnhandledExceptions)
                {
                    // The result is the value returned by WriteMiniDump.
                    result = SiCWin32Helper.WriteMiniDump(miniDumpFullPath, SiCWin32Helper.Types.MiniDumpOptions.Normal);
                }
            }
            catch (Exception ex2)
            {
                // Logs the secondary failure together with the original exception so that both
                // appear in one log entry.
                StringBuilder sb = new StringBuilder();
                String originalExceptionType = (ex != null) ? ex.GetType().Name : "<null>";
                sb.AppendFormat("Exception occurred in GlobalExceptionHandler.CreateDump({0}, {1}, {2}):", originalExceptionType, basicInfoFullPath, miniDumpFullPath);
                sb.AppendLine();
                sb.AppendLine(ex2.ToString());
                sb.AppendLine("---------------------------");
                sb.AppendLine("Original exception which triggered the GlobalExceptionHandler:");
                sb.AppendLine((ex != null) ? ex.ToString() : "<null>");
                SiCLogger.Error(sb.ToString());
            }

            return result;
        }

        /// <summary>
        /// Joins the sender's ToString, the exception text and the dump location line, skipping any
        /// part that is null. The location line appears only when minidumps are enabled and Dump
        /// produced a message.
        /// </summary>
        private static String GetMessageForMessageBox(object sender, Exception ex, String dumpMsg)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (sender != null)
            {
                stringBuilder.AppendLine(sender.ToString());
                stringBuilder.AppendLine();
            }

            if (ex != null)
            {
                stringBuilder.AppendLine(ex.ToString());
                stringBuilder.AppendLine();
            }

            if (SiCGlobalExceptionHandler.CreateMiniDumpForUnhandledExceptions && !String.IsNullOrWhiteSpace(dumpMsg))
            {
                stringBuilder.AppendLine(dumpMsg);
            }

            return stringBuilder.ToString();
        }

        private static void ShowMessageBox(String msg, String screenshotFullPath)
        {
            try
            {
                // Use our own msg window ?
                Boolean isHandled = false;
                // The custom dialog is used only on the dispatcher thread with a visible
                // SiCCommonMainWindow. Calls from the app domain event on a worker thread fail
                // CheckAccess and fall back to the standard MessageBox.
                if (Application.Current != null && Application.Current.Dispatcher.CheckAccess())
                {
                    if (Application.Current.MainWindow != null)
                    {
                        if (Application.Current.MainWindow.IsVisible)
                        {
                            if (Application.Current.MainWindow is SiCCommonMainWindow)
                            {
                                SiSMessageBoxData data = new SiSMessageBoxData();
                                data.eType = EMessageBoxType.Error | EMessageBoxType.Ok;
                                data.sCaption = SiCLanguageManager.TranslateString("IDS_UnhandledExceptionCaption", "");
                                data.sText = msg.ToString();
                                SiCMessageBoxWindow.Show(null, data, IntPtr.Zero, true, screenshotFullPath);
                                isHandled = true;

                                // The result is read after Show returns. Choosing the debugger
                                // option breaks into an attached debugger.
                                if (data.eResult == EMessageBoxResult.OkBreakDebugger)
                                {
                                    System.Diagnostics.Debugger.Break();
                                }
                            }
                        }
                    }
                }

                // Use default message box ?
                if (!isHandled)
                {
                    String caption = SiCLanguageManager.TranslateString("IDS_UnhandledExceptionCaption", "");
                    MessageBox.Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // If showing a dialog fails, the text of the message is still kept in the log.
                SiCLogger.Error(String.Format("Exception occurred in GlobalExceptionHandler.ShowMessageBox({0}, {1}):{2}{3}", msg ?? "<null>", screenshotFullPath ?? "<null>", Environment.NewLine, ex.ToString()));
            }
        }

        /// <summary>
        /// Starts the exception handling.
        /// </summary>
        public static void Start()
        {
            // Catch unhandled exceptions from dispatcher
            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;

            // Catch unhandled exceptions from all threads of the current app domain.
            System.AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        /// <summary>
        /// Handles the unhandled exception.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="exitApplication">Kill process ?</param>
        public static void HandleUnhandledException(object sender, Exception ex, Boolean exitApplication = false)
        {
            // Logging comes first so that the exception is recorded even if dumping or reporting
            // fails later.
            try
            {
                SiCLogger.Fatal("Unhandled Exception occurred:" + Environment.NewLine + ex.ToString());

                SiCGlobalExceptionHandler.Dump(sender, ex);

                // The export path combines the dumps root with a new id. It is not Dump's folder,
                // unlike the nested path used in ShowErrorMessageBox.
                if (ExportCaseOnErrorMessage)
                {
                    String id = SiCGlobalExceptionHandler.GetMiniDumpId();
                    SiCGlobalExceptionHandler.ExportCase(Path.Combine(SiCGlobalExceptionHandler.GetMiniDumpsDir(), id));
                }

                // With export on, the application is asked to quit through the message manager
                // after the export message. Otherwise the process is killed right away.
                if (exitApplication)
                {
                    if (ExportCaseOnErrorMessage)
                    {
                        SiCGlobalExceptionHandler.QuitApplication();
                    }
                    else
                    {
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }
                }
                else
                {
                    SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.ButtonAdministrationChanged));

                }
            }
            catch (Exception ex2)
            {
                // Logs the sender, the type of the original exception and the exit flag, so this
                // handler never throws back into the event source.
                String originalExceptionType = (ex != null) ? ex.GetType().Name : "<null>";
                SiCLogger.Error(String.Format("Exception occurred in GlobalExceptionHandler.HandleUnhandledException({0}, {1}, {2}):{3}{4}", sender ?? "<null>", originalExceptionType, exitApplication, Environment.NewLine, ex2.ToString()));
            }
        }

        /// <summary>
        /// Returns the dump folder path even when it could not be created. In that case the path is
        /// an existing folder or empty.
        /// </summary>
        private static String Dump(Object sender, Exception ex, Boolean showMessageBox = true)
        {
            //remove old dump files at first
            SiCGlobalExceptionHandler.PurgeMiniDumpsDir();

            String id = SiCGlobalExceptionHandler.GetMiniDumpId();

            String dir;
            // The screenshot is attempted even when creating the folder fails.
            Boolean bCreatedDirSucceeded = SiCGlobalExceptionHandler.CreateMiniDumpDirectory(id, out dir);

            // Filenames that we will use when creating/storing dump, screenshots and basic info
            String basicInfoFilename = id + ".txt";
            String dmpFilename = id + ".dmp";
            // The _1 screenshot is taken here. The _2 path is only passed on to the error dialog.
            String screenshotCerecScreen0Filename = id + "_1.png";
            String screenshotCerecScreen1Filename = id + "_2.png";
            String screenshotCerecScreen0FullPath = Path.Combine(dir, screenshotCerecScreen0Filename);
            String screenshotCerecScreen1FullPath = Path.Combine(dir, screenshotCerecScreen1Filename);
            String basicInfoFullPath = Path.Combine(dir, basicInfoFilename);
            String dmpFullPath = Path.Combine(dir, dmpFilename);

            // Create screenshot
            SiCGlobalExceptionHandler.CreateScreenshot(screenshotCerecScreen0FullPath);

            // Now create dump
            String dumpMsg = null;
            // dumpMsg stays null unless the folder was created and CreateDump returned true. The
            // location shown is the folder that holds the .dmp file.
            if (bCreatedDirSucceeded && SiCGlobalExceptionHandler.CreateDump(ex, basicInfoFullPath, dmpFullPath))
            {
                String dumpFileLocationStr = SiCLanguageManager.TranslateString("IDS_UnhandledExceptionDumpFileLocation", "");
                dumpMsg = dumpFileLocationStr + Environment.NewLine + "   " + Path.GetDirectoryName(dmpFullPath);
            }

            // ShowErrorMessageBox passes false because it has already shown its own dialog.
            if (showMessageBox)
            {
                // Show message box
                String msg = SiCGlobalExceptionHandler.GetMessageForMessageBox(sender, ex, dumpMsg);
                SiCGlobalExceptionHandler.ShowMessageBox(msg, screenshotCerecScreen1FullPath);
            }

            return dir;
        }

        /// <summary>
        /// The error dialog is shown first, possibly on the owner's dispatcher, and then a
        /// dump without a second dialog follows once the dialog has been closed.
        /// </summary>
        public static void ShowErrorMessageBox(Window owner, ShowMessageBoxEventArgs e)
        {
            // call thread-safe to GUI
            if (owner.Dispatcher != null)
            {
                // From a worker thread, Invoke shows the dialog on the dispatcher and waits for it.
                if (!owner.Dispatcher.CheckAccess())
                {
                    // CheckAccess returns true if you're on the dispatcher thread
                    owner.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                    {
                        // Show messagebox in own window
                        SiCMessageBoxWindow.Show(owner, e.Data, e.PtrData, false);
                    }));

                }
                else
                {
                    // Show messagebox in own window
                    SiCMessageBoxWindow.Show(owner, e.Data, e.PtrData, false);
                }
            }
            else
            {
                // Show messagebox in own window
                SiCMessageBoxWindow.Show(owner, e.Data, e.PtrData, false);
                
            }

            // With a null exception the text file holds only the application properties. The
            // screenshot, and the minidump when enabled, are still written.
            String caseFolder = SiCGlobalExceptionHandler.Dump(owner, null, false);

            if (ExportCaseOnErrorMessage)
            {
                String id = SiCGlobalExceptionHandler.GetMiniDumpId();
                // The export target is a new id nested inside the folder Dump just returned.
                SiCGlobalExceptionHandler.ExportCase(Path.Combine(caseFolder, id));
            }

            // Exiting here depends on the flag, not on a parameter, and the choice between
            // quitting and killing follows the same rule as in HandleUnhandledException.
            if (ExitApplicationOnErrorMessage)
            {
                if (ExportCaseOnErrorMessage)
                {
                    SiCGlobalExceptionHandler.QuitApplication();
                }
                else
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
        }

        private static void ExportCase(String path)
        {
            // Sends the target path to the administration workflow. The export itself is left to
            // whoever handles this message.
            SiCAPIMessageGUIEnableWindowAdministrationLevel2 administrationLevel2 = new SiCAPIMessageGUIEnableWindowAdministrationLevel2(EWorkflowMessageMapLevel2Administration.ExportCaseDirect, path);
            SiCAPIMessageManager.Instance.Send(administrationLevel2);
        }

        private static void QuitApplication()
        {
            // Quitting goes through the main quit workflow message instead of killing the process,
            // which lets the receiver shut down in its usual way.
            SiCAPIMessageWorkflowActionLevel1 qapp = new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.ButtonMainQuitApplicationPressed);
            SiCAPIMessageManager.Instance.Send(qapp);
        }

        #endregion
    }

}
