/*
 * Shows up to two mill bur sets as choices and sends the operator's choice back as a response
 * message. Assigning SelectionData runs RefreshBySelectionData. On create or close it first resets
 * every bound display property, then copies each listed bur set into the set-1 or set-2 properties
 * by its m_eBurSet value, picks the single or multi visibility group from the list type, and
 * recreates the step menu. The routed click handlers and the nested StepMenu adapter's SendRespond
 * all build their reply with PrepareResponse and post it. PrepareResponse reads back the checked
 * and visibility properties the refresh wrote, plus the burSet1Data and burSet2Data it cached.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.StepMenu;

namespace SiCommonGUI.Controls.Mill
{
	/// <summary>
	/// Step-menu control for bur-set selection. Its whole state comes from one
	/// SiSMessageGUINewMillSelectionListData and a set of dependency properties that the view binds
	/// to. Set 1 is filled from the entry tagged MILL_BURSET_LEFT and set 2 from the entry tagged
	/// MILL_BURSET_RIGHT.
	/// </summary>
	public class SiCMillBurSetSelectionControl : SiCMillConfigurationStepMenuControl
	{
		/// <summary>
		/// Step-menu adapter tied to one control instance. It builds the menu from the control's
		/// current selection data and answers menu button presses with the control's current
		/// selection.
		/// </summary>
		private class StepMenu : SiCMillConfigurationStepMenuAdapter
		{
			/// <summary>
			/// Owning control. It is read on every menu build and every button response, so the
			/// adapter shows whatever SelectionData holds at that moment.
			/// </summary>
			private SiCMillBurSetSelectionControl _ctrl;

			public StepMenu(SiCMillBurSetSelectionControl ctrl)
			{
				_ctrl = ctrl;
			}

			/// <summary>
			/// Builds or updates the menu items. It appends a status-message item first and applies
			/// per-button overrides only when the menu is created. Then it hands the list to the
			/// base adapter, so the base sees the status item already in place.
			/// </summary>
			protected override void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction)
			{
				List<SiSMenuItem> items = menu.items;
				SiSMenuItem statusItem = new SiSMenuItem
				{
					eMenuItemFunction = SiEMenuItemFunction.MENU_ITEM_FUNCTION_STATUS_MESSAGE
				};
				// The status item carries the same action as the menu pass. On create it adds the
				// item, and on later passes it updates it with the current sStatusMessage.
				statusItem.eMsgAction = itemAction;
				statusItem.sData = _ctrl.SelectionData.sStatusMessage;
				items.Add(statusItem);
				// Button visibility and enabled overrides are applied only while creating the
				// menu. Changes to aSelectionListButtons made through a later update pass are not
				// picked up here.
				if (itemAction == SiEMessageAction.MSG_ACTION_CREATE)
				{
					// Each button entry is matched to a menu button by its eButtonType. Two
					// entries with the same type both act on the same menu button, and the later
					// one wins.
					foreach (SiSNewMillSelectionListButton button in _ctrl.selectionData.aSelectionListButtons)
					{
						SiCStepMenuAdapter.StepMenuInternalButton menuButton = GetButton(button.eButtonType);
						// A null isVisible or isEnabled leaves the menu button's current state as
						// it is. Only an explicit true or false changes it.
						if (button.isVisible.HasValue)
						{
							menuButton.IsVisible = button.isVisible.Value;
						}
						if (button.isEnabled.HasValue)
						{
							menuButton.IsEnabled = button.isEnabled.Value;
						}
					}
				}
				// The base implementation runs last, after the status item and button states have
				// been prepared.
				base.CreateAndUpdateMenuOverride(menu, itemAction);
			}

			/// <summary>
			/// Answers a menu button press by posting a level-3 selection-list response. The
			/// response carries that button type and the bur sets checked right now in the control.
			/// </summary>
			protected override void SendRespond(SiENewMillSelectionListButtonType buttonType)
			{
				new SiCAPIMessageGUINewMillSelectionListResponseLevel3(_ctrl.PrepareResponse(buttonType)).Post();
			}

			/// <summary>
			/// Builds a menu key for the bur-set selection target as a step menu. The key text
			/// joins the adapter's type name and hash code with '#', for example
			/// "StepMenu#12345678", which tells this instance's menu apart from others of the same
			/// target.
			/// </summary>
			protected override SiCMenuKey CreateMenuKey()
			{
				return new SiCMenuKey(SiEMenuTarget.MENU_TARGET_MILL_BURSET_SELECTION, SiEMenuTargetKind.MENU_TARGET_KIND_STEP_MENU, $"{GetType().Name}#{GetHashCode()}");
			}
		}

		/// <summary>
		/// Every dependency property below uses the same metadata. It has a default value, marks
		/// the parent arrange and rendering as affected, has no change or coerce callbacks,
		/// prohibits animation, and sets bindings to update their source on each property change.
		/// Text properties default to an empty string.
		/// </summary>
		protected static readonly DependencyProperty TitleMessageTextProperty = DependencyProperty.Register("TitleMessageText", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty StatusMessageTextProperty = DependencyProperty.Register("StatusMessageText", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet1NameProperty = DependencyProperty.Register("BurSet1Name", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet2NameProperty = DependencyProperty.Register("BurSet2Name", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet1LeftNameProperty = DependencyProperty.Register("BurSet1LeftName", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet2LeftNameProperty = DependencyProperty.Register("BurSet2LeftName", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet1FitnessProperty = DependencyProperty.Register("BurSet1Fitness", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet2FitnessProperty = DependencyProperty.Register("BurSet2Fitness", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet1RightNameProperty = DependencyProperty.Register("BurSet1RightName", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet2RightNameProperty = DependencyProperty.Register("BurSet2RightName", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet1MilledUnitsRightProperty = DependencyProperty.Register("BurSet1MilledUnitsRight", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet2MilledUnitsRightProperty = DependencyProperty.Register("BurSet2MilledUnitsRight", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		/// <summary>
		/// Visibility properties default to Hidden, so a bur set or button takes layout space but
		/// stays invisible until a refresh sets it.
		/// </summary>
		protected static readonly DependencyProperty BurSet1VisibilityProperty = DependencyProperty.Register("BurSet1Visibility", typeof(Visibility), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet1SingleVisibilityProperty = DependencyProperty.Register("BurSet1SingleVisibility", typeof(Visibility), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet1MultiVisibilityProperty = DependencyProperty.Register("BurSet1MultiVisibility", typeof(Visibility), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet2VisibilityProperty = DependencyProperty.Register("BurSet2Visibility", typeof(Visibility), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet2SingleVisibilityProperty = DependencyProperty.Register("BurSet2SingleVisibility", typeof(Visibility), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty BurSet2MultiVisibilityProperty = DependencyProperty.Register("BurSet2MultiVisibility", typeof(Visibility), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		/// <summary>
		/// Enabled and checked flags of the bur sets default to false, so nothing is selectable or
		/// selected before the first refresh.
		/// </summary>
		protected static readonly DependencyProperty IsBurSet1EnabledProperty = DependencyProperty.Register("IsBurSet1Enabled", typeof(bool), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty IsBurSet2EnabledProperty = DependencyProperty.Register("IsBurSet2Enabled", typeof(bool), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty IsBurSet1MultiCheckedProperty = DependencyProperty.Register("IsBurSet1MultiChecked", typeof(bool), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty IsBurSet1SingleCheckedProperty = DependencyProperty.Register("IsBurSet1SingleChecked", typeof(bool), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty IsBurSet2MultiCheckedProperty = DependencyProperty.Register("IsBurSet2MultiChecked", typeof(bool), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty IsBurSet2SingleCheckedProperty = DependencyProperty.Register("IsBurSet2SingleChecked", typeof(bool), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty StartBtnVisibilityProperty = DependencyProperty.Register("StartBtnVisibility", typeof(Visibility), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty StopBtnVisibilityProperty = DependencyProperty.Register("StopBtnVisibility", typeof(Visibility), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		/// <summary>
		/// The start and stop buttons default to enabled, unlike the bur-set flags.
		/// </summary>
		protected static readonly DependencyProperty IsStartBtnEnabledProperty = DependencyProperty.Register("IsStartBtnEnabled", typeof(bool), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty IsStopBtnEnabledProperty = DependencyProperty.Register("IsStopBtnEnabled", typeof(bool), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty StartBtnTextProperty = DependencyProperty.Register("StartBtnText", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty StopBtnTextProperty = DependencyProperty.Register("StopBtnText", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty LeftBurSetCounterProperty = DependencyProperty.Register("LeftBurSetCounter", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty RightBurSetCounterProperty = DependencyProperty.Register("RightBurSetCounter", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty LeftBurSetCounter2Property = DependencyProperty.Register("LeftBurSetCounter2", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		protected static readonly DependencyProperty RightBurSetCounter2Property = DependencyProperty.Register("RightBurSetCounter2", typeof(string), typeof(SiCMillBurSetSelectionControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

		/// <summary>
		/// Button data used by the start and stop click handlers. While they are null, those
		/// handlers post nothing, and RefreshBySelectionData sets both back to null on create or
		/// close.
		/// </summary>
		protected SiSNewMillSelectionListButton startBtnData;

		protected SiSNewMillSelectionListButton stopBtnData;

		/// <summary>
		/// Last bur-set entry copied from the selection data for each slot. PrepareResponse takes
		/// the reported bur-set value from these, and it reports MILL_BURSET_NONE while a slot is
		/// null.
		/// </summary>
		protected SiSNewMillSelectBurSets burSet1Data;

		protected SiSNewMillSelectBurSets burSet2Data;

		/// <summary>
		/// The Category and Description attributes only label the properties in designers and
		/// property grids. Each wrapper just reads or writes its dependency property.
		/// </summary>
		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Title")]
		protected string TitleMessageText
		{
			get
			{
				return (string)GetValue(TitleMessageTextProperty);
			}
			set
			{
				SetValue(TitleMessageTextProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Status message")]
		protected string StatusMessageText
		{
			get
			{
				return (string)GetValue(StatusMessageTextProperty);
			}
			set
			{
				SetValue(StatusMessageTextProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Name of bur set #1")]
		protected string BurSet1Name
		{
			get
			{
				return (string)GetValue(BurSet1NameProperty);
			}
			set
			{
				SetValue(BurSet1NameProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Name of bur set #2")]
		protected string BurSet2Name
		{
			get
			{
				return (string)GetValue(BurSet2NameProperty);
			}
			set
			{
				SetValue(BurSet2NameProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Name of bur in set #1 left")]
		protected string BurSet1LeftName
		{
			get
			{
				return (string)GetValue(BurSet1LeftNameProperty);
			}
			set
			{
				SetValue(BurSet1LeftNameProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Name of bur in set #2 left")]
		protected string BurSet2LeftName
		{
			get
			{
				return (string)GetValue(BurSet2LeftNameProperty);
			}
			set
			{
				SetValue(BurSet2LeftNameProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Fitness in set #1")]
		protected string BurSet1Fitness
		{
			get
			{
				return (string)GetValue(BurSet1FitnessProperty);
			}
			set
			{
				SetValue(BurSet1FitnessProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Fitness in set #2")]
		protected string BurSet2Fitness
		{
			get
			{
				return (string)GetValue(BurSet2FitnessProperty);
			}
			set
			{
				SetValue(BurSet2FitnessProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Name of bur in set #1 right")]
		protected string BurSet1RightName
		{
			get
			{
				return (string)GetValue(BurSet1RightNameProperty);
			}
			set
			{
				SetValue(BurSet1RightNameProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Name of bur in set #2 right")]
		protected string BurSet2RightName
		{
			get
			{
				return (string)GetValue(BurSet2RightNameProperty);
			}
			set
			{
				SetValue(BurSet2RightNameProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("milled units in set #1 right")]
		protected string BurSet1MilledUnitsRight
		{
			get
			{
				return (string)GetValue(BurSet1MilledUnitsRightProperty);
			}
			set
			{
				SetValue(BurSet1MilledUnitsRightProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("milled units in set #2 right")]
		protected string BurSet2MilledUnitsRight
		{
			get
			{
				return (string)GetValue(BurSet2MilledUnitsRightProperty);
			}
			set
			{
				SetValue(BurSet2MilledUnitsRightProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Bur set #1 visibility")]
		protected Visibility BurSet1Visibility
		{
			get
			{
				return (Visibility)GetValue(BurSet1VisibilityProperty);
			}
			set
			{
				SetValue(BurSet1VisibilityProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Bur set #1 single visibility")]
		protected Visibility BurSet1SingleVisibility
		{
			get
			{
				return (Visibility)GetValue(BurSet1SingleVisibilityProperty);
			}
			set
			{
				SetValue(BurSet1SingleVisibilityProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Bur set #1 multi visibility")]
		protected Visibility BurSet1MultiVisibility
		{
			get
			{
				return (Visibility)GetValue(BurSet1MultiVisibilityProperty);
			}
			set
			{
				SetValue(BurSet1MultiVisibilityProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Bur set #2 visibility")]
		protected Visibility BurSet2Visibility
		{
			get
			{
				return (Visibility)GetValue(BurSet2VisibilityProperty);
			}
			set
			{
				SetValue(BurSet2VisibilityProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Bur set #2 single visibility")]
		protected Visibility BurSet2SingleVisibility
		{
			get
			{
				return (Visibility)GetValue(BurSet2SingleVisibilityProperty);
			}
			set
			{
				SetValue(BurSet2SingleVisibilityProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Bur set #2 multi visibility")]
		protected Visibility BurSet2MultiVisibility
		{
			get
			{
				return (Visibility)GetValue(BurSet2MultiVisibilityProperty);
			}
			set
			{
				SetValue(BurSet2MultiVisibilityProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Is bur set #1 enabled")]
		protected bool IsBurSet1Enabled
		{
			get
			{
				return (bool)GetValue(IsBurSet1EnabledProperty);
			}
			set
			{
				SetValue(IsBurSet1EnabledProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Is bur set #2 enabled")]
		protected bool IsBurSet2Enabled
		{
			get
			{
				return (bool)GetValue(IsBurSet2EnabledProperty);
			}
			set
			{
				SetValue(IsBurSet2EnabledProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Is bur set #1 multi checked")]
		protected bool IsBurSet1MultiChecked
		{
			get
			{
				return (bool)GetValue(IsBurSet1MultiCheckedProperty);
			}
			set
			{
				SetValue(IsBurSet1MultiCheckedProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Is bur set #1 single checked")]
		protected bool IsBurSet1SingleChecked
		{
			get
			{
				return (bool)GetValue(IsBurSet1SingleCheckedProperty);
			}
			set
			{
				SetValue(IsBurSet1SingleCheckedProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Is bur set #2 multi checked")]
		protected bool IsBurSet2MultiChecked
		{
			get
			{
				return (bool)GetValue(IsBurSet2MultiCheckedProperty);
			}
			set
			{
				SetValue(IsBurSet2MultiCheckedProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Is bur set #2 single checked")]
		protected bool IsBurSet2SingleChecked
		{
			get
			{
				return (bool)GetValue(IsBurSet2SingleCheckedProperty);
			}
			set
			{
				SetValue(IsBurSet2SingleCheckedProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Start button visiblity")]
		protected Visibility StartBtnVisibility
		{
			get
			{
				return (Visibility)GetValue(StartBtnVisibilityProperty);
			}
			set
			{
				SetValue(StartBtnVisibilityProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Stop button visiblity")]
		protected Visibility StopBtnVisibility
		{
			get
			{
				return (Visibility)GetValue(StopBtnVisibilityProperty);
			}
			set
			{
				SetValue(StopBtnVisibilityProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Is start button enabled")]
		protected bool IsStartBtnEnabled
		{
			get
			{
				return (bool)GetValue(IsStartBtnEnabledProperty);
			}
			set
			{
				SetValue(IsStartBtnEnabledProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Is stop button enabled")]
		protected bool IsStopBtnEnabled
		{
			get
			{
				return (bool)GetValue(IsStopBtnEnabledProperty);
			}
			set
			{
				SetValue(IsStopBtnEnabledProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Start Button Text")]
		protected string StartBtnText
		{
			get
			{
				return (string)GetValue(StartBtnTextProperty);
			}
			set
			{
				SetValue(StartBtnTextProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Stop Button Text")]
		protected string StopBtnText
		{
			get
			{
				return (string)GetValue(StopBtnTextProperty);
			}
			set
			{
				SetValue(StopBtnTextProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Left BurSet Counter")]
		protected string LeftBurSetCounter
		{
			get
			{
				return (string)GetValue(LeftBurSetCounterProperty);
			}
			set
			{
				SetValue(LeftBurSetCounterProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Right BurSet Counter")]
		protected string RightBurSetCounter
		{
			get
			{
				return (string)GetValue(RightBurSetCounterProperty);
			}
			set
			{
				SetValue(RightBurSetCounterProperty, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Left BurSet Counter 2")]
		protected string LeftBurSetCounter2
		{
			get
			{
				return (string)GetValue(LeftBurSetCounter2Property);
			}
			set
			{
				SetValue(LeftBurSetCounter2Property, value);
			}
		}

		[System.ComponentModel.Category("Content")]
		[System.ComponentModel.Description("Right BurSet Counter")]
		protected string RightBurSetCounter2
		{
			get
			{
				return (string)GetValue(RightBurSetCounter2Property);
			}
			set
			{
				SetValue(RightBurSetCounter2Property, value);
			}
		}

		/// <summary>
		/// Starts with an empty data object, so the nested adapter and PrepareResponse can read it
		/// before any data is assigned.
		/// </summary>
		protected SiSMessageGUINewMillSelectionListData selectionData = new SiSMessageGUINewMillSelectionListData();

		/// <summary>
		/// Assigning this property is the only shown way to refresh the display. Changing fields of
		/// the current object in place shows nothing until the object is assigned again.
		/// </summary>
		public SiSMessageGUINewMillSelectionListData SelectionData
		{
			get
			{
				return selectionData;
			}
			set
			{
				// The new value must not be null, because the refresh that follows reads its
				// eMsgAction at once.
				selectionData = value;
				RefreshBySelectionData();
			}
		}

		/// <summary>
		/// Calls RegisterMessages during construction. OnUnloaded calls the matching
		/// UnregisterMessages.
		/// </summary>
		public SiCMillBurSetSelectionControl()
		{
			RegisterMessages();
		}

		/// <summary>
		/// Moves selectionData into the bound properties. Create and close start from a full reset.
		/// Close then clears the title and status and stops there. Any other action keeps current
		/// values and only overwrites what the data lists, so a bur set missing from an update
		/// keeps its previous display.
		/// </summary>
		protected void RefreshBySelectionData()
		{
			// Create and close both reset every display property and the cached button and bur-set
			// data. This keeps anything from an earlier selection list from showing through.
			if (selectionData.eMsgAction == SiEMessageAction.MSG_ACTION_CREATE || selectionData.eMsgAction == SiEMessageAction.MSG_ACTION_CLOSE)
			{
				// Chained assignments set several properties to one value, and the local variables
				// only carry that chain. After this block, each set and its single and multi
				// groups are Hidden, and all names are empty.
				Visibility visibility = (BurSet1Visibility = Visibility.Hidden);
				Visibility hiddenVisibility = (BurSet1SingleVisibility = (BurSet1MultiVisibility = visibility));
				IsBurSet1Enabled = false;
				string emptyText = (BurSet1LeftName = (BurSet1Name = ""));
				IsBurSet1SingleChecked = (IsBurSet1MultiChecked = false);
				visibility = (BurSet2Visibility = Visibility.Hidden);
				hiddenVisibility = (BurSet2SingleVisibility = (BurSet2MultiVisibility = visibility));
				IsBurSet2Enabled = false;
				emptyText = (BurSet2LeftName = (BurSet2RightName = ""));
				string text = (BurSet2Name = "");
				IsBurSet2SingleChecked = (IsBurSet2MultiChecked = false);
				// Resets both counter pairs for set 1 and set 2 to empty text.
				text = (RightBurSetCounter = (LeftBurSetCounter = ""));
				text = (RightBurSetCounter2 = (LeftBurSetCounter2 = ""));
				// Hides both start and stop buttons and clears the cached start and stop data.
				// Their clicks then post nothing until that data is set again.
				visibility = (StopBtnVisibility = Visibility.Hidden);
				hiddenVisibility = (StartBtnVisibility = visibility);
				IsStartBtnEnabled = false;
				IsStartBtnEnabled = false;
				startBtnData = (stopBtnData = null);
				burSet1Data = (burSet2Data = null);
				text = (StopBtnText = "");
				text = (StartBtnText = "");
			}
			// Close ends here with empty title and status and does not recreate the step menu.
			if (selectionData.eMsgAction == SiEMessageAction.MSG_ACTION_CLOSE)
			{
				string text = (StatusMessageText = "");
				TitleMessageText = text;
				return;
			}
			// Title and status are copied on every non-close refresh, including create.
			TitleMessageText = selectionData.sTitle;
			StatusMessageText = selectionData.sStatusMessage;
			// Each list entry is routed by its m_eBurSet. An entry tagged neither left nor right
			// is ignored. If two entries share a tag, the later one overwrites the earlier one's
			// values and cached data.
			foreach (SiSNewMillSelectBurSets aSelectBurSets in selectionData.aSelectBurSetsList)
			{
				switch (aSelectBurSets.m_eBurSet)
				{
				case SiENewMillBurSet.MILL_BURSET_LEFT:
					burSet1Data = aSelectBurSets;
					// A nullable flag counts as true only when it has a value and that value is
					// true, so null and false both give false. The single and multi checked flags
					// get the same value, which keeps both view groups in step.
					IsBurSet1SingleChecked = (IsBurSet1MultiChecked = aSelectBurSets.isSelected.GetValueOrDefault() == true && aSelectBurSets.isSelected.HasValue);
					IsBurSet1Enabled = aSelectBurSets.isEnabled.GetValueOrDefault() == true && aSelectBurSets.isEnabled.HasValue;
					BurSet1Name = aSelectBurSets.m_sBurSetName;
					// The left and right bur values are shown through ToString, whatever their
					// type is.
					BurSet1LeftName = aSelectBurSets.m_sLeftBur.ToString();
					BurSet1RightName = aSelectBurSets.m_sRightBur.ToString();
					// The left fitness is shown in brackets, for example m_uiFitnessLeft = 87
					// gives "[87 %]".
					BurSet1Fitness = $"[{aSelectBurSets.m_uiFitnessLeft} %]";
					// This property is filled from m_uiFitnessRight in the same bracketed form,
					// for example 42 gives "[42 %]".
					BurSet1MilledUnitsRight = $"[{aSelectBurSets.m_uiFitnessRight} %]";
					// A set that is not explicitly visible becomes Collapsed, taking no layout
					// space. The reset uses Hidden instead, so a set missing from the list keeps
					// its space.
					BurSet1Visibility = ((aSelectBurSets.isVisible.GetValueOrDefault() == true && aSelectBurSets.isVisible.HasValue) ? Visibility.Visible : Visibility.Collapsed);
					// The counters repeat the same two numbers without brackets, for example 87
					// and 42 give "87 %" and "42 %".
					LeftBurSetCounter = $"{aSelectBurSets.m_uiFitnessLeft} %";
					RightBurSetCounter = $"{aSelectBurSets.m_uiFitnessRight} %";
					break;
				// Same mapping as above, applied to the set-2 properties and cache.
				case SiENewMillBurSet.MILL_BURSET_RIGHT:
					burSet2Data = aSelectBurSets;
					IsBurSet2SingleChecked = (IsBurSet2MultiChecked = aSelectBurSets.isSelected.GetValueOrDefault() == true && aSelectBurSets.isSelected.HasValue);
					IsBurSet2Enabled = aSelectBurSets.isEnabled.GetValueOrDefault() == true && aSelectBurSets.isEnabled.HasValue;
					BurSet2Name = aSelectBurSets.m_sBurSetName;
					BurSet2LeftName = aSelectBurSets.m_sLeftBur.ToString();
					BurSet2RightName = aSelectBurSets.m_sRightBur.ToString();
					BurSet2Fitness = $"[{aSelectBurSets.m_uiFitnessLeft} %]";
					BurSet2MilledUnitsRight = $"[{aSelectBurSets.m_uiFitnessRight} %]";
					BurSet2Visibility = ((aSelectBurSets.isVisible.GetValueOrDefault() == true && aSelectBurSets.isVisible.HasValue) ? Visibility.Visible : Visibility.Collapsed);
					LeftBurSetCounter2 = $"{aSelectBurSets.m_uiFitnessLeft} %";
					RightBurSetCounter2 = $"{aSelectBurSets.m_uiFitnessRight} %";
					break;
				}
			}
			// The list type decides which view group shows each set. The chosen group copies the
			// set's overall visibility and the other group is collapsed. For any other list type,
			// the group visibilities keep their previous values, which are Hidden right after a
			// create.
			switch (selectionData.eSelectionListType)
			{
			// Example: in a single list with set 1 Visible and set 2 Collapsed, the single group
			// of set 1 shows, the single group of set 2 collapses, and both multi groups collapse.
			case SiENewMillSelectionListType.MILL_SELECTION_LIST_TYPE_SINGLE:
				BurSet1SingleVisibility = BurSet1Visibility;
				BurSet2SingleVisibility = BurSet2Visibility;
				BurSet1MultiVisibility = Visibility.Collapsed;
				BurSet2MultiVisibility = Visibility.Collapsed;
				break;
			// Mirror case: the multi groups take the set visibilities and both single groups
			// collapse.
			case SiENewMillSelectionListType.MILL_SELECTION_LIST_TYPE_MULTI:
				BurSet1SingleVisibility = Visibility.Collapsed;
				BurSet2SingleVisibility = Visibility.Collapsed;
				BurSet1MultiVisibility = BurSet1Visibility;
				BurSet2MultiVisibility = BurSet2Visibility;
				break;
			}
			// Rebuilds the step menu after every non-close refresh, so the adapter sees the new
			// status message and button list.
			StepMenuAdapter.ReCreateMenu();
		}

		/// <summary>
		/// Ends the message registration that the constructor started.
		/// </summary>
		protected void OnUnloaded(object sender, RoutedEventArgs args)
		{
			UnregisterMessages();
		}

		/// <summary>
		/// Any bur-set click posts a response with button type NONE. It reports the current checked
		/// sets without acting as a menu button.
		/// </summary>
		protected void OnBurSetClicked(object sender, RoutedEventArgs args)
		{
			new SiCAPIMessageGUINewMillSelectionListResponseLevel3(PrepareResponse(SiENewMillSelectionListButtonType.MILL_SELECTION_LIST_BUTTON_TYPE_NONE)).Post();
		}

		/// <summary>
		/// Posts a response with the start button's own type, and only once start button data is
		/// cached.
		/// </summary>
		protected void OnStartBtnClicked(object sender, RoutedEventArgs args)
		{
			if (startBtnData != null)
			{
				new SiCAPIMessageGUINewMillSelectionListResponseLevel3(PrepareResponse(startBtnData.eButtonType)).Post();
			}
		}

		/// <summary>
		/// Same as the start handler, but uses the cached stop button's type.
		/// </summary>
		protected void OnStopBtnClicked(object sender, RoutedEventArgs args)
		{
			if (stopBtnData != null)
			{
				new SiCAPIMessageGUINewMillSelectionListResponseLevel3(PrepareResponse(stopBtnData.eButtonType)).Post();
			}
		}

		/// <summary>
		/// Builds the reply that every handler and the menu adapter post. It copies the selection
		/// list key and button type, then reports for each slot the bur set of the group currently
		/// visible, and only if it is checked.
		/// </summary>
		protected SiSNewMillSelectionListResponse PrepareResponse(SiENewMillSelectionListButtonType eButtonType)
		{
			SiSNewMillSelectionListResponse response = new SiSNewMillSelectionListResponse();
			response.selectionListKey = selectionData.selectionListKey;
			response.eButtonType = eButtonType;
			// Defaults: no bur set, and bur IDs of -1. Nothing below changes the IDs, and a slot
			// stays NONE when neither of its groups is visible.
			response.eBurSet1 = SiENewMillBurSet.MILL_BURSET_NONE;
			response.eBurSet2 = SiENewMillBurSet.MILL_BURSET_NONE;
			response.iBurID1 = -1;
			response.iBurID2 = -1;
			// The single group is checked before the multi group. Since RefreshBySelectionData
			// collapses one of them, at most one applies after a refresh of a known list type.
			// Example: single list, set 1 visible, IsBurSet1SingleChecked true, so eBurSet1
			// becomes burSet1Data.m_eBurSet, which is MILL_BURSET_LEFT.
			if (BurSet1SingleVisibility == Visibility.Visible)
			{
				response.eBurSet1 = ((burSet1Data != null && IsBurSet1SingleChecked) ? burSet1Data.m_eBurSet : SiENewMillBurSet.MILL_BURSET_NONE);
			}
			else if (BurSet1MultiVisibility == Visibility.Visible)
			{
				// In the multi case the multi checked flag decides. A null cache still gives NONE.
				response.eBurSet1 = ((burSet1Data != null && IsBurSet1MultiChecked) ? burSet1Data.m_eBurSet : SiENewMillBurSet.MILL_BURSET_NONE);
			}
			// Set 2 follows the same rule on its own properties and cache, so it reports the value
			// from the right-tagged entry.
			if (BurSet2SingleVisibility == Visibility.Visible)
			{
				response.eBurSet2 = ((burSet2Data != null && IsBurSet2SingleChecked) ? burSet2Data.m_eBurSet : SiENewMillBurSet.MILL_BURSET_NONE);
			}
			else if (BurSet2MultiVisibility == Visibility.Visible)
			{
				response.eBurSet2 = ((burSet2Data != null && IsBurSet2MultiChecked) ? burSet2Data.m_eBurSet : SiENewMillBurSet.MILL_BURSET_NONE);
			}
			return response;
		}

		protected void RegisterMessages()
		{
		}

		public void UnregisterMessages()
		{
		}

		/// <summary>
		/// Supplies the nested adapter bound to this control. It is used as StepMenuAdapter when
		/// the menu is recreated.
		/// </summary>
		protected override SiCStepMenuAdapter CreateStepMenuAdapter()
		{
			return new StepMenu(this);
		}
	}
}
