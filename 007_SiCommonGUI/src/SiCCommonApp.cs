/*
 * Abstract WPF application base that prepares a product's process before its GUI and API run. The
 * constructor sets the product, region ID and UI culture early, because library constructors in
 * OnStartup already read them. OnStartup then tunes the process, logs system data, merges resource
 * dictionaries and waits for an unlocked desktop. It then calls the subclass's OnInitAPI and
 * initializes seven lazily created service agents, four of which share one SidexisManager.
 * Command-line arguments are parsed later by InterpreteCommandLine, which stores them in
 * Application.Properties, sends patient fields through the command-line agent and posts workflow
 * messages; OnExit shuts down survey, logging and the shared manager before OnExitAPI.
 */
using NLog;
using NLog.Config;
using PInvoke;
using Evvovik.Logging.Config;
using Evvovik.Survey;
using Evvovik.Survey.Data;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Consts;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonResources;
using SiCommonSysResources;
using FenraNo.ApplicationHelpers;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml;

namespace SiCommonGUI
{
  /// <summary>
  /// Subclasses supply the API lifecycle through OnInitAPI, OnEvaluateAPI and OnExitAPI; the
  /// virtual On... steps can be overridden, but OnStartup fixes the order in which they run.
  /// </summary>
  public abstract class SiCCommonApp: Application
  {
		/// <summary>
		/// Passed to the patient data, patient data list, patient manager and server agents, and
		/// disposed in OnExit.
		/// </summary>
		private static readonly ServiceAgents.ISidexisManager SidexisManager = new ServiceAgents.SidexisManager(); 

    /// <summary>
    /// One lock shared by the creation code of all seven service agent properties.
    /// </summary>
    private static readonly object LockObject = new object();

    /// <summary>
    /// Backing fields for the lazily created agents; each stays null until its property is first
    /// read.
    /// </summary>
    private static PInvokeFilter _serviceAgentCommandLineArgs;
    private static PInvokeFilter _serviceAgentDateTime;
    private static PInvokeFilter _serviceAgentStatus;
    private static PInvokeFilter _serviceAgentPatientDataList;
    private static PInvokeFilter _serviceAgentPatientData;
    private static PInvokeFilter _serviceAgentPatientManager;
	private static PInvokeFilter _serviceAgentEvvovikServer;

	/// <summary>
	/// Set by OnActivated and cleared by OnDeactivated, so it follows whether the application is
	/// currently the active one.
	/// </summary>
	protected bool isApplicationActive;

		public bool IsApplicationActive
	{
		get { return isApplicationActive; }
	}

    #region APIMethods

    protected abstract void OnInitAPI(int regionName);

    public abstract void OnEvaluateAPI();

    protected abstract void OnExitAPI();

    #endregion APIMethods

    protected SiCCommonApp(EProduct product, string languageCulture, String regionCountryId)
		{
			SiCGlobalExceptionHandler.Start();
	  
			// The encrypted NLog configuration is loaded only when API message logging is off;
			// otherwise this constructor leaves LogManager.Configuration untouched.
			if (!SiCAPIMessageLogger.IsMessageLoggingEnabled)
			{
                ConfigureNLog();
			}

			// Set global values already in constructor
			// In OnStartup some library constructors are using these values
			SiCApplicationInformationManager.Instance.Product = product;

      int intRegionCountryId;
      // TryParse leaves intRegionCountryId at 0 when the text is not a number, e.g. "DE" or null,
      // so the setter below then receives 0.
      bool isRegionCountryIdParsable = Int32.TryParse(regionCountryId, out intRegionCountryId);
      try
      {
        SiCApplicationInformationManager.Instance.RegionCountryID = intRegionCountryId;
      }
      catch (Exception)
      {
        // The setter may also throw for a value that parsed; the format error is logged only when
        // parsing failed, and the ID is reset to 0 in every failing case.
        if (!isRegionCountryIdParsable)
        {
          SiCLogger.Error(String.Format("SiCApplicationInformationManager.RegionCountryID: {0} wrong region format", regionCountryId));
        }
        OnInvalidRegionID();
      }

      // Sets only the thread's UI culture; the XAML language below comes from CurrentCulture, the
      // formatting culture, which this constructor does not change.
      OnInitUICulture(languageCulture);

      // Makes every FrameworkElement default its Language to the current culture's IETF tag, so
      // XAML bindings format numbers and dates in that culture instead of en-US.
      FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
        new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
    }

