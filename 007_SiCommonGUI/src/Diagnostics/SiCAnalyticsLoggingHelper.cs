using System.Collections.Generic;
using Newtonsoft.Json;
using FenraNo.Diagnostics;
using VelleVan.Consts;

namespace SiCommonGUI.Diagnostics
{
	/// <summary>
	/// Every method writes at INFO level to the logger named "Analytics".
	/// </summary>
	public class SiCAnalyticsLoggingHelper : SiIAnalyticsLogger
	{
		#region Members
		/// <summary>
		/// Logger name for analytics logging
		/// </summary>
		private const string _analyticsLoggerName = "Analytics";

		private const string _logTypeString = "logtype";
		private const string _actionTypeString = "actiontype";
		private const string _subTypeString = "subtype";
		private const string _caseGUID = "caseGUID";

		private const string _dataString = "data";

		private const SiELogLevel _analyticsLogLevel = SiELogLevel.INFO;

		private static SiCAnalyticsLoggingHelper _instance;
		public static SiCAnalyticsLoggingHelper Instance
		{
			get
			{
				// The instance is created on first access.
				return _instance ?? (_instance = new SiCAnalyticsLoggingHelper());
			}
		}
		#endregion

		//this is a singleton, so use Instance instead
		private SiCAnalyticsLoggingHelper()
		{
		}

		/// <summary>
		/// The serialized object is the whole record, with no logtype, actiontype or data envelope.
		/// </summary>
		public void LogToAnalytics(object objToSerialize)
		{
			var json = JsonConvert.SerializeObject(objToSerialize);

			SiCLogger.LogWithLoggerName(_analyticsLogLevel, _analyticsLoggerName, json);
		}

		/// <summary>
		/// Logs an '{' with 'logtype', 'actiontype', 'subtype' and then 'data' made of both serialized objects merged.
		/// </summary>
		/// <param name="logType">The 'logtype' we use in the log.</param>
		/// <param name="dataToSerialize">The 'data' object.</param>
		public void LogToAnalytics(string logType, string actionType, string subType, object dataToSerialize, object subdataToSerialize)
		{
			// Both values must serialize to non-empty JSON objects for the merge to form one
			// object. Example: {"a":1} and {"b":2} become "data":{"a":1,"b":2}.
			var dataJson = JsonConvert.SerializeObject(dataToSerialize);
			var subdataJson = JsonConvert.SerializeObject(subdataToSerialize);

			dataJson = dataJson.Substring(0, dataJson.Length - 1);  // get rid of '}'
			subdataJson = subdataJson.Substring(1, subdataJson.Length - 1); // gets rid of '{'

			// logType, actionType and subType go between quotes exactly as given. They must be
			// plain text without quotes or backslashes for the record to parse.
			var dataBuilder =
				"{" + 
				$"\"{_logTypeString}\":\"{logType}\"," + 
				$"\"{_actionTypeString}\":\"{actionType}\"," +
				$"\"{_subTypeString}\":\"{subType}\"," +
				$"\"{_dataString}\":{dataJson + "," + subdataJson}" +
				"}";

			// DeserializeObject only to check if object is good
			var o = JsonConvert.DeserializeObject(dataBuilder);
			// Malformed text makes DeserializeObject throw. The exception reaches the caller and
			// nothing is logged.
			if (o != null)
			{
				SiCLogger.LogWithLoggerName(_analyticsLogLevel, _analyticsLoggerName, dataBuilder);
			}
		}

		/// <summary>
		/// Logs an '{' with 'logtype', 'actiontype', 'subtype' and then 'data:dataJson'.
		/// </summary>
		/// <param name="logType">The 'logtype' we use in the log.</param>
		/// <param name="dataToSerialize">The 'data' object.</param>
		public void LogToAnalytics(string logType, string actionType, string subType, object dataToSerialize)
		{
			var dataJson = JsonConvert.SerializeObject(dataToSerialize);

			var dataBuilder =
				"{" +
				$"\"{_logTypeString}\":\"{logType}\"," +
				$"\"{_actionTypeString}\":\"{actionType}\"," +
				$"\"{_subTypeString}\":\"{subType}\"," +
				$"\"{_dataString}\":{dataJson}" +
				"}";

			// DeserializeObject only to check if object is good
			var o = JsonConvert.DeserializeObject(dataBuilder);
			if (o != null)
			{
				SiCLogger.LogWithLoggerName(_analyticsLogLevel, _analyticsLoggerName, dataBuilder);
			}
		}

		/// <summary>
		/// Writes caseGUID where the other overloads write subtype.
		/// </summary>
		public void EventLogToAnalytics(string logType, string actionType, string caseguid, object dataToSerialize)
		{
			var dataJson = JsonConvert.SerializeObject(dataToSerialize);

			var dataBuilder =
				"{" +
				$"\"{_logTypeString}\":\"{logType}\"," +
				$"\"{_actionTypeString}\":\"{actionType}\"," +
				$"\"{_caseGUID}\":\"{caseguid}\"," +
				$"\"{_dataString}\":{dataJson}" +
				"}";

			// DeserializeObject only to check if object is good
			var o = JsonConvert.DeserializeObject(dataBuilder);
			if (o != null)
			{
				SiCLogger.LogWithLoggerName(_analyticsLogLevel, _analyticsLoggerName, dataBuilder);
			}
		}

