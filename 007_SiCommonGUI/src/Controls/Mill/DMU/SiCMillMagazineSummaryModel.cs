/*
 * A WPF view model for a mill magazine summary. It turns a selection-list message (ActualData) and
 * a button list (ButtonData) into display values through dependency-property change callbacks:
 * blank name, details and colour, eight inserted-slot labels and brushes, error and hint flags,
 * visibilities, and OK/Cancel state. When the base class calls OnUpdate with a magazine summary,
 * it rebuilds six bur slot wrappers from AMagazine and copies the material colour, magazine name
 * and machine name. It then derives ChangeMode and TextMode from MagazineMode and from the
 * visibilities set by the ActualData callback. UpdateData reads ActualData, so ActualData is
 * expected to be set before an update arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.Mill.DMU
{
	/// <summary>
	/// Derives from SiCMagazineSummaryViewModel and relies on its OnUpdate, AMagazine, MagazineMode
	/// and OnPropertyChanged. It holds two kinds of state: dependency properties, written with
	/// SetCurrentValue so bindings set on them stay in place, and plain CLR properties (the preview
	/// thumbnail and six bur slots) that raise OnPropertyChanged themselves.
	/// </summary>
	internal class SiCMillMagazineSummaryModel : SiCMagazineSummaryViewModel
	{
		public static readonly DependencyProperty MaterialColorProperty = DependencyProperty.Register("MaterialColor", typeof(string), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty BlankNameProperty = DependencyProperty.Register("BlankName", typeof(string), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty BlankDetailsProperty = DependencyProperty.Register("BlankDetails", typeof(string), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty DeviceNameProperty = DependencyProperty.Register("DeviceName", typeof(string), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		/// <summary>
		/// Setting ActualData runs ActualDataPropertyChanged, which fills most of the display
		/// properties below; the coerce callback passes the value through unchanged.
		/// </summary>
		public static readonly DependencyProperty ActualDataProperty =
			DependencyProperty.Register("ActualData", typeof(SiSMessageGUINewMillSelectionListData), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(ActualDataPropertyChanged, ActualDataCoerceValue));

		/// <summary>
		/// Registered without metadata, so until a message supplies a block holder type it holds
		/// the enum's default value.
		/// </summary>
		public static readonly DependencyProperty MultiBlockAdapterTypeProperty =
			DependencyProperty.Register("MultiBlockAdapterType", typeof(SiEMultiBlockAdapterType), typeof(SiCMillMagazineSummaryModel));

		/// <summary>
		/// ShowTankHint, ShowSpindleHint and IsError are all derived together from one flags mask
		/// in ActualDataPropertyChanged; IsError overrides the other two.
		/// </summary>
		public static readonly DependencyProperty ShowTankHintProperty = DependencyProperty.Register("ShowTankHint", typeof(bool),
			typeof(SiCMillMagazineSummaryModel),
			new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty ShowSpindleHintProperty = DependencyProperty.Register("ShowSpindleHint", typeof(bool),
			typeof(SiCMillMagazineSummaryModel),
			new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty IsErrorProperty = DependencyProperty.Register("IsError", typeof(bool),
			typeof(SiCMillMagazineSummaryModel),
			new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Starts collapsed and is switched to Visible as soon as a message contains at least one
		/// block holder usage entry; nothing in this class collapses it again.
		/// </summary>
		public static readonly DependencyProperty ConfigModeVisibilityProperty = DependencyProperty.Register("ConfigModeVisibility", typeof(Visibility),
			typeof(SiCMillMagazineSummaryModel),
			new FrameworkPropertyMetadata(Visibility.Collapsed));

		/// <summary>
		/// BlankVisibility and MultiBlockVisibility are set as a pair and are never both Visible: a
		/// main blank in the message shows the blank view, and otherwise the multi-block view is
		/// shown.
		/// </summary>
		public static readonly DependencyProperty BlankVisibilityProperty = DependencyProperty.Register("BlankVisibility",
			typeof(Visibility), typeof(SiCMillMagazineSummaryModel),
			new FrameworkPropertyMetadata(Visibility.Collapsed));

		public static readonly DependencyProperty MultiBlockVisibilityProperty = DependencyProperty.Register("MultiBlockVisibility",
			typeof(Visibility), typeof(SiCMillMagazineSummaryModel),
			new FrameworkPropertyMetadata(Visibility.Collapsed));

		public static readonly DependencyProperty MagazinColorProperty =
			DependencyProperty.Register("MagazinColor", typeof(SiEMaterialClassMPGroupColor),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(SiEMaterialClassMPGroupColor.EMC_WHITE));

		#region Blank Content Slot Details

		/// <summary>
		/// Each slot label is built as blank name, one space, then details, from the usage entry
		/// whose position matches the slot number.
		/// </summary>
		public static readonly DependencyProperty InsertedBlockSlot1Property =
			DependencyProperty.Register("InsertedBlockSlot1", typeof(string),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty InsertedBlockSlot2Property =
			DependencyProperty.Register("InsertedBlockSlot2", typeof(string),
				typeof(SiCMillMagazineSummaryModel),
				new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty InsertedBlockSlot3Property =
			DependencyProperty.Register("InsertedBlockSlot3", typeof(string),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty InsertedBlockSlot4Property =
			DependencyProperty.Register("InsertedBlockSlot4", typeof(string),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty InsertedBlockSlot5Property =
			DependencyProperty.Register("InsertedBlockSlot5", typeof(string),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty InsertedBlockSlot6Property =
			DependencyProperty.Register("InsertedBlockSlot6", typeof(string),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty InsertedBlockSlot7Property =
			DependencyProperty.Register("InsertedBlockSlot7", typeof(string),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty InsertedBlockSlot8Property =
			DependencyProperty.Register("InsertedBlockSlot8", typeof(string),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		/// <summary>
		/// The slot brushes have no default metadata, so they stay null until a usage entry for
		/// that slot arrives.
		/// </summary>
		public static readonly DependencyProperty InsertedColorSlot1Property =
			DependencyProperty.Register("InsertedColorSlot1", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));
		public static readonly DependencyProperty InsertedColorSlot2Property =
			DependencyProperty.Register("InsertedColorSlot2", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));
		public static readonly DependencyProperty InsertedColorSlot3Property =
			DependencyProperty.Register("InsertedColorSlot3", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));
		public static readonly DependencyProperty InsertedColorSlot4Property =
			DependencyProperty.Register("InsertedColorSlot4", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));
		public static readonly DependencyProperty InsertedColorSlot5Property =
			DependencyProperty.Register("InsertedColorSlot5", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));
		public static readonly DependencyProperty InsertedColorSlot6Property =
			DependencyProperty.Register("InsertedColorSlot6", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));
		public static readonly DependencyProperty InsertedColorSlot7Property =
			DependencyProperty.Register("InsertedColorSlot7", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));
		public static readonly DependencyProperty InsertedColorSlot8Property =
			DependencyProperty.Register("InsertedColorSlot8", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));

		/// <summary>
		/// The default is the enum value cast from -1, which UpdateMagazineMode replaces with
		/// MagazineMode on the first update.
		/// </summary>
		public static readonly DependencyProperty ChangeModeProperty = DependencyProperty.Register("ChangeMode", typeof(EMagazineChangeMode), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata((EMagazineChangeMode)(-1)));

		/// <summary>
		/// TextMode combines the change mode with a suffix that depends on whether the blank or the
		/// multi-block view is visible.
		/// </summary>
		public static readonly DependencyProperty TextModeProperty = DependencyProperty.Register("TextMode", typeof(string), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));
		
		public static readonly DependencyProperty MagazineNameProperty = DependencyProperty.Register("MagazineName", typeof(string), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(string.Empty));

		#endregion

		public static readonly DependencyProperty OKVisibilityProperty = DependencyProperty.Register("OKVisibility", typeof(Visibility), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(Visibility.Collapsed));

		public static readonly DependencyProperty CancelVisibilityProperty = DependencyProperty.Register("CancelVisibility", typeof(Visibility), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(Visibility.Collapsed));

		public static readonly DependencyProperty OkEnabledProperty =
			DependencyProperty.Register("OkEnabled", typeof(bool),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty CancelEnabledProperty =
			DependencyProperty.Register("CancelEnabled", typeof(bool),
				typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(true));

		/// <summary>
		/// Setting ButtonData runs ButtonDataPropertyChanged, which maps OK and Cancel entries onto
		/// the four button properties above.
		/// </summary>
		public static readonly DependencyProperty ButtonDataProperty = DependencyProperty.Register("ButtonData", typeof(List<SiSNewMillSelectionListButton>), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(ButtonDataPropertyChanged, ButtonDataCoerceValue));

		public static readonly DependencyProperty SelectionListKeyProperty =
			DependencyProperty.Register("SelectionListKey", typeof(SiCNewMillSelectionListKey), typeof(SiCMillMagazineSummaryModel));

		private ImageSource _previewThumbnail;
		/// <summary>
		/// Backing fields for the six bur slots. These are filled only when the magazine reports
		/// exactly six inserted burs, unlike the eight blank slots.
		/// </summary>
		private SiCMillDMUMagazineBur _insertedBurSlot1;
		private SiCMillDMUMagazineBur _insertedBurSlot2;
		private SiCMillDMUMagazineBur _insertedBurSlot3;
		private SiCMillDMUMagazineBur _insertedBurSlot4;
		private SiCMillDMUMagazineBur _insertedBurSlot5;
		private SiCMillDMUMagazineBur _insertedBurSlot6;

		/// <summary>
		/// A plain notifying property, not a dependency property. It is set only for a MAIN_BLANK
		/// usage entry that has a non-empty GUID, so a later message without one leaves the old
		/// image in place.
		/// </summary>
		public ImageSource PreviewThumbnail
		{
			get { return _previewThumbnail; }
			set
			{
				_previewThumbnail = value;
				OnPropertyChanged(nameof(PreviewThumbnail));
			}
		}

		private static Dictionary<string, ImageSource> GUIDImages = new Dictionary<string, ImageSource>();

		[Browsable(true), Category("Evvovik"), Description("Materialfarbe")]
		public string MaterialColor
		{
			get { return (string)GetValue(MaterialColorProperty); }
			set { SetValue(MaterialColorProperty, value); }
		}

		[Browsable(true), Category("Evvovik"), Description("BlankName")]
		public string BlankName
		{
			get { return (string)GetValue(BlankNameProperty); }
			set { SetValue(BlankNameProperty, value); }
		}


		[Browsable(true), Category("Evvovik"), Description("Detailangaben zum blank")]
		public string BlankDetails
		{
			get { return (string)GetValue(BlankDetailsProperty); }
			set { SetValue(BlankDetailsProperty, value); }
		}

		[Browsable(true), Category("Evvovik"), Description("Name of Device")]
		public string DeviceName
		{
			get { return (string)GetValue(DeviceNameProperty); }
			set { SetValue(DeviceNameProperty, value); }
		}

		/// <summary>
		/// Input message for the summary. Its eMsgAction is also read in UpdateData, where a close
		/// action clears the bur slots.
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("NEWMILLSelectionListData")]
		public SiSMessageGUINewMillSelectionListData ActualData
		{
			get { return (SiSMessageGUINewMillSelectionListData)GetValue(ActualDataProperty); }
			set { SetValue(ActualDataProperty, value); }
		}

		/// <summary>
		/// Reads only the first block holder. It sets the flags, visibilities and blank or slot
		/// texts from that holder's usage entries. A null message, an empty holder list or an empty
		/// usage list leaves every display property unchanged. The callback only writes values and
		/// never clears any, so a slot missing from a later message keeps its earlier text and
		/// brush.
		/// </summary>
		private static void ActualDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			if (sender is SiCMillMagazineSummaryModel me && args.NewValue != null)
			{
				var value = (SiSMessageGUINewMillSelectionListData)args.NewValue;


				// Count() is the LINQ extension, so this works for any enumerable holder
				// collection; any holders after the first are ignored.
				if (value.aBlockHolderInfo != null && value.aBlockHolderInfo.Count() > 0)
				{
					var data = value.aBlockHolderInfo.First();

					me.SetCurrentValue(MultiBlockAdapterTypeProperty, data.eBlockHolderType);

					if (data.aBlockHolderUsage != null && data.aBlockHolderUsage.Count > 0)
					{
						// Becomes Visible only if some usage entry is MAIN_BLANK; the value
						// decides the blank and multi-block visibilities once the loop finishes.
						Visibility visibility = Visibility.Collapsed;
						// The order matters because the next two lines read IsError back. Example:
						// a mask with both the error and tank bits gives IsError true,
						// ShowSpindleHint true and ShowTankHint false. A mask with only the tank
						// bit gives false, false and true.
						me.SetCurrentValue(IsErrorProperty, me.ContainsBlockHolderFlag(data.uiBlockHolderFlags, SiEBlockHolderFlags.BHF_Has_Error));
						me.SetCurrentValue(ShowSpindleHintProperty, me.IsError || me.ContainsBlockHolderFlag(data.uiBlockHolderFlags, SiEBlockHolderFlags.BHF_Spindle_Warning));
						me.SetCurrentValue(ShowTankHintProperty, !me.IsError && me.ContainsBlockHolderFlag(data.uiBlockHolderFlags, SiEBlockHolderFlags.BHF_Tank_Warning));
						foreach (var item in data.aBlockHolderUsage)
						{
							// The details text is dropped when it is empty or matches the ignore
							// template, so a slot label then ends in the separating space, for
							// example "Name ".
							string details = string.Empty;
							if (!string.IsNullOrEmpty(item.m_sBlankDetails) && !SiSStringTemplates.IsIgnore(item.m_sBlankDetails))
							{
								details = item.m_sBlankDetails;
							}

							// Without a colour string, or with one that ColorConverter cannot
							// parse, the slot gets a brush with the default colour.
							SolidColorBrush col = new SolidColorBrush();
							if (!string.IsNullOrEmpty(item.m_sBlankColorHEXRGB) && !SiSStringTemplates.IsIgnore(item.m_sBlankColorHEXRGB))
							{
								try
								{
									col = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(item.m_sBlankColorHEXRGB));
								}
								catch (FormatException)
								{
								}
							}

							// Set on every iteration. The effect is that any usage entry, whatever
							// its position, makes the config mode view visible.
							me.SetCurrentValue(ConfigModeVisibilityProperty, Visibility.Visible);
							switch (item.m_ePos)
							{
								case SiEMultiBlockAdapterPosition.MAIN_BLANK:
									// Recording Visible here is what later hides the multi-block
									// view and shows the single-blank view.
									visibility = Visibility.Visible;
									if (!string.IsNullOrEmpty(item.m_sBlankGUID))
									{
										me.PreviewThumbnail = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(item.m_sBlankGUID);
									}

									// Each main-blank field is copied only when it is non-empty
									// and not the ignore template; otherwise the previous value
									// stays.
									if (!string.IsNullOrEmpty(item.m_sBlankColorHEXRGB) && !SiSStringTemplates.IsIgnore(item.m_sBlankColorHEXRGB))
									{
										me.SetCurrentValue(MaterialColorProperty, item.m_sBlankColorHEXRGB);
									}

									if (!string.IsNullOrEmpty(item.m_sBlankName) && !SiSStringTemplates.IsIgnore(item.m_sBlankName))
									{
										me.SetCurrentValue(BlankNameProperty, item.m_sBlankName);
									}

									if (!string.IsNullOrEmpty(item.m_sBlankDetails) && !SiSStringTemplates.IsIgnore(item.m_sBlankDetails))
									{
										me.SetCurrentValue(BlankDetailsProperty, item.m_sBlankDetails);
									}
									break;

								// Unlike the main blank, the slot name is not filtered by
								// IsIgnore, and the brush is the parsed colour or a default brush.
								// Positions not listed in this switch are skipped.
								case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_1:
									me.SetCurrentValue(InsertedBlockSlot1Property, string.Format("{0}{1}{2}", item.m_sBlankName, " ",
										details));
									me.SetCurrentValue(InsertedColorSlot1Property, col);
									break;
								case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_2:
									me.SetCurrentValue(InsertedBlockSlot2Property, string.Format("{0}{1}{2}", item.m_sBlankName, " ",
										details));
									me.SetCurrentValue(InsertedColorSlot2Property, col);
									break;
								case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_3:
									me.SetCurrentValue(InsertedBlockSlot3Property, string.Format("{0}{1}{2}", item.m_sBlankName, " ",
										details));
									me.SetCurrentValue(InsertedColorSlot3Property, col);
									break;
								case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_4:
									me.SetCurrentValue(InsertedBlockSlot4Property, string.Format("{0}{1}{2}", item.m_sBlankName, " ",
										details));
									me.SetCurrentValue(InsertedColorSlot4Property, col);
									break;
								case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_5:
									me.SetCurrentValue(InsertedBlockSlot5Property, string.Format("{0}{1}{2}", item.m_sBlankName, " ",
										details));
									me.SetCurrentValue(InsertedColorSlot5Property, col);
									break;
								case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_6:
									me.SetCurrentValue(InsertedBlockSlot6Property, string.Format("{0}{1}{2}", item.m_sBlankName, " ",
										details));
									me.SetCurrentValue(InsertedColorSlot6Property, col);
									break;
								case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_7:
									me.SetCurrentValue(InsertedBlockSlot7Property, string.Format("{0}{1}{2}", item.m_sBlankName, " ",
										details));
									me.SetCurrentValue(InsertedColorSlot7Property, col);
									break;
								case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_8:
									me.SetCurrentValue(InsertedBlockSlot8Property, string.Format("{0}{1}{2}", item.m_sBlankName, " ",
										details));
									me.SetCurrentValue(InsertedColorSlot8Property, col);
									break;
							}
						}

						me.SetCurrentValue(BlankVisibilityProperty, visibility);
						// The Count check always holds at this point. The effective rule is that
						// the multi-block view shows only when no main blank was found.
						if (data.aBlockHolderUsage.Count > 0 && visibility.Equals(Visibility.Collapsed))
						{
							me.SetCurrentValue(MultiBlockVisibilityProperty, Visibility.Visible);
						}
						else
						{
							me.SetCurrentValue(MultiBlockVisibilityProperty, Visibility.Collapsed);
						}
					}
				}
			}
		}

		/// <summary>
		/// Pass-through coercion; the value is stored as given.
		/// </summary>
		private static object ActualDataCoerceValue(DependencyObject sender, object baseValue)
		{
			return baseValue;
		}

		[Browsable(true), Category("Evvovik"), Description("MultiBlockAdapterType")]
		public SiEMultiBlockAdapterType MultiBlockAdapterType
		{
			get
			{
				return (SiEMultiBlockAdapterType)GetValue(MultiBlockAdapterTypeProperty);
			}
			set
			{
				SetValue(MultiBlockAdapterTypeProperty, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("MyDescription")]
		public bool ShowTankHint
		{
			get
			{
				return (bool)GetValue(ShowTankHintProperty);
			}
			set
			{
				SetValue(ShowTankHintProperty, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("Spindle Meldung Anzeigen")]
		public bool ShowSpindleHint
		{
			get
			{
				return (bool)GetValue(ShowSpindleHintProperty);
			}
			set
			{
				SetValue(ShowSpindleHintProperty, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("liegt Fehler vor")]
		public bool IsError
		{
			get
			{
				return (bool)GetValue(IsErrorProperty);
			}
			set
			{
				SetValue(IsErrorProperty, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("MyDescription")]
		public Visibility ConfigModeVisibility
		{
			get
			{
				return (Visibility)GetValue(ConfigModeVisibilityProperty);
			}
			set
			{
				SetValue(ConfigModeVisibilityProperty, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("BlankVisibility")]
		public Visibility BlankVisibility
		{
			get
			{
				return (Visibility)GetValue(BlankVisibilityProperty);
			}
			set
			{
				SetValue(BlankVisibilityProperty, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("MultiBlockVisibility")]
		public Visibility MultiBlockVisibility
		{
			get
			{
				return (Visibility)GetValue(MultiBlockVisibilityProperty);
			}
			set
			{
				SetValue(MultiBlockVisibilityProperty, value);
			}
		}

		#region Blank und Blockinformation

		[Browsable(true), Category("Evvovik"), Description("Farbe für Magazin")]
		public SiEMaterialClassMPGroupColor MagazinColor
		{
			get
			{
				return (SiEMaterialClassMPGroupColor)GetValue(MagazinColorProperty);
			}
			set
			{
				SetValue(MagazinColorProperty, value);
			}
		}

		#region dmu Details

		/// <summary>
		/// Each slot wraps one entry of the magazine's inserted-bur list; see UpdateSlots and
		/// ResetSlots for when they are filled and cleared.
		/// </summary>
		public SiCMillDMUMagazineBur InsertedBurSlot1
		{
			get => _insertedBurSlot1;
			set
			{
				_insertedBurSlot1 = value;
				OnPropertyChanged(nameof(InsertedBurSlot1));
			}
		}


		public SiCMillDMUMagazineBur InsertedBurSlot2
		{
			get => _insertedBurSlot2;
			set
			{
				_insertedBurSlot2 = value;
				OnPropertyChanged(nameof(InsertedBurSlot2));
			}
		}


		public SiCMillDMUMagazineBur InsertedBurSlot3
		{
			get => _insertedBurSlot3;
			set
			{
				_insertedBurSlot3 = value;
				OnPropertyChanged(nameof(InsertedBurSlot3));
			}
		}

		

		public SiCMillDMUMagazineBur InsertedBurSlot4
		{
			get => _insertedBurSlot4;
			set
			{
				_insertedBurSlot4 = value;
				OnPropertyChanged(nameof(InsertedBurSlot4));
			}
		}

		public SiCMillDMUMagazineBur InsertedBurSlot5
		{
			get => _insertedBurSlot5;
			set
			{
				_insertedBurSlot5 = value;
				OnPropertyChanged(nameof(InsertedBurSlot5));
			}
		}

		public SiCMillDMUMagazineBur InsertedBurSlot6
		{
			get => _insertedBurSlot6;
			set
			{
				_insertedBurSlot6 = value;
				OnPropertyChanged(nameof(InsertedBurSlot6));
			}
		}

		#endregion


		/// <summary>
		/// Label text for inserted blank slot 1, written by ActualDataPropertyChanged as name,
		/// space, details.
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("InsertedBlockSlot1")]
		public string InsertedBlockSlot1
		{
			get
			{
				return (string)GetValue(InsertedBlockSlot1Property);
			}
			set
			{
				SetValue(InsertedBlockSlot1Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedBlockSlot2")]
		public string InsertedBlockSlot2
		{
			get
			{
				return (string)GetValue(InsertedBlockSlot2Property);
			}
			set
			{
				SetValue(InsertedBlockSlot2Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedBlockSlot3")]
		public string InsertedBlockSlot3
		{
			get
			{
				return (string)GetValue(InsertedBlockSlot3Property);
			}
			set
			{
				SetValue(InsertedBlockSlot3Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedBlockSlot4")]
		public string InsertedBlockSlot4
		{
			get
			{
				return (string)GetValue(InsertedBlockSlot4Property);
			}
			set
			{
				SetValue(InsertedBlockSlot4Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedBlockSlot5")]
		public string InsertedBlockSlot5
		{
			get
			{
				return (string)GetValue(InsertedBlockSlot5Property);
			}
			set
			{
				SetValue(InsertedBlockSlot5Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedBlockSlot6")]
		public string InsertedBlockSlot6
		{
			get
			{
				return (string)GetValue(InsertedBlockSlot6Property);
			}
			set
			{
				SetValue(InsertedBlockSlot6Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedBlockSlot7")]
		public string InsertedBlockSlot7
		{
			get
			{
				return (string)GetValue(InsertedBlockSlot7Property);
			}
			set
			{
				SetValue(InsertedBlockSlot7Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedBlockSlot8")]
		public string InsertedBlockSlot8
		{
			get
			{
				return (string)GetValue(InsertedBlockSlot8Property);
			}
			set
			{
				SetValue(InsertedBlockSlot8Property, value);
			}
		}

		/// <summary>
		/// Brush for inserted blank slot 1: the parsed hex colour of its usage entry, or a default
		/// brush when the colour is missing or cannot be parsed.
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("InsertedColorSlot1")]
		public SolidColorBrush InsertedColorSlot1
		{
			get
			{
				return (SolidColorBrush)GetValue(InsertedColorSlot1Property);
			}
			set
			{
				SetValue(InsertedColorSlot1Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedColorSlot2")]
		public SolidColorBrush InsertedColorSlot2
		{
			get
			{
				return (SolidColorBrush)GetValue(InsertedColorSlot2Property);
			}
			set
			{
				SetValue(InsertedColorSlot2Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedColorSlot3")]
		public SolidColorBrush InsertedColorSlot3
		{
			get
			{
				return (SolidColorBrush)GetValue(InsertedColorSlot3Property);
			}
			set
			{
				SetValue(InsertedColorSlot3Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedColorSlot4")]
		public SolidColorBrush InsertedColorSlot4
		{
			get
			{
				return (SolidColorBrush)GetValue(InsertedColorSlot4Property);
			}
			set
			{
				SetValue(InsertedColorSlot4Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedColorSlot5")]
		public SolidColorBrush InsertedColorSlot5
		{
			get
			{
				return (SolidColorBrush)GetValue(InsertedColorSlot5Property);
			}
			set
			{
				SetValue(InsertedColorSlot5Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedColorSlot6")]
		public SolidColorBrush InsertedColorSlot6
		{
			get
			{
				return (SolidColorBrush)GetValue(InsertedColorSlot6Property);
			}
			set
			{
				SetValue(InsertedColorSlot6Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedColorSlot7")]
		public SolidColorBrush InsertedColorSlot7
		{
			get
			{
				return (SolidColorBrush)GetValue(InsertedColorSlot7Property);
			}
			set
			{
				SetValue(InsertedColorSlot7Property, value);
			}
		}

		[Browsable(true), Category("Evvovik"), Description("InsertedColorSlot8")]
		public SolidColorBrush InsertedColorSlot8
		{
			get
			{
				return (SolidColorBrush)GetValue(InsertedColorSlot8Property);
			}
			set
			{
				SetValue(InsertedColorSlot8Property, value);
			}
		}

		/// <summary>
		/// Mirrors the base class's MagazineMode after each update; TextMode is built from it.
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Blank Preview")]
		public EMagazineChangeMode ChangeMode
		{
			get { return (EMagazineChangeMode)GetValue(ChangeModeProperty); }
			set { SetValue(ChangeModeProperty, value); }
		}

		/// <summary>
		/// Holds the change mode's enum name plus "_Blank" or "_MultiBlock" (or nothing), written
		/// by UpdateMagazineMode.
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("MyDescription")]
		public string TextMode
		{
			get { return (string)GetValue(TextModeProperty); }
			set { SetValue(TextModeProperty, value); }
		}

		[Browsable(true), Category("Evvovik"), Description("Magazine Name")]
		public string MagazineName
		{
			get { return (string)GetValue(MagazineNameProperty); }
			set { SetValue(MagazineNameProperty, value); }
		}

		#endregion

		#region Buttons

		/// <summary>
		/// These button properties are written only by ButtonDataPropertyChanged; both visibilities
		/// start collapsed and both enabled flags start true.
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Sichtbarkeit des Bestätigungsbuttons")]
		public Visibility OKVisibility { get { return (Visibility)GetValue(OKVisibilityProperty); } set { SetValue(OKVisibilityProperty, value); } }
		[Browsable(true), Category("Evvovik"), Description("Sichtbarkeit des Bestätigungsbuttons")]
		public Visibility CancelVisibility { get { return (Visibility)GetValue(CancelVisibilityProperty); } set { SetValue(CancelVisibilityProperty, value); } }

		[Browsable(true), Category("Evvovik"), Description("is ok Enabled")]
		public bool OkEnabled
		{
			get
			{
				return (bool)GetValue(OkEnabledProperty);
			}
			set
			{
				SetValue(OkEnabledProperty, value);
			}
		}
		[Browsable(true), Category("Evvovik"), Description("is cancelEnabeld")]
		public bool CancelEnabled
		{
			get
			{
				return (bool)GetValue(CancelEnabledProperty);
			}
			set
			{
				SetValue(CancelEnabledProperty, value);
			}
		}


		[Browsable(true), Category("Evvovik"), Description("MyDescription")]
		public List<SiSNewMillSelectionListButton> ButtonData
		{
			get { return (List<SiSNewMillSelectionListButton>)GetValue(ButtonDataProperty); }
			set { SetValue(ButtonDataProperty, value); }
		}

		/// <summary>
		/// Walks the button list and applies only OK and Cancel entries; other button types are
		/// ignored. If a type appears more than once, the last entry wins. A null or empty list
		/// leaves the current button state as it was.
		/// </summary>
		private static void ButtonDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			if (sender is SiCMillMagazineSummaryModel me && args.NewValue != null)
			{
				var value = (List<SiSNewMillSelectionListButton>)args.NewValue;

				if (value.Count > 0)
				{
					foreach (var item in value)
					{
						if (item.eButtonType.Equals(SiENewMillSelectionListButtonType.NML_Button_OK))
						{
							// isVisible and isEnabled are read through .Value, so each OK or
							// Cancel entry is expected to carry both values.
							if (item.isVisible.Value)
							{
								me.SetCurrentValue(OKVisibilityProperty, Visibility.Visible);
							}
							else
							{
								me.SetCurrentValue(OKVisibilityProperty, Visibility.Collapsed);
							}
							me.SetCurrentValue(OkEnabledProperty, item.isEnabled.Value);
						}
						else if (item.eButtonType.Equals(SiENewMillSelectionListButtonType.NML_Button_Cancel))
						{
							if (item.isVisible.Value)
							{
								me.SetCurrentValue(CancelVisibilityProperty, Visibility.Visible);
							}
							else
							{
								me.SetCurrentValue(CancelVisibilityProperty, Visibility.Collapsed);
							}
							me.SetCurrentValue(CancelEnabledProperty, item.isEnabled.Value);
						}
					}
				}
			}
		}
		/// <summary>
		/// Pass-through coercion; the list is stored as given.
		/// </summary>
		private static object ButtonDataCoerceValue(DependencyObject sender, object baseValue)
		{
			return baseValue;
		}

		[Browsable(true), Category("Evvovik"), Description("MyDescription")]
		public SiCNewMillSelectionListKey SelectionListKey
		{
			get { return (SiCNewMillSelectionListKey)GetValue(SelectionListKeyProperty); }
			set { SetValue(SelectionListKeyProperty, value); }
		}

		public SiCMillMagazineSummaryModel() : base()
		{
		}
		
		#endregion

		/// <summary>
		/// Lets the base class process the summary first, so that AMagazine and MagazineMode hold
		/// the new values before UpdateData reads them.
		/// </summary>
		protected override void OnUpdate(SiSMagazineSummary updateInfo)
		{
			base.OnUpdate(updateInfo);
			
			UpdateData();
		}


		/// <summary>
		/// Slots are filled before the close check. On a close action the freshly built bur slots
		/// are then cleared again, leaving all six null.
		/// </summary>
		private void UpdateData()
		{
			UpdateSlots();
			UpdateMagazineMode();
			// ActualData is dereferenced directly, so it must already be set when an update
			// arrives.
			if (ActualData.eMsgAction.Equals(SiEMessageAction.EMAct_Close))
			{
				ResetSlots();
			}
		}

		/// <summary>
		/// Clears only the six bur slots; the eight blank slot texts and brushes from ActualData
		/// are left as they were.
		/// </summary>
		private void ResetSlots()
		{
			InsertedBurSlot1 = null;
			InsertedBurSlot2 = null;
			InsertedBurSlot3 = null;
			InsertedBurSlot4 = null;
			InsertedBurSlot5 = null;
			InsertedBurSlot6 = null;
		}


		/// <summary>
		/// With no magazine, nothing changes. If the inserted-bur list has any count other than
		/// six, the existing bur slots are kept, but colour and names are still updated.
		/// </summary>
		private void UpdateSlots()
		{
			var magazine = AMagazine;
			if (magazine != null)
			{
				if (magazine.aListOfInsertedBurs.Count == 6)
				{
					InsertedBurSlot1 = new SiCMillDMUMagazineBur(magazine.aListOfInsertedBurs[0]);
					InsertedBurSlot2 = new SiCMillDMUMagazineBur(magazine.aListOfInsertedBurs[1]);
					InsertedBurSlot3 = new SiCMillDMUMagazineBur(magazine.aListOfInsertedBurs[2]);
					InsertedBurSlot4 = new SiCMillDMUMagazineBur(magazine.aListOfInsertedBurs[3]);
					InsertedBurSlot5 = new SiCMillDMUMagazineBur(magazine.aListOfInsertedBurs[4]);
					InsertedBurSlot6 = new SiCMillDMUMagazineBur(magazine.aListOfInsertedBurs[5]);
				}

				// The material colour is copied on every update, unlike the names below, which are
				// only written when usable.
				SetCurrentValue(MagazinColorProperty, magazine.m_eMaterial);

				// Empty or ignore-template names leave the previous magazine name and device name
				// in place.
				if (!SiSStringTemplates.IsIgnore(magazine.m_sName) && !string.IsNullOrEmpty(magazine.m_sName))
				{
					SetCurrentValue(MagazineNameProperty, magazine.m_sName);
				}
				
				if (!SiSStringTemplates.IsIgnore(magazine.m_sMachineName) && !string.IsNullOrEmpty(magazine.m_sMachineName))
				{
					SetCurrentValue(DeviceNameProperty, magazine.m_sMachineName);
				}
				
			}
		}

		/// <summary>
		/// ChangeMode is written first and then read back, so TextMode uses the new mode.
		/// BlankVisibility is checked before MultiBlockVisibility, so the blank suffix wins if both
		/// are visible; the ActualData callback never sets both.
		/// </summary>
		private void UpdateMagazineMode()
		{
			var magazinMode = MagazineMode;

			SetCurrentValue(ChangeModeProperty, magazinMode);

			string type = string.Empty;
			if (BlankVisibility.Equals(Visibility.Visible))
			{
				type = "_Blank";
			}
			else if (MultiBlockVisibility.Equals(Visibility.Visible))
			{
				type = "_MultiBlock";
			}
			// Example: with the blank view visible, TextMode becomes the mode's enum name followed
			// by "_Blank". With neither view visible, it is the enum name alone.
			SetCurrentValue(TextModeProperty, string.Format("{0}{1}", ChangeMode, type));
		}


		/// <summary>
		/// True only when every bit of flag is set in mask. For example, mask 0b0110 with flag
		/// 0b0010 gives true, and with flag 0b1000 gives false.
		/// </summary>
		private bool ContainsBlockHolderFlag(uint mask, SiEBlockHolderFlags flag)
		{
			return (mask & (uint)flag) == (uint)flag;
		}
	}
}