        private void OnInvalidRegionID()
    {
      SiCApplicationInformationManager.Instance.RegionCountryID = 0;
    }

    protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);

      // Order of execution crucial!
      OnPrepareProcess();
      DumpProcessInfos();
			LogSystemInfos();
      OnInitResources(false);
      OnInitControls();

			// Polls every 500 ms on the UI thread until the desktop is unlocked, so API
			// initialization never begins on a locked workstation; no messages are pumped while it
			// waits.
			while (SiCWin32Helper.IsDesktopLocked())
			{
				Thread.Sleep(500);
			}

			// Receives the region ID fixed in the constructor, which is 0 if it could not be set.
			OnInitAPI(SiCApplicationInformationManager.Instance.RegionCountryID);
			OnInitAgents();

			SiCLogger.Trace(String.Format("SiCommonApp Startup. Product: {0}",
				SiCApplicationInformationManager.Instance.Product.ToString()));

			// Reads the product logger name from configuration, so the configuration manager must
			// be usable by this point.
			SiCLogger.SetGlobalInformation(false, SiCConfigurationManager.Instance.Configuration.LoggingConfiguration.ProductNameForProductLogger);
			SiCLogger.AnalyticsLogger = SiCAnalyticsLoggingHelper.Instance;
			SiCLogger.ProductState = new SiCProductStateInformationProvider();
            SiCBuildInfo.IsDevelopmentVersion = false;

            // The handler reloads the string resources on every culture change, see
            // OnLanguageChanged.
            FenraNo.Manager.SiCLanguageManager.CultureChanged += OnLanguageChanged;

            SiCMessageLoggingHelper.Initialize();

            // EvvovikSurvey is given the assembly containing SurveyData; OnExit undoes this with
            // UnInitialize.
            Assembly modelAssembly = typeof(SurveyData).Assembly;
            