		/// <summary>
		/// Logs an '{' with 'logtype', 'actiontype' and then 'data:dataJson'.
		/// CANNOT use subtype!
		/// </summary>
		/// <param name="logType">The 'logtype' we use in the log.</param>
		/// <param name="dataToSerialize">The 'data' object.</param>
		public void LogToAnalytics(string logType, string actionType, object dataToSerialize)
		{
			// This record never carries a subtype field.
			var dataJson = JsonConvert.SerializeObject(dataToSerialize);

			var dataBuilder =
				"{" +
				$"\"{_logTypeString}\":\"{logType}\"," +
				$"\"{_actionTypeString}\":\"{actionType}\"," +
				$"\"{_dataString}\":{dataJson}" +
				"}";

			// DeserializeObject only to check if object is good
			var o = JsonConvert.DeserializeObject(dataBuilder);
			if (o != null)
			{
				SiCLogger.LogWithLoggerName(_analyticsLogLevel, _analyticsLoggerName, dataBuilder);
			}
		}
		/// <summary>
		/// Logs an '{' with 'logtype', 'actiontype' and then 'subtype' holding the given text.
		/// </summary>
		/// <param name="logType">The 'logtype' we use in the log.</param>
		/// <param name="dataJson">The text written as 'subtype'.</param>
		public void LogToAnalytics(string logType, string actionType, string dataJson)
		{
			// A string third argument binds to this overload rather than the object one. The text
			// then lands in subtype and no data field is written.
			var dataBuilder =
				"{" +
				$"\"{_logTypeString}\":\"{logType}\"," +
				$"\"{_actionTypeString}\":\"{actionType}\"," +
				$"\"{_subTypeString}\":\"{dataJson}\"" +
				"}";

			// DeserializeObject only to check if object is good
			var o = JsonConvert.DeserializeObject(dataBuilder);
			if (o != null)
			{
				SiCLogger.LogWithLoggerName(_analyticsLogLevel, _analyticsLoggerName, dataBuilder);
			}
		}

		/// <summary>
		/// Logs an '{' with 'logtype', 'actiontype', 'subtype' and then 'data:dataJson'.
		/// </summary>
		/// <param name="logType">The 'logtype' we use in the log.</param>
		/// <param name="dataJson">The already serialized 'data' object.</param>
		public void LogToAnalytics(string logType, string actionType, string subType, string dataJson)
		{

			// dataJson is inserted unquoted and must already be valid JSON. A bare word fails the
			// parse check.
			var dataBuilder =
				"{" +
				$"\"{_logTypeString}\":\"{logType}\"," +
				$"\"{_actionTypeString}\":\"{actionType}\"," +
				$"\"{_subTypeString}\":\"{subType}\"," +
				$"\"{_dataString}\":{dataJson}" +
				"}";

			// DeserializeObject only to check if object is good
			var o = JsonConvert.DeserializeObject(dataBuilder);
			if (o != null)
			{
				SiCLogger.LogWithLoggerName(_analyticsLogLevel, _analyticsLoggerName, dataBuilder);
			}
		}
	}


	public class SiCAnalyticsLoggingHelperDictionaries
	{
		public SiCAnalyticsLoggingHelperDictionaries()
		{
		}

		/// <summary>
		/// Maps workflow actions to their analytics labels. Reading an unmapped value with the
		/// indexer throws KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<EWorkflowMessageMapLevel1, string> DictEWMML1ToString = new Dictionary<EWorkflowMessageMapLevel1, string>()
		{
			{ EWorkflowMessageMapLevel1.EWMML1_CloseCase, "close_case" },
			{ EWorkflowMessageMapLevel1.EWMML1_Save, "save" },
			{ EWorkflowMessageMapLevel1.EWMML1_SaveAs, "save_as" },
			{ EWorkflowMessageMapLevel1.EWMML1_Export, "export" },
			{ EWorkflowMessageMapLevel1.EWMML1_AdminPlugins, "admin_plugins" },
			{ EWorkflowMessageMapLevel1.EWMML1_Portal, "portal" },
			{ EWorkflowMessageMapLevel1.EWMML1_LicenseManagment, "license_managment" },
			{ EWorkflowMessageMapLevel1.EWMML1_Config, "config" },
			{ EWorkflowMessageMapLevel1.EWMML1_Help, "help" },

			{EWorkflowMessageMapLevel1.EWMML1_Quit, "quit" },
			{ EWorkflowMessageMapLevel1.EWMML1_AddJob, "add_job" },
			{ EWorkflowMessageMapLevel1.EWMML1_CloseActiveJob, "close_active_job" },
		};

		public static readonly Dictionary<EWorkflowMessageMapLevel2Administration, string> DictEWMML2AToString = new Dictionary<EWorkflowMessageMapLevel2Administration, string>()
		{
			{EWorkflowMessageMapLevel2Administration.EWMML2A_DataImport, "case_import" },
			{EWorkflowMessageMapLevel2Administration.EWMML2A_DataExport, "case_export" },
		};

	}
}
