using VelleVan;
using VelleVan.Consts;
using FenraNo.Diagnostics;
using System;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Diagnostics
{
  /// <summary>
  /// This class serves for logging messages send from the SiCAPI to the client.
  /// It also serves for lua Integration of another component of the message logging framework, the SiCMessageMemberFormat-class.
  /// </summary>
  [SiCLuaAutoRegister("cadcam.gui.debug")]
  public static class SiCMessageLoggingHelper
  {
    #region Constants
    /// <summary>
    /// Prefix for categories on messages that ends up in the Message Logger.
    /// </summary>
    private const string _messageLoggingPrefix = "Messagelogging.";

    /// <summary>
    /// Name of the namespace in CommonAPI that the parsing of Constants is applied to.
    /// Changes also need to be applied to SWorkflowCommonAPIConsts.cs value m_avPossibleWorkflowMesageConstantClasses
    /// </summary>
    private const string _commonAPIConstsNamespace = "VelleVan.Consts";
    #endregion

    /// <summary>
    /// Defaults are set in the static constructor; the Lua commands below overwrite them at runtime
    /// for every later message.
    /// </summary>
    private static bool _sourceCodeMode;
    private static SiCMessageMemberFormat.OutputVerbosity _outputVerbosity;
    private static bool _isInitialized = false;

    /// <summary>
    /// Static constructor for musthave.
    /// </summary>
    static SiCMessageLoggingHelper()
    {
      // Source code mode and the verbosity flags are both handed to every LogWithObjectMembers
      // call, so changing them changes all message log output.
      _sourceCodeMode = true;
      _outputVerbosity = SiCMessageMemberFormat.OutputVerbosity.eOV_DeclaringType | SiCMessageMemberFormat.OutputVerbosity.eOV_MethodName | SiCMessageMemberFormat.OutputVerbosity.eOV_FileName;

      // Initialize is public and guarded by _isInitialized, so calling it again from outside after
      // this constructor has already run does nothing.
      Initialize();

    }

    /// <summary>
    /// EventHandler method that is attached to SiCAPIMessageLooger.
    /// Processes the LogData that is send over the Event SiCAPILogMessageAvailable.
    /// </summary>
    /// <param name="sender">Object thats fires the Event.</param>
    /// <param name="e">LogData</param>
    private static void SiCAPIDebugLogger_SiCAPILogMessageAvailable(object sender, SiCAPIMessageLogData e)
    {
      ProcessSiCAPIDebugLogData(e);
    }

    /// <summary>
    /// Generates a (hopefully) unique message key for messages from the CAPI.
    /// </summary>
    /// <param name="msg">Message that is supposed to be logged.</param>
    /// <returns>Unique(hopefully) message key or empty string for unknown messages.</returns>
    public static string GetMessageKey(object msg)
    {
      // Unknown message types and null return an empty string, so the sender category then ends in
      // a bare "." suffix.
      string strResult = "";
      if (msg != null)
      {
        if (msg is SiSMessageGUISelectionListData)
        {
          strResult = ((SiSMessageGUISelectionListData)msg).selectionListKey.ToString();
        }
        else if (msg is SiSMessageGUIMenuData)
        {
          strResult = ((SiSMessageGUIMenuData)msg).menuKey.ToString();
        }
        else if (msg is SiSCaseRestorationInfo)
        {
          // Material name and UUID are plain fields and may themselves be null, in which case the
          // key is null rather than empty.
          strResult = ((SiSCaseRestorationInfo)msg).m_sMaterialName;
        }
        else if (msg is SiSPatient)
        {
          strResult = ((SiSPatient)msg).m_sUUID;
        }
        else if (msg is SiSMenuItem)
        {
          strResult = ((SiSMenuItem)msg).eMenuItemFunction.ToString();
        }
        else if (msg is SWorkflowMessageMapLevel1Data)
        {
          strResult = ((SWorkflowMessageMapLevel1Data)msg).eElement.ToString();
        }
      }
      return strResult;
    }

    /// <summary>
    /// Returns the current Subsystemcontext as string.
    /// </summary>
    /// <returns>Subsystemcontext as string</returns>
    private static string GetActiveSubSystem()
    {
      // This is evaluated for every logged message that carries a Message object, so it depends on
      // SiCSubsystemManager.Instance being usable at log time.
      return SiCSubsystemManager.Instance.GetActiveSubsystem().ToString();
    }

    /// <summary>
    /// "Composesformattings" the data- and (if enough information available) member- and methodinformation to display later in the debug logger.
    /// </summary>
    /// <param name="logData">Data sent by the CAPI.</param>
    private static void ProcessSiCAPIDebugLogData(SiCAPIMessageLogData logData)
    {
      // Every category starts with "Messagelogging." so these entries can be told apart from other
      // log output.
      StringBuilder senderInfoBuilder = new StringBuilder(_messageLoggingPrefix);
      StringBuilder logMessageBuilder = new StringBuilder();

      // build senderinfo
      if (logData.SourceObject != null)
      {
        if (logData.SourceObject is string)
        {
          senderInfoBuilder.Append(logData.SourceObject as string);
        }
        else
        {
          senderInfoBuilder.Append(logData.SourceObject.GetType().Name);
        }
      }

      // build logmessage
      if (logData.Message != null)
      {
        // Argument order is not placement order. For example, a source of type Foo, key K and
        // subsystem S with text T gives "Foo K| S | T" when the separator is "|".
        logMessageBuilder.AppendFormat("{3} {4}{0} {1} {0} {2}",
          SiCLogger.Separator,
          GetActiveSubSystem(),
          logData.LogMessage,
          logData.SourceObject?.GetType().Name,
          GetMessageKey(logData.Message));
      }
      else
      {
        logMessageBuilder.Append(logData.LogMessage);
      }

      // Appending the key to the category, as in "Messagelogging.Foo.K", lets log filtering work
      // per message key.
      if (logData.Message != null)
      {
        senderInfoBuilder.AppendFormat(".{0}", GetMessageKey(logData.Message));
      }

      // When Message is null and LogMessage is null or empty, the builder stays empty and nothing
      // is logged.
      if (logMessageBuilder.Length > 0)
      {
        // When sender details are present, method, file and line are passed through so the log can
        // point at the call site.
        if (logData.SenderInfo == null)
        {
          SiCLogger.LogWithObjectMembers(
            SiELogLevel.Info,
            senderInfoBuilder.ToString(),
            logMessageBuilder.ToString(),
            logData.Message,
            _sourceCodeMode,
            _outputVerbosity);
        }
        else
        {
          SiCLogger.LogWithObjectMembers(
            SiELogLevel.Info,
            senderInfoBuilder.ToString(),
            logMessageBuilder.ToString(),
            logData.Message,
            _sourceCodeMode,
            _outputVerbosity,
            logData.SenderInfo.sSendingMethod,
            logData.SenderInfo.sSendingFile,
            logData.SenderInfo.iSendingLineNumber);
        }
      }
    }

    /// <summary>
    /// Reads classes from assemblies and sorts them by the namespace that is wanted.
    /// </summary>
    /// <returns>A List containing types from the desired namespace.</returns>
    private static List<Type> GetCommonAPIConstsClasses()
    {
      // The assembly is located by a type known to live in it, so types in the same namespace from
      // other assemblies are never picked up.
      Assembly commonApiAssembly = Assembly.GetAssembly(typeof(SiSListItemInfoBase));
      List<Type> results = new List<Type>();

      // Walk definitions in the assembly ...
      foreach (Type definition in commonApiAssembly.GetTypes())
      {
        if (definition.Namespace == _commonAPIConstsNamespace)
        {
          // Enums are skipped, so only the constant holder classes are handed to the member
          // formatter.
          if (!definition.IsEnum)
          {
            results.Add(definition);
          }
        }
      }

      return results;
    }

    #region Lua Functions
    [SiCLuaFunction("setpropertyoutput", "Im Messagelogging Ausgabe für einen oder mehrere Propertynamen setzen. Bei True wird die Property immer ausgegeben, bei False nie. Verwendung: cadcam.gui.debug.setpropertyoutput( [Propertyname0], [OutputforProperty0:(true/false)], [Propertyname1], [OutputforProperty1:true/false], ...)")]
    public static void SetPropertyOutputOverride(object sender, SiCAPILuaEventArgs args)
    {
      // Parameters are taken as name/value pairs. With an odd count the warning is logged, and the
      // loop bound below drops the unpaired last one.
      if (args.Parameters.Count % 2 != 0)
      {
        SiCLogger.Warning(string.Format("cadcam.gui.debug.setpropertyoutput: Wrong number of Arguments ({0})! Please specify name and output-status (true/false) for each property. The last argument \"{1}\" will be ignored.", args.Parameters.Count, args.Parameters[args.Parameters.Count - 1]));
      }

      // we'll ignore the last if we got an odd number of parameters.
      // this is only a question of style: the errormessage will be logged into the selected
      // target 
      for (int i = 0; i + 1 < args.Parameters.Count; i = i + 2)
      {
        string propname = args.Parameters[i] as string;
        bool? filteroutput = args.Parameters[i + 1] as bool?;
        // Pairs whose name is not a string or whose value is not a bool are skipped without any
        // warning.
        if ((propname != null ) && (filteroutput != null))
        {
          SiCMessageMemberFormat.SetPropertyOutputOverride(propname, (bool)filteroutput);
        }
      }

    }

    [SiCLuaFunction("resetpropertyoutput", "Löscht die vorher mit SetPropertyOutput gesetzte Präferenz und stellt das Standardverhalten für die Ausgabe der Property bzw. Properties wieder her. Verwendung: cadcam.gui.debug.resetpropertyoutput([Propertyname0], [Propertyname1], ...)")]
    public static void ResetPropertyOutputOverride(object sender, SiCAPILuaEventArgs args)
    {
      for (int i = 0; i < args.Parameters.Count; i++)
      {
        string propname =args.Parameters[i] as string;
        if (propname!= null) {
          SiCMessageMemberFormat.ResetPropertyOutputOverride(propname);
        }
      }
    }

    // set OutputVerbosity
    [SiCLuaFunction("setmessageloggingverbosity", "Setzt die OutputVerbosity für das Messagelogging. Mögliche Werte siehe SiCMessageMemberFormat.OutputVerbosity. Verwendung: cadcam.gui.debug.setmessageloggingverbosity(VerbosityFlag0, [VerbosityFlag1], ...)")]
    public static void SetMessageloggingVerbosity(object sender, SiCAPILuaEventArgs args)
    {
      // The flags are cleared only when at least one argument is given, so a call with no
      // arguments keeps the current verbosity. Arguments that fail to parse are ignored, so the
      // flags can end up None.
      if (args.Parameters.Count > 0)
      {
        _outputVerbosity = SiCMessageMemberFormat.OutputVerbosity.None;
      }

      foreach (object param in args.Parameters)
      {
        SiCMessageMemberFormat.OutputVerbosity verbosityFlag;
        // Parsing is case-sensitive and also accepts comma-separated lists or numbers; a
        // non-string argument becomes null and fails to parse.
        if (Enum.TryParse(param as string, out verbosityFlag))
        {
          _outputVerbosity |= verbosityFlag; // could also be _outputVerbosity= _outputVerbosity | verbosityFlag;
        }
      }
    }

    // set SourceCodeMode
    [SiCLuaFunction("setmessageloggingsourcecodemode", "Setzt den SourceCodeMode true oder false für das Messagelogging. Verwendung: cadcam.gui.debug.setmessageloggingsourcecodemode(bool newState)")]
    public static void SetMessageloggingSourceCodeMode(object sender, SiCAPILuaEventArgs args)
    {
      // Anything other than exactly one bool argument is ignored and the mode is left unchanged.
      if (args.Parameters.Count == 1 && args.Parameters[0] is bool)
      {
        _sourceCodeMode = (bool)args.Parameters[0];
      }
    }

    /// <summary>
    /// Initialization for the messagelogging framework.
    /// Attaches log event to the event in SiCAPIMessageLogger and configures a SiCMemberMessageFormat objectmember.
    /// </summary>
    public static void Initialize()
    {
      // execute initialization only once
      if (!_isInitialized)
      {
        // register event receiver for message logger events
        // only if log level allows INFO flagged logs
        if (SiCAPIMessageLogger.IsMessageLoggingEnabled && (SiCLogger.GetGlobalThresholdSiELogLevel() <= SiELogLevel.Info))
        {
          // Subscribing only happens when message logging is enabled and Info passes the global
          // threshold, so raising the threshold to Info later does not attach this handler.
          SiCAPIMessageLogger.SiCAPILogMessageAvailable += SiCAPIDebugLogger_SiCAPILogMessageAvailable;

          // write that we are done to log
          SiCLogger.Trace("MessageLogging initialization done.");
        }

        // Add new parsing data
        SiCMessageMemberFormat.AddAdditionalParseTypeRange(GetCommonAPIConstsClasses());

        // Add special conversion function for MenuKey - show both values instead...
        SiCMessageMemberFormat.AddAdditionalParseType(typeof(SiCMenuKey), SiCGuiElementKeyToString);
        // Each concrete key type is registered on its own, so the formatter does not rely on
        // matching the base type alone.
        SiCMessageMemberFormat.AddAdditionalParseType(typeof(SiCNewMillContextKey), SiCGuiElementKeyToString);
        SiCMessageMemberFormat.AddAdditionalParseType(typeof(SiCNewMillSelectionListKey), SiCGuiElementKeyToString);
        SiCMessageMemberFormat.AddAdditionalParseType(typeof(SiCControlKey), SiCGuiElementKeyToString);
        SiCMessageMemberFormat.AddAdditionalParseType(typeof(SiCSelectionListKey), SiCGuiElementKeyToString);
        SiCMessageMemberFormat.AddAdditionalParseType(typeof(SiCGuiElementKeyBase), SiCGuiElementKeyToString);

        // Add ignorestring
        SiCMessageMemberFormat.SetIgnoreString(SiSStringTemplates.GetIgnore());

        // The flag is set even if the event was not subscribed, so a later call never retries the
        // subscription.
        _isInitialized = true;
      }
    }

    /// <summary>
    /// Translates a SiCGuiElementKeyBase-Key into readable string.
    /// </summary>
    /// <param name="keyObj">SiCGuiElementKeyBase object that is supposed to be merged into a string.</param>
    /// <param name="formatstr">formatstring for the output (read while debugging)</param>
    /// <param name="memberName">name of the member (read while debugging)</param>
    /// <returns>String combining GuiKeyBase name and value.</returns>
    private static string SiCGuiElementKeyToString(object keyObj, string formatstr, string memberName)
    {
      StringBuilder strBuilder = new StringBuilder();

      SiCGuiElementKeyBase aGuiElementKey = keyObj as SiCGuiElementKeyBase;

      if (aGuiElementKey != null)
      {
        var iGuiKey = aGuiElementKey.GetTargetInt();
        var targetKindInt = aGuiElementKey.GetTargetKindInt();
        var targetId = aGuiElementKey.GetTargetID();
        // The header line appears only when at least one of int, kind or ID is set; a key with all
        // values empty yields an empty string.
        if ((iGuiKey > 0) || (targetKindInt > 0) || (!string.IsNullOrWhiteSpace(targetId)))
        {
          strBuilder.AppendFormat(formatstr, string.Format("// derived from SiCGuiElementKeyBase. Readable enum Values: {0}", aGuiElementKey));
        }

        if (iGuiKey > 0)
        {
          // Only the SetTargetInt line gets a preceding newline; the following lines depend on
          // formatstr to provide their own line breaks.
          strBuilder.AppendLine();
          strBuilder.AppendFormat(formatstr, string.Format("{0}.SetTargetInt({1})", memberName, iGuiKey));
        }

        if (targetKindInt > 0)
        {
          strBuilder.AppendFormat(formatstr, string.Format("{0}.SetTargetKindInt({1})", memberName, targetKindInt));
        }

        if (!string.IsNullOrWhiteSpace(targetId))
        {
          strBuilder.AppendFormat(formatstr, string.Format("{0}.SetTargetID(\"{1}\")", memberName, targetId));
        }
      }

      return strBuilder.ToString();
    }
    #endregion
  }
}
