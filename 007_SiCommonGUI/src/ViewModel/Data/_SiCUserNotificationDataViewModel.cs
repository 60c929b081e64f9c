/*
 * Abstract view model that holds one SiSUserNotificationData as bindable properties: the
 * notification's enum kinds, target and call identifiers, tooltip, timeout, result, thread number
 * and confirm flag. It derives from SiCGeneralModelBasedViewModel rather than the list base used
 * by the tooth view models, but follows the same pattern. It has change-checked setters and an
 * empty Initialize hook that SiCUserNotificationDataViewModel calls from its constructor. OnUpdate
 * is the single entry point for new data.
 */
using FenraNo.SelectionList;

using VelleVan.Consts;

using System;

namespace SiCommonGUI.ViewModel.Data
{
	public abstract class _SiCUserNotificationDataViewModel : SiCGeneralModelBasedViewModel<SiSUserNotificationData>
	{
		private EUserNotificationSubsystem _subsystem;
		public virtual EUserNotificationSubsystem Subsystem
		{
			get
			{
				return _subsystem;
			}
			set
			{
				if (_subsystem != value)
				{
					_subsystem = value;
					OnPropertyChanged("Subsystem");
				}
			}
		}

		private EUserNotificationType _type;
		public virtual EUserNotificationType Type
		{
			get
			{
				return _type;
			}
			set
			{
				if (_type != value)
				{
					_type = value;
					OnPropertyChanged("Type");
				}
			}
		}

		private EUserNotificationAction _action;
		public virtual EUserNotificationAction Action
		{
			get
			{
				return _action;
			}
			set
			{
				if (_action != value)
				{
					_action = value;
					OnPropertyChanged("Action");
				}
			}
		}

		private EUserNotificationFlags _flags;
		public virtual EUserNotificationFlags Flags
		{
			get
			{
				return _flags;
			}
			set
			{
				if (_flags != value)
				{
					_flags = value;
					OnPropertyChanged("Flags");
				}
			}
		}

		private EUserNotificationTargetArea _targetArea;
		public virtual EUserNotificationTargetArea TargetArea
		{
			get
			{
				return _targetArea;
			}
			set
			{
				if (_targetArea != value)
				{
					_targetArea = value;
					OnPropertyChanged("TargetArea");
				}
			}
		}

		private EUserNotificationSound _sound;
		public virtual EUserNotificationSound Sound
		{
			get
			{
				return _sound;
			}
			set
			{
				if (_sound != value)
				{
					_sound = value;
					OnPropertyChanged("Sound");
				}
			}
		}

		private string _targetID;
		public virtual string TargetID
		{
			get
			{
				return _targetID;
			}
			set
			{
				if (_targetID != value)
				{
					_targetID = value;
					OnPropertyChanged("TargetID");
				}
			}
		}

		private string _callGUID;
		public virtual string CallGUID
		{
			get
			{
				return _callGUID;
			}
			set
			{
				if (_callGUID != value)
				{
					_callGUID = value;
					OnPropertyChanged("CallGUID");
				}
			}
		}

		private string _confirmTooltip;
		public virtual string ConfirmTooltip
		{
			get
			{
				return _confirmTooltip;
			}
			set
			{
				if (_confirmTooltip != value)
				{
					_confirmTooltip = value;
					OnPropertyChanged("ConfirmTooltip");
				}
			}
		}

		/// <summary>
		/// Holds the raw unsigned number from the data. No unit conversion happens and no timer
		/// starts here.
		/// </summary>
		private uint _autoConfirmTimeout;
		public virtual uint AutoConfirmTimeout
		{
			get
			{
				return _autoConfirmTimeout;
			}
			set
			{
				if (_autoConfirmTimeout != value)
				{
					_autoConfirmTimeout = value;
					OnPropertyChanged("AutoConfirmTimeout");
				}
			}
		}

		private EUserNotificationResult _result;
		public virtual EUserNotificationResult Result
		{
			get
			{
				return _result;
			}
			set
			{
				if (_result != value)
				{
					_result = value;
					OnPropertyChanged("Result");
				}
			}
		}

		private uint _threadID;
		public virtual uint ThreadID
		{
			get
			{
				return _threadID;
			}
			set
			{
				if (_threadID != value)
				{
					_threadID = value;
					OnPropertyChanged("ThreadID");
				}
			}
		}

		private string _notificationID;
		public virtual string NotificationID
		{
			get
			{
				return _notificationID;
			}
			set
			{
				if (_notificationID != value)
				{
					_notificationID = value;
					OnPropertyChanged("NotificationID");
				}
			}
		}

		private bool _confirmDisabled;
		public virtual bool ConfirmDisabled
		{
			get
			{
				return _confirmDisabled;
			}
			set
			{
				if (_confirmDisabled != value)
				{
					_confirmDisabled = value;
					OnPropertyChanged("ConfirmDisabled");
				}
			}
		}

		protected virtual void Initialize()
		{
		}

		/// <summary>
		/// Enums, the timeout, the result, the thread number and ConfirmDisabled are always
		/// overwritten. The four strings are skipped when null or matched by
		/// SiSStringTemplates.IsIgnore, keeping their previous value. Unlike the tooth models'
		/// flags, the confirm flag is a plain bool, so it always takes the incoming value, false
		/// included.
		/// </summary>
		protected override void OnUpdate(SiSUserNotificationData updateInfo)
		{
			Subsystem = updateInfo.eSubsystem;
			Type = updateInfo.eType;
			Action = updateInfo.eAction;
			Flags = updateInfo.eFlags;
			TargetArea = updateInfo.eTargetArea;
			Sound = updateInfo.eSound;
			if (updateInfo.sTargetID != null && !SiSStringTemplates.IsIgnore(updateInfo.sTargetID)){TargetID = updateInfo.sTargetID;}
			// For example, an update carrying a null sCallGUID after one that carried a value
			// leaves CallGUID at the earlier value.
			if (updateInfo.sCallGUID != null && !SiSStringTemplates.IsIgnore(updateInfo.sCallGUID)){CallGUID = updateInfo.sCallGUID;}
			if (updateInfo.sConfirmTooltip != null && !SiSStringTemplates.IsIgnore(updateInfo.sConfirmTooltip)){ConfirmTooltip = updateInfo.sConfirmTooltip;}
			AutoConfirmTimeout = updateInfo.uiAutoConfirmTimeout;
			// Result is overwritten on each update like the other enums, so the data's value
			// replaces any result set directly on this view model.
			Result = updateInfo.eResult;
			ThreadID = updateInfo.uiThreadID;
			if (updateInfo.sNotificationID != null && !SiSStringTemplates.IsIgnore(updateInfo.sNotificationID)){NotificationID = updateInfo.sNotificationID;}
			ConfirmDisabled = updateInfo.bConfirmDisabled;
			// Runs the base update last, once every property above holds the new data.
			base.OnUpdate(updateInfo);
		}
	}
}
