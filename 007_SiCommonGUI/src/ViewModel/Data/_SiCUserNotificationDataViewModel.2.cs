/*
 * Projects each SiSUserNotificationData update onto bindable notification properties: subsystem,
 * type, action, flags, target area, sound, target and call identifiers, confirm tooltip,
 * auto-confirm timeout, result, thread ID and notification ID. Unlike the other data view models
 * here, it derives from SiCGeneralModelBasedViewModel rather than the list base. OnUpdate copies
 * the enum and uint fields on every update and guards the four strings against null and
 * ignore-marked values. It then calls the base implementation last.
 */
namespace SiCommonGUI.ViewModel.Data
{
    using VelleVan.Consts;

    using System;
    using System.Windows;

    public abstract class _SiCUserNotificationDataViewModel: SiCGeneralModelBasedViewModel<SiSUserNotificationData>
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
				// Flags is compared as a whole value, so a change in any single bit raises one
				// PropertyChanged for Flags.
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
					// Zero is stored like any other timeout; this class gives it no special
					// meaning.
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

		protected virtual void Initialize()
		{

		}

		protected override void OnUpdate(SiSUserNotificationData updateInfo)
		{

			// Enum fields are written on every update, and the setter guard keeps unchanged ones
			// from raising notifications; for example, resending the same Type raises nothing.
			Subsystem = updateInfo.eSubsystem;

			Type = updateInfo.eType;

			Action = updateInfo.eAction;

			Flags = updateInfo.eFlags;

			TargetArea = updateInfo.eTargetArea;

			Sound = updateInfo.eSound;

			// Null or ignore-marked strings keep their previous values, so an update that only
			// changes Result does not erase TargetID, CallGUID, ConfirmTooltip or NotificationID.
			if (updateInfo.sTargetID != null && !SiSStringTemplates.IsIgnore(updateInfo.sTargetID))
			{
				TargetID = updateInfo.sTargetID;
			}
			if (updateInfo.sCallGUID != null && !SiSStringTemplates.IsIgnore(updateInfo.sCallGUID))
			{
				CallGUID = updateInfo.sCallGUID;
			}
			if (updateInfo.sConfirmTooltip != null && !SiSStringTemplates.IsIgnore(updateInfo.sConfirmTooltip))
			{
				ConfirmTooltip = updateInfo.sConfirmTooltip;
			}

			// The timeout and ThreadID are copied unconditionally, so an update carrying zero
			// overwrites an earlier nonzero value.
			AutoConfirmTimeout = updateInfo.uiAutoConfirmTimeout;

			// Result is overwritten on every update.
			Result = updateInfo.eResult;

			ThreadID = updateInfo.uiThreadID;
			if (updateInfo.sNotificationID != null && !SiSStringTemplates.IsIgnore(updateInfo.sNotificationID))
			{
				NotificationID = updateInfo.sNotificationID;
			}

			// This is called after all assignments, so the base sees the notification properties
			// already updated.
			base.OnUpdate(updateInfo);
		}
	}
}