            EvvovikSurvey.Initialize(modelAssembly);
        }

    protected override void OnExit(ExitEventArgs e)
    {
   
      // Survey and logging are shut down before the shared SidexisManager is disposed, and
      // OnExitAPI runs last, after the WPF base handling.
      EvvovikSurvey.UnInitialize();
      LogManager.Flush();
      SidexisManager.Dispose();

      base.OnExit(e);

      OnExitAPI();
    }

    protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);

			isApplicationActive = true;
		}

		protected override void OnDeactivated(EventArgs e)
		{
			base.OnDeactivated(e);

			isApplicationActive = false;
		}

    protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
    {
      // Cancelling before base.OnSessionEnding refuses the logoff or shutdown; the application
      // then quits through its own quit workflow command if that can currently run, and otherwise
      // keeps running.
      e.Cancel = true;
      base.OnSessionEnding(e);

      SiCLogger.LogWithLoggerName(SiELogLevel.Info, "Diagnostics",
        "SessionEnding requested: " + e.ReasonSessionEnding);

      if (Commands.WorkflowMessage.Level1.SiCWFM1Tabs.QuitRequest.CanExecute(null, Current.MainWindow))
      {
        Commands.WorkflowMessage.Level1.SiCWFM1Tabs.QuitRequest.Execute(null, Current.MainWindow);
      }
    }

		/// <summary>
		/// Blocks the caller in a nested message loop; the new DispatcherFrame is never referenced
		/// again, so PushFrame returns only once the dispatcher starts shutting down. In the
		/// designer nothing happens.
		/// </summary>
		public static void DispatchAndShutdown()
		{
			if (!SiCDebugHelper.IsInDesigner)
			{
				try
				{
					// PushModal is matched by PopModal in finally, so the ComponentDispatcher
					// modal count stays balanced even if the loop throws.
					ComponentDispatcher.PushModal();
					Dispatcher.PushFrame(new DispatcherFrame());
				}
				finally
				{
					ComponentDispatcher.PopModal();
				}
				
				// With OnExplicitShutdown the application does not end on its own, so it is shut
				// down here explicitly.
				if (Current != null && Current.ShutdownMode == ShutdownMode.OnExplicitShutdown)
					Current.Shutdown();
			}
		}

		private void ParseCommandLine()
    {
      // Element 0 is the program path and becomes the applicationname property; only elements from
      // index 1 on are parsed as arguments.
      string[] arrArguments = Environment.GetCommandLineArgs();
      if (arrArguments.Length > 0)
      {
        this.Properties["applicationname"] = arrArguments[0];
      }

      Dto.IDtoCommandLineArgs commandLineArgs = null;
      List<string> collLua = null;

      for (int i = 1; i < arrArguments.Length; i++)
      {
        string curArg = arrArguments[i];

        // Matches switches such as -name:value or /name=value, optionally quoted; e.g. /id:42
        // gives argname "id" and argvalue "42", while a plain path does not match and falls to the
        // file branch.
        Match m = Regex.Match(curArg, "^[-/](?<argname>\\w+)[:=]\\x22?(?<argvalue>.+)\\x22?");

        if (m.Success)
        {
		  string argName = m.Groups["argname"].Value.ToLower();

          if (argName == "lua")
          {
            // Skips the separator and "lua" plus one character: for /lua:script.lua (15
            // characters) n is 5 and g is 10, leaving "script.lua". Every /lua argument is
            // collected, in order.
            int n = "lua".Length + 2; // /lua="test"
            int g = curArg.Length - n;
            if (collLua == null)
            {
              collLua = new List<string>(2);
              this.Properties["luascripts"] = collLua;
            }
            collLua.Add(curArg.Substring(n, g));
          }
          else if (argName == "launcherid")
          {
            // handled by PatientDataServer, ignore
          }
          else
          {
            // These patient and practice fields are gathered into one DTO and sent together after
            // the loop; any other switch is stored in Properties under its lower-cased name, a
            // later duplicate overwriting an earlier one.
            if (argName == "fn" || argName == "ln" || argName == "bd" || argName == "dentist" || argName == "clinician" || argName == "technician" ||
                argName == "company" || argName == "productname" || argName == "id")
            {
              if (commandLineArgs == null)
              {
                commandLineArgs = new Dto.CDtoCommandLineArgs();
              }
              commandLineArgs.CommandLineArgs.Add(argName, m.Groups["argvalue"].Value);
            }
            else
            {
              this.Properties[argName] = m.Groups["argvalue"].Value;
            }
          }
        }
        else
        {
          // Anything that is not a switch is taken as a file path and resolved to a full path
          // against the current directory; invalid paths are dropped silently, and a later file
          // argument replaces an earlier one.
          try
          {
            var fi = new FileInfo(curArg);
            this.Properties["file"] = fi.FullName;
          }
          catch (Exception)
          {
          }
        }
      }

	  // Sent only when at least one patient field was present.
	  if (commandLineArgs != null)
		ServiceAgentCommandLineArgs.Send(commandLineArgs);
    }

		/// <summary>
		/// A file argument triggers a case import through a posted workflow message. Called once
		/// the GUI has started: each /lua: argument then runs in the core, as a script file when a
		/// file of that name exists, else as script text.
		/// </summary>
		public void InterpreteCommandLine()
    {
      this.ParseCommandLine();

      // Null when no file argument was given, since Properties returns null for a missing key.
      string fileName = this.Properties["file"] as string;

      if (!String.IsNullOrEmpty(fileName))
      {
        new SiCAPIMessageWorkflowActionCaseImportLevel2(fileName).Post();
      }

      if (this.Properties["luascripts"] is List<string> luaScripts)
      {
        foreach (string luaScript in luaScripts)
        {
          // The second argument tells the core whether to run the text as a path to an existing
          // file or as script source.
          new SiCAPIMessageLuaRun(luaScript, File.Exists(luaScript)).Post();
        }
      }
    }

		/// <summary>
		/// Routes errors raised by the API to the global exception handler; subclasses may override
		/// this to handle them differently.
		/// </summary>
		protected virtual void APIError(object sender, ErrorEventArgs e)
		{
			SiCGlobalExceptionHandler.HandleUnhandledException(sender, e.GetException(), false);
		}

    private void ConfigureNLog()
    {
      // The NLog XML is decrypted from NLogConfig.bin and parsed from memory; "Dummy.config" is
      // passed as the configuration's file name because the XML is not read from a file.
      string nLogConfigString = CEncryptedConfig.GetConfig("NLogConfig.bin");
      StringReader sr = new StringReader(nLogConfigString);
      XmlReader reader = XmlReader.Create(sr);

      LogManager.Configuration = new XmlLoggingConfiguration(reader, "Dummy.config");
    }

    protected virtual void OnPrepareProcess()
		{
			Process currentProcess = Process.GetCurrentProcess();

			currentProcess.Refresh();
			// Refresh discards cached process data before the priority boost and the AboveNormal
			// class are written for the whole process.
			currentProcess.PriorityBoostEnabled = true;
			currentProcess.PriorityClass = ProcessPriorityClass.AboveNormal;
		}

		/// <summary>
		/// Falls back to en-US when the name is null or unknown to .NET; e.g. "xx-YY" yields en-US,
		/// while "de-DE" is used as given. Only the calling thread's UI culture changes.
		/// </summary>
		protected virtual void OnInitUICulture(string argCulture)
		{
			CultureInfo currentCulture;
			try
			{
				currentCulture = CultureInfo.GetCultureInfo(argCulture);
			}
			catch (Exception)
			{
				currentCulture = new CultureInfo("en-US");
			}

			// Failures to assign the culture are ignored, leaving the thread's previous UI culture
			// in place.
			try
			{
				Thread.CurrentThread.CurrentUICulture = currentCulture;
			}
		  	catch
		  	{
		  	}

          Console.WriteLine("Current culture is: {0}", Thread.CurrentThread.CurrentUICulture);
		}

    /// <summary>
    /// Each agent property creates its agent on first read and returns the cached instance
    /// afterwards, taking LockObject while it creates.
    /// </summary>
    private static PInvokeFilter ServiceAgentCommandLineArgs
		{
			get
			{
				if (_serviceAgentCommandLineArgs != null)
					return _serviceAgentCommandLineArgs;

				lock (LockObject)
				{
					_serviceAgentCommandLineArgs = new ApplicationGateway.ServiceAgentCommandLineArgs();
					return _serviceAgentCommandLineArgs;
				}
			}
		}

		private static PInvokeFilter ServiceAgentDatetime
		{
			get
			{
				if (_serviceAgentDateTime != null)
					return _serviceAgentDateTime;

				lock (LockObject)
				{
					_serviceAgentDateTime = new ServiceAgents.ServiceAgentDateTime();
					return _serviceAgentDateTime;
				}
			}
		}

		private static PInvokeFilter ServiceAgentEvvovikServer
		{
			get
			{
				if (_serviceAgentEvvovikServer != null)
					return _serviceAgentEvvovikServer;

				lock (LockObject)
				{
					_serviceAgentEvvovikServer = new ServiceAgents.ServiceAgentEvvovikServer(SidexisManager);
					return _serviceAgentEvvovikServer;
				}
			}
		}

			private static PInvokeFilter ServiceAgentPatientManager
		{
			get
			{
				if (_serviceAgentPatientManager != null)
					return _serviceAgentPatientManager;

				lock (LockObject)
				{
					_serviceAgentPatientManager = new ServiceAgents.ServiceAgentPatientManager(SidexisManager);
					return _serviceAgentPatientManager;
				}
			}
		}

		private static PInvokeFilter ServiceAgentPatientDataList
		{
			get
			{
				if (_serviceAgentPatientDataList != null)
					return _serviceAgentPatientDataList;

				lock (LockObject)
				{
					_serviceAgentPatientDataList = new ServiceAgents.ServiceAgentPatientDataList(SidexisManager);
					return _serviceAgentPatientDataList;
				}
			}
		}

    private static PInvokeFilter ServiceAgentPatientData
    {
      get
      {
        if (_serviceAgentPatientData != null)
          return _serviceAgentPatientData;

        lock (LockObject)
        {
          _serviceAgentPatientData = new ServiceAgents.ServiceAgentPatientData(SidexisManager);

          return _serviceAgentPatientData;
        }
      }
    }

		private static PInvokeFilter ServiceAgentStatus
		{
			get
			{
				if (_serviceAgentStatus != null)
					return _serviceAgentStatus;

				lock (LockObject)
				{
				  _serviceAgentStatus = new ServiceAgents.ServiceAgentStatus();

				  return _serviceAgentStatus;
				}
			}
		}

	  /// <summary>
	  /// Init is called on each agent in this order during OnStartup, after OnInitAPI; the
	  /// command-line agent that ParseCommandLine sends through is among them.
	  /// </summary>
	  protected virtual void OnInitAgents()
    {
      ServiceAgentCommandLineArgs.Init();
			ServiceAgentPatientData.Init();
			ServiceAgentPatientDataList.Init();
			ServiceAgentStatus.Init();
			ServiceAgentDatetime.Init();
			ServiceAgentPatientManager.Init();
			ServiceAgentEvvovikServer.Init();
		}

    /// <summary>
    /// Builds the application's merged resource dictionaries; with onlyStrings true, as on a
    /// language change, the flag is passed on to the core-resource merges.
    /// </summary>
    protected virtual void OnInitResources(bool onlyStrings)
    {
      if (!SiCAPIResourceManager.Instance.IsInited())
      {
        SiCAPIResourceManager.Instance.InitInstance();
      }
      SiCAPIResourceManager apiResMgr = SiCAPIResourceManager.Instance;
	  
	  // GUI

      string saveCultureCoreResources = Thread.CurrentThread.CurrentUICulture.Name;
      // Core resources are built once under the invariant UI culture and then again under the
      // saved one; the saved culture is restored between the two passes.
      OnInitUICulture(CultureInfo.InvariantCulture.Name);
           
      InitCoreResources(false, onlyStrings); // not update

      OnInitUICulture(saveCultureCoreResources);

      InitCoreResources(true, onlyStrings); // update

      // SYS
      Uri uri = new Uri("/SiCommonSysResources;component/SiCommonSysResources.xaml", UriKind.Relative);
      // Each call appends new dictionaries to MergedDictionaries; WPF resolves keys from the last
      // added dictionary first, so the newest load takes precedence after a language change.
      Current.Resources.MergedDictionaries.Add(Application.LoadComponent(uri) as ResourceDictionary);

      // Only the exact name "ja" selects the Meiryo font dictionary; "ja-JP" or any other culture,
      // en-US included, gets the Segoe one.
      if (saveCultureCoreResources == "ja")
      {
        uri = new Uri("/SiCommonSysResources;component/SiCommonSysMeiryo.xaml", UriKind.Relative);
        Current.Resources.MergedDictionaries.Add(Application.LoadComponent(uri) as ResourceDictionary);
      }
      else
      {
        uri = new Uri("/SiCommonSysResources;component/SiCommonSysSegoe.xaml", UriKind.Relative);
        Current.Resources.MergedDictionaries.Add(Application.LoadComponent(uri) as ResourceDictionary);
      }

      // These core strings are set before the manager's dictionary is merged below; the UDI string
      // is set afterwards and only when it is non-null.
      apiResMgr.SetCoreString("27544", PlasticSCM.GetChangeset());
      apiResMgr.SetCoreString("27545", PlasticSCM.GetBranch());

      Current.Resources.MergedDictionaries.Add(apiResMgr.GetResourceDictionary());

      string udi = SiCApplicationInformationManager.Instance.UDI;
      if (udi != null)
      {
        apiResMgr.SetCoreString("6000", udi);
      }
    }

    /// <summary>
    /// The item templates and styles that the controls look up by key in the application's
    /// resources.
    /// </summary>
		protected virtual void OnInitControls()
		{
      Uri uri = new Uri("/SiCommonGUI;component/Resources/Controls/SiRControls.xaml", UriKind.Relative);
      Current.Resources.MergedDictionaries.Add(Application.LoadComponent(uri) as ResourceDictionary);
		}

    /// <summary>
    /// Handler for the language manager's CultureChanged: switches the UI thread culture to the new
    /// one and reloads only the string resources.
    /// </summary>
    private void OnLanguageChanged(object sender, CultureChangeEventArgs e)
    {
      Thread.CurrentThread.CurrentUICulture = e.NewCultureInfo;
      OnInitResources(true);
    }

    /// <summary>
    /// Creates fresh instances of both core resource dictionaries and merges them into the API
    /// resource manager, common resources before system resources.
    /// </summary>
    private static void InitCoreResources(bool isUpdate, bool onlyStrings)
    {
      SiCAPIResourceManager apiResMgr = SiCAPIResourceManager.Instance;

      SiCommonCoreResources commonResources = new SiCommonCoreResources();
      commonResources.InitializeComponent();
      SiCommonSysCoreResources commonSysResources = new SiCommonSysCoreResources();
      commonSysResources.InitializeComponent();

      apiResMgr.Merge(commonResources, false, onlyStrings);
      apiResMgr.Merge(commonSysResources, false, onlyStrings);
    }

		public void DumpProperties()
		{
			
		}

    public void DumpProcessInfos()
    {
      
    }

    /// <summary>
    /// Logs BIOS and product information as two separate Info entries under the Analytics logger,
    /// during OnStartup before resources are loaded.
    /// </summary>
    private static void LogSystemInfos()
    {
      string infoString = SystemInfo.BiosInfo();
      SiCLogger.LogWithLoggerName(SiELogLevel.Info, "Analytics", infoString);

      infoString = SystemInfo.CsproductInfo();
      SiCLogger.LogWithLoggerName(SiELogLevel.Info, "Analytics", infoString);
    }
  }
}
