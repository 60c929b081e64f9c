/*
 * Shows mill-related dialogs for one control: messages of three kinds arrive from the
 * SiCAPIMessageManager singleton or from PushMessage, and each kind is put into its own
 * SiCCommandQueue. The queue's ProcessCommand handler drops data whose keys do not match
 * ControlData.controlKey, then creates, updates or closes one of several child controls. A child
 * is shown by assigning it to HostedMillControl, which holds one element at a time, so the most
 * recently created or updated child is the visible one. The constructor builds the queues and
 * registers for messages; Close tears down every child and unregisters. ControlData must be
 * assigned before any message is processed, because the filters read it without a null check.
 */
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Base;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Mill
{
	public class SiCMillInstrumentationContainer : UserControl
	{
		/// <summary>
		/// Each child field is null until a Create action or info message builds it, and is reset
		/// to null by its Close method so that a later Create can build a fresh one.
		/// </summary>
		protected SiCMillInstrumentationControl instrumentsChangeControl;

		protected SiCMillBurSetSelectionControl burSetSelectionControl;

		protected SiCMillInfoProgressControl millInfoProgressControl;

		protected SiCMillInfoStatusControl millInfoStatusControl;

		protected SiCMillInfoDoNotLubricationControl millInfoDoNotLubricationControl;

		protected SiCMillUsedBursSelectionControl usedBurSelectionControl;

		private SiSMessageGUIControlData controlData = null;

		/// <summary>
		/// Each queue is tied to one message type, and each has its own ProcessCommand handler
		/// subscribed in the constructor.
		/// </summary>
		private SiCCommandQueue<SiSMessageGUIInstrumentsChangeData> messageQueueController = null;

		private SiCCommandQueue<SiSMessageGUINewMillSelectionListData> messageQueueNewMillSelectionList = null;

		private SiCCommandQueue<SiSNewMillInfoParams> messageQueueMillGuiProxyInfo = null;

		/// <summary>
		/// AffectsParentArrange and AffectsRender make WPF re-arrange the parent and redraw
		/// whenever a different child is hosted or the host is cleared.
		/// </summary>
		protected static readonly DependencyProperty HostedMillControlProperty = DependencyProperty.Register("HostedMillControl", typeof(UIElement), typeof(SiCMillInstrumentationContainer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, isAnimationProhibited: true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

		/// <summary>
		/// Holds the one child currently displayed; the Close methods set it to null only when the
		/// child being closed is the one shown, so closing a hidden child leaves the visible one in
		/// place.
		/// </summary>
		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("UIElement to be hosted")]
		protected UIElement HostedMillControl
		{
			get
			{
				return (UIElement)GetValue(HostedMillControlProperty);
			}
			set
			{
				SetValue(HostedMillControlProperty, value);
			}
		}

		/// <summary>
		/// Supplies controlKey, which every IsAcceptableData overload reads; it stays null until
		/// the owner assigns it.
		/// </summary>
		public SiSMessageGUIControlData ControlData
		{
			get
			{
				return controlData;
			}
			set
			{
				controlData = value;
			}
		}

		/// <summary>
		/// The queues are built and subscribed before RegisterMessages, because OnMessageArrived
		/// enqueues at once and a message delivered straight after registration would otherwise hit
		/// a null queue.
		/// </summary>
		public SiCMillInstrumentationContainer()
		{
			messageQueueController = new SiCCommandQueue<SiSMessageGUIInstrumentsChangeData>();
			messageQueueController.ProcessCommand += OnMessageQueueController_ProcessCommand;

			messageQueueNewMillSelectionList = new SiCCommandQueue<SiSMessageGUINewMillSelectionListData>();
			messageQueueNewMillSelectionList.ProcessCommand += OnMessageQueueNewMillSelectionList_ProcessCommand;

			messageQueueMillGuiProxyInfo = new SiCCommandQueue<SiSNewMillInfoParams>();
			messageQueueMillGuiProxyInfo.ProcessCommand += OnMessageQueueMillGuiProxyInfo_ProcessCommand;

			RegisterMessages();
		}

		/// <summary>
		/// Closes every child first and only then stops listening to the manager; PushMessage and
		/// the queues stay usable afterwards.
		/// </summary>
		public void Close()
		{
			CloseInstrumentsChangeControl();
			CloseBurSetSelectionControl();
			CloseUsedBurSelectionControl();
			CloseMillInfoControls();

			UnregisterMessages();
		}

		/// <summary>
		/// The host is cleared only if it shows this child. Errors from hiding it are swallowed,
		/// and the finally block still unregisters the child and nulls the field, so the child is
		/// released even when hiding fails.
		/// </summary>
		protected void CloseInstrumentsChangeControl()
		{
			if (instrumentsChangeControl != null)
			{
				try
				{
					if (HostedMillControl == instrumentsChangeControl)
						HostedMillControl = null;

					instrumentsChangeControl.Visibility = Visibility.Collapsed;
				}
				catch (Exception)
				{ }
				finally
				{
					try
					{
						instrumentsChangeControl.UnregisterMessages();
					}
					catch (Exception)
					{ }
					instrumentsChangeControl = null;
				}
			}
		}

		protected void CloseBurSetSelectionControl()
		{
			if (burSetSelectionControl != null)
			{
				try
				{
					if (HostedMillControl == burSetSelectionControl)
						HostedMillControl = null;

					burSetSelectionControl.Visibility = Visibility.Collapsed;
				}
				catch (Exception)
				{ }
				finally
				{
					try
					{
						burSetSelectionControl.UnregisterMessages();
					}
					catch (Exception)
					{ }
					burSetSelectionControl = null;
				}
			}
		}

		protected void CloseUsedBurSelectionControl()
		{
			if (usedBurSelectionControl != null)
			{
				try
				{
					if (HostedMillControl == usedBurSelectionControl)
						HostedMillControl = null;

					usedBurSelectionControl.Visibility = Visibility.Collapsed;
				}
				catch (Exception)
				{ }
				finally
				{
					try
					{
						usedBurSelectionControl.UnregisterMessages();
					}
					catch (Exception)
					{ }
					usedBurSelectionControl = null;
				}
			}
		}

		/// <summary>
		/// Closes the three info controls one after another, with the same pattern as the other
		/// Close methods. A failure in one does not stop the others. Used for Close and for an
		/// OFFLINE info message.
		/// </summary>
		protected void CloseMillInfoControls()
		{
			if (millInfoProgressControl != null)
			{
				try
				{
					if (HostedMillControl == millInfoProgressControl)
						HostedMillControl = null;

					millInfoProgressControl.Visibility = Visibility.Collapsed;
				}
				catch (Exception)
				{ }
				finally
				{
					try
					{
						millInfoProgressControl.UnregisterMessages();
					}
					catch (Exception)
					{ }
					millInfoProgressControl = null;
				}
			}

			if (millInfoStatusControl != null)
			{
				try
				{
					if (HostedMillControl == millInfoStatusControl)
						HostedMillControl = null;

					millInfoStatusControl.Visibility = Visibility.Collapsed;
				}
				catch (Exception)
				{ }
				finally
				{
					try
					{
						millInfoStatusControl.UnregisterMessages();
					}
					catch (Exception)
					{ }
					millInfoStatusControl = null;
				}
			}


			if (millInfoDoNotLubricationControl != null)
			{
				try
				{
					if (HostedMillControl == millInfoDoNotLubricationControl)
						HostedMillControl = null;

					millInfoDoNotLubricationControl.Visibility = Visibility.Collapsed;
				}
				catch (Exception)
				{ }
				finally
				{
					try
					{
						millInfoDoNotLubricationControl.UnregisterMessages();
					}
					catch (Exception)
					{ }
					millInfoDoNotLubricationControl = null;
				}
			}
		}

		/// <summary>
		/// Both strings are parsed as unsigned integers, and any parse failure returns false: an
		/// empty string, "-1" or a value above uint.MaxValue. A null string converts to 0 and is
		/// then rejected by the non-zero check. Example: "0042" and "42" both give 42, so the
		/// result is true; "0" and "0" give false.
		/// </summary>
		public static bool IsEquNumValidSerialID(string targetID1, string targetID2)
		{
			uint targetNum1;

			uint targetNum2;

			try
			{
				targetNum1 = Convert.ToUInt32(targetID1);

				targetNum2 = Convert.ToUInt32(targetID2);
			}
			catch (Exception)
			{
				return false;
			}

			if ((targetNum1 > 0) &&
				(targetNum1 == targetNum2))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Each handler is looked up by message class, and the delegate type decides which
		/// OnMessageArrived overload is bound.
		/// </summary>
		protected virtual void RegisterMessages()
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIInstrumentsChangeLevel3))
							.Register(new SiCAPIMessageHandler<SiSMessageGUIInstrumentsChangeData>.MsgDelegate(OnMessageArrived));

			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillSelectionListLevel3))
							.Register(new SiCAPIMessageHandler<SiSMessageGUINewMillSelectionListData>.MsgDelegate(OnMessageArrived));

			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillShowMillInfoLevel3))
							.Register(new SiCAPIMessageHandler<SiSNewMillInfoParams>.MsgDelegate(OnMessageArrived));
		}

		/// <summary>
		/// Passes new delegate instances bound to the same method and this instance; .NET delegates
		/// with the same target and method compare equal.
		/// </summary>
		protected virtual void UnregisterMessages()
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIInstrumentsChangeLevel3))
							.Unregister(new SiCAPIMessageHandler<SiSMessageGUIInstrumentsChangeData>.MsgDelegate(OnMessageArrived));

			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillSelectionListLevel3))
							.Unregister(new SiCAPIMessageHandler<SiSMessageGUINewMillSelectionListData>.MsgDelegate(OnMessageArrived));

			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillShowMillInfoLevel3))
							.Unregister(new SiCAPIMessageHandler<SiSNewMillInfoParams>.MsgDelegate(OnMessageArrived));
		}

		/// <summary>
		/// Lets callers inject an instruments-change message directly; it goes through the same
		/// queue and key filter as one from the manager.
		/// </summary>
		public void PushMessage(SiSMessageGUIInstrumentsChangeData data)
		{
			OnMessageArrived(data);
		}

		/// <summary>
		/// The three overloads only enqueue; filtering and UI work happen later in the matching
		/// ProcessCommand handler.
		/// </summary>
		protected void OnMessageArrived(SiSMessageGUIInstrumentsChangeData data)
		{
			messageQueueController.Enqueue(data);
		}

		protected void OnMessageArrived(SiSMessageGUINewMillSelectionListData data)
		{
			messageQueueNewMillSelectionList.Enqueue(data);
		}

		protected void OnMessageArrived(SiSNewMillInfoParams data)
		{
			messageQueueMillGuiProxyInfo.Enqueue(data);
		}

		/// <summary>
		/// Null data and data for another control are dropped silently before any child is touched.
		/// </summary>
		protected void OnMessageQueueController_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIInstrumentsChangeData> args)
		{
			SiSMessageGUIInstrumentsChangeData data = args.Data;

			if ((data == null) ||
				!IsAcceptableData(data))
			{
				return;
			}

			ProcessInstrumentsChangeCommand(data);
		}

		protected void OnMessageQueueMillGuiProxyInfo_ProcessCommand(object sender, SiCHandledEventArgs<SiSNewMillInfoParams> args)
		{
			SiSNewMillInfoParams data = args.Data;

			if ((data == null) ||
				!IsAcceptableData(data))
			{
				return;
			}

			ProcessProxyInfoCommand(data);
		}

		/// <summary>
		/// Plain and calibration targets go to the same processor, which picks the child subclass
		/// from the target; other targets are ignored.
		/// </summary>
		protected void OnMessageQueueNewMillSelectionList_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUINewMillSelectionListData> args)
		{
			SiSMessageGUINewMillSelectionListData data = args.Data;

			if ((data == null) ||
				!IsAcceptableData(data))
			{
				return;
			}

			switch (data.selectionListKey.GetTarget())
			{
				case SiENewMillSelectionTarget.BurSelectionSet:
				case SiENewMillSelectionTarget.BurSelectionCalib:
					ProcessSelectBurSetsCommand(data);
					break;

				case SiENewMillSelectionTarget.BurUsedSelection:
				case SiENewMillSelectionTarget.BurUsedSelectionCalib:
					ProcessSelectUsedBursCommand(data);
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Info types fall into groups: status steps, progress steps, the do-not-lubrication down
		/// request, and OFFLINE. The first message of a group creates its control and hosts it;
		/// later messages only replace MillInfoParams and do not re-host the control. Plain
		/// DO_NOT_LUBRICATION goes to the status control; only DOWN_REQUEST_DO_NOT_LUBRICATION
		/// builds the separate control. Unlisted values are ignored.
		/// </summary>
		protected void ProcessProxyInfoCommand(SiSNewMillInfoParams data)
		{
			switch (data.eInfo)
			{
				case ENewMillInfoType.WAITING_FOR_DOWN_ACK:
				case ENewMillInfoType.DOWN_ACK_READY:
				case ENewMillInfoType.STANDING_BY:
				case ENewMillInfoType.DOWN_REQUEST:
				case ENewMillInfoType.DOWN_LOWERING:
				case ENewMillInfoType.WAITING_FOR_ENGAGE:
				case ENewMillInfoType.OPTIC_INSPECTION:
				case ENewMillInfoType.START_READY:
				case ENewMillInfoType.STARTED:
				case ENewMillInfoType.ROCKING:
				case ENewMillInfoType.ENGAGED:
				case ENewMillInfoType.STANDING_BY_ROCKED:
				case ENewMillInfoType.STOP_REQUEST:
				case ENewMillInfoType.STOP_READY:
				case ENewMillInfoType.DO_NOT_LUBRICATION:
				case ENewMillInfoType.BUR_CHANGE_READY:
				case ENewMillInfoType.BUR_CHANGE_READY_TO_LOWERING:
				case ENewMillInfoType.BUR_CHANGE_LOWERING:
				case ENewMillInfoType.BUR_CHANGE_DONE:
				case ENewMillInfoType.UP_REQUEST:
				case ENewMillInfoType.UP_LIFTING:
				case ENewMillInfoType.CALIBRATION_READY:
				case ENewMillInfoType.CALIBRATION_STARTED:
				case ENewMillInfoType.CALIBRATION_FINISHED:
					if (millInfoStatusControl == null)
					{
						HostedMillControl = millInfoStatusControl = new SiCMillInfoStatusControl(data);
					}
					else
					{
						millInfoStatusControl.MillInfoParams = data;
					}
					break;

				case ENewMillInfoType.AIRMOTOR_CALIB:
				case ENewMillInfoType.INITIALIZATION:
				case ENewMillInfoType.SYNC_WAITING:
				case ENewMillInfoType.OTA_DOWNLOAD:
					// Example: INITIALIZATION arrives with no progress control, so one is built
					// and hosted; a later OTA_DOWNLOAD only updates that same instance.
					if (millInfoProgressControl == null)
					{
						HostedMillControl = millInfoProgressControl = new SiCMillInfoProgressControl(data);
					}
					else
					{
						millInfoProgressControl.MillInfoParams = data;
					}
					break;

				case ENewMillInfoType.DOWN_REQUEST_DO_NOT_LUBRICATION:
					if (millInfoDoNotLubricationControl == null)
					{
						HostedMillControl = millInfoDoNotLubricationControl = new SiCMillInfoDoNotLubricationControl(data);
					}
					else
					{
						millInfoDoNotLubricationControl.MillInfoParams = data;
					}
					break;

				// OFFLINE closes the status, progress and do-not-lubrication controls together;
				// the instrument and selection children are left open.
				case ENewMillInfoType.OFFLINE:
					CloseMillInfoControls();
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Create while a control already exists throws ArgumentException out of the ProcessCommand
		/// handler. Update before any Create is ignored. Update brings the control back into the
		/// host if another child has been shown since, then hands it the new data.
		/// </summary>
		protected void ProcessInstrumentsChangeCommand(SiSMessageGUIInstrumentsChangeData data)
		{
			switch (data.eMsgAction)
			{
				case SiEMessageAction.Create:
					if (instrumentsChangeControl != null)
					{
						// first, close other
						throw new ArgumentException();
					}

					if (instrumentsChangeControl == null)
					{
						HostedMillControl = instrumentsChangeControl = new SiCMillInstrumentationControl(data);
					}
					break;

				case SiEMessageAction.Update:
					if (instrumentsChangeControl != null)
					{
						if (HostedMillControl != instrumentsChangeControl)
							HostedMillControl = instrumentsChangeControl;

						instrumentsChangeControl.ChangeData = data;
					}
					break;

				case SiEMessageAction.Close:
					if (instrumentsChangeControl != null)
						CloseInstrumentsChangeControl();
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Create builds the instruments-change variant for BurSelectionSet and the calibration
		/// variant for BurSelectionCalib. The routing handler passes only these two targets, so the
		/// final throw fires only for other callers. Update and Close behave as in
		/// ProcessInstrumentsChangeCommand.
		/// </summary>
		protected void ProcessSelectBurSetsCommand(SiSMessageGUINewMillSelectionListData data)
		{
			switch (data.eMsgAction)
			{
				case SiEMessageAction.Create:
					if (burSetSelectionControl != null)
					{
						// first, close other
						throw new ArgumentException();
					}

					if (burSetSelectionControl == null)
					{
						if (data.selectionListKey.GetTarget() == SiENewMillSelectionTarget.BurSelectionSet)
						{
							burSetSelectionControl = new SiCMillInstrumentsChangeBurSetSelectionControl(data);
						}
						else if (data.selectionListKey.GetTarget() == SiENewMillSelectionTarget.BurSelectionCalib)
						{
							burSetSelectionControl = new SiCMillCalibrationBurSetSelectionControl(data);
						}
						else
						{
							throw new ArgumentException();
						}

						HostedMillControl = burSetSelectionControl;
					}
					break;

				case SiEMessageAction.Update:
					if (burSetSelectionControl != null)
					{
						if (HostedMillControl != burSetSelectionControl)
							HostedMillControl = burSetSelectionControl;

						burSetSelectionControl.SelectionData = data;
					}
					break;

				case SiEMessageAction.Close:
					CloseBurSetSelectionControl();
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Mirrors ProcessSelectBurSetsCommand for the used-burs child. BurUsedSelection builds the
		/// instruments-change variant and BurUsedSelectionCalib builds the calibration variant.
		/// </summary>
		protected void ProcessSelectUsedBursCommand(SiSMessageGUINewMillSelectionListData data)
		{
			switch (data.eMsgAction)
			{
				case SiEMessageAction.Create:
					if (usedBurSelectionControl != null)
					{
						// first, close other
						throw new ArgumentException();
					}

					if (usedBurSelectionControl == null)
					{
						if (data.selectionListKey.GetTarget() == SiENewMillSelectionTarget.BurUsedSelection)
						{
							usedBurSelectionControl = new SiCMillInstrumentsChangeUsedBursSelectionControl(data);
						}
						else if (data.selectionListKey.GetTarget() == SiENewMillSelectionTarget.BurUsedSelectionCalib)
						{
							usedBurSelectionControl = new SiCMillCalibrationUsedBursSelectionControl(data);
						}
						else
						{
							throw new ArgumentException();
						}

						HostedMillControl = usedBurSelectionControl;
					}
					break;

				case SiEMessageAction.Update:
					if (usedBurSelectionControl != null)
					{
						if (HostedMillControl != usedBurSelectionControl)
							HostedMillControl = usedBurSelectionControl;

						usedBurSelectionControl.SelectionData = data;
					}
					break;

				case SiEMessageAction.Close:
					CloseUsedBurSelectionControl();
					break;

				default:
					break;
			}

		}

		/// <summary>
		/// Three checks must all pass. First, the control target decides the context targets it
		/// accepts: a frame accepts only Calibration, an eyeframe only Bur, and a handpiece Both or
		/// Bur; any other control target is rejected. Second, the context kind must be the single
		/// kind tested here. Third, both IDs must parse to the same non-zero number. Example: a
		/// handpiece control with ID "7" accepts a Both context with ID "7" but rejects one with ID
		/// "8".
		/// </summary>
		protected virtual bool IsAcceptableKey(SiCControlKey controlKey, SiCNewMillContextKey contextKey)
		{
			switch (controlKey.GetTarget())
			{
				case SiEControlTarget.EvoCompassFrame:
					if (contextKey.GetTarget() != SiENewMillContextTarget.Calibration)
					{
						return false;
					}
					break;

				case SiEControlTarget.EvoCompassEyeframe:
					if (contextKey.GetTarget() != SiENewMillContextTarget.Bur)
					{
						return false;
					}
					break;

				case SiEControlTarget.EvoCompassHandpiece:
					if ((contextKey.GetTarget() != SiENewMillContextTarget.Both) &&
						(contextKey.GetTarget() != SiENewMillContextTarget.Bur))
					{
						return false;
					}
					break;

				default:
					return false;
			}

			if (contextKey.GetTargetKind() != SiENewMillContextTargetKind.Evvovik_Inslab_CC_Milling_Data_GetNewMillLinkUp)
			{
				return false;
			}

			if (IsEquNumValidSerialID(controlKey.GetTargetID(), contextKey.GetTargetID()) == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Here a frame accepts only the two calibration selection targets, and an eyeframe or
		/// handpiece accepts only the two non-calibration targets. Together with the routing, this
		/// means a frame only ever builds calibration selection children. The kind check and ID
		/// check then apply as in the other overload.
		/// </summary>
		protected virtual bool IsAcceptableKey(SiCControlKey controlKey, SiCNewMillSelectionListKey contextKey)
		{
			switch (controlKey.GetTarget())
			{
				case SiEControlTarget.EvoCompassFrame:
					if ((contextKey.GetTarget() != SiENewMillSelectionTarget.BurSelectionCalib) &&
						(contextKey.GetTarget() != SiENewMillSelectionTarget.BurUsedSelectionCalib))
					{
						return false;
					}
					break;

				case SiEControlTarget.EvoCompassEyeframe:
				case SiEControlTarget.EvoCompassHandpiece:
					if ((contextKey.GetTarget() != SiENewMillSelectionTarget.BurSelectionSet) &&
						(contextKey.GetTarget() != SiENewMillSelectionTarget.BurUsedSelection))
					{
						return false;
					}
					break;

				default:
					return false;
			}

			if (contextKey.GetTargetKind() != SiENewMillSelectionTargetKind.Evvovik_Inslab_CC_Milling_Data_GetNewMillLinkUp_BurIDSelectionList)
			{
				return false;
			}

			if (IsEquNumValidSerialID(controlKey.GetTargetID(), contextKey.GetTargetID()) == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Each overload picks the key field its message carries; the selection-list overload uses
		/// selectionListKey, so the other IsAcceptableKey overload applies to it.
		/// </summary>
		protected virtual bool IsAcceptableData(SiSMessageGUIInstrumentsChangeData data)
		{
			return IsAcceptableKey(ControlData.controlKey, data.keyContext);
		}

		protected virtual bool IsAcceptableData(SiSNewMillInfoParams data)
		{
			return IsAcceptableKey(ControlData.controlKey, data.keyContext);
		}

		protected virtual bool IsAcceptableData(SiSMessageGUINewMillSelectionListData data)
		{
			return IsAcceptableKey(ControlData.controlKey, data.selectionListKey);
		}

		private void OnUnloaded(object sender, RoutedEventArgs args)
		{
		}
	}
}
