/*
 * Presents a milling magazine summary to a WPF view by turning incoming machine data into bindable
 * properties. Assigning ActualData runs a change callback that reads the first block holder entry.
 * From it the callback sets the error, spindle and tank hint flags, the main blank's thumbnail,
 * colour, name and details, and the text and brush for holder slots one to eight. Assigning
 * ButtonData works the same way for OK and Cancel visibility and enablement. When the inherited
 * OnUpdate runs, UpdateData copies the magazine's six inserted burs, material colour and names,
 * then builds TextMode from ChangeMode plus a suffix picked by BlankVisibility and
 * MultiBlockVisibility, so TextMode reflects whatever the last ActualData callback left in those
 * two.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.Mill.DMU
{
    /// <summary>
    /// The change callbacks write dependency properties with SetCurrentValue, which changes the
    /// effective value while leaving any binding or local value in place; the plain CLR properties
    /// (PreviewThumbnail and the InsertedBurSlot properties) notify the view through the inherited
    /// OnPropertyChanged instead.
    /// </summary>
    class SiCMillMagazineSummaryModel : SiCMagazineSummaryViewModel
    {
        #region PropertyWithGetSet

        /// <summary>
        /// Static, so a single dictionary is shared by every instance of this class for the
        /// lifetime of the process.
        /// </summary>
        private static Dictionary<string, ImageSource> GUIDImages = new Dictionary<string, ImageSource>();
        private ImageSource _previewThumbnail;
        /// <summary>
        /// Written only by the ActualData callback when the main holder position carries a
        /// non-empty GUID, so a later update without a GUID leaves the previous thumbnail showing.
        /// </summary>
        public ImageSource PreviewThumbnail
        {
            get { return _previewThumbnail; }
            set
            {
                _previewThumbnail = value;
                this.OnPropertyChanged("PreviewThumbnail");
            }
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Holds the main blank's colour as the raw text received, not as a brush; it is
        /// overwritten only when that text is non-empty and not an ignore template, so stale values
        /// survive updates that omit the colour.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Materialfarbe")]
        public string MaterialColor
        {
            get { return (string)GetValue(MaterialColorProperty); }
            set { SetValue(MaterialColorProperty, value); }
        }
        public static readonly DependencyProperty MaterialColorProperty =
        DependencyProperty.Register("MaterialColor", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Set from the main-position entry under the same non-empty and not-ignore test as
        /// MaterialColor, and otherwise left unchanged.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("BlankName")]
        public string BlankName
        {
            get { return (string)GetValue(BlankNameProperty); }
            set { SetValue(BlankNameProperty, value); }
        }
        public static readonly DependencyProperty BlankNameProperty =
        DependencyProperty.Register("BlankName", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Receives the main-position blank details only when they are usable text; slot positions
        /// use the same details in their combined slot text instead.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Detailangaben zum blank")]
        public string BlankDetails
        {
            get { return (string)GetValue(BlankDetailsProperty); }
            set { SetValue(BlankDetailsProperty, value); }
        }
        public static readonly DependencyProperty BlankDetailsProperty =
        DependencyProperty.Register("BlankDetails", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Filled by UpdateSlots from the magazine's machine name, and only when that name is
        /// non-empty and not an ignore template.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Name of Device")]
        public String DeviceName
        {
            get { return (String)GetValue(DeviceNameProperty); }
            set { SetValue(DeviceNameProperty, value); }
        }
        public static readonly DependencyProperty DeviceNameProperty =
        DependencyProperty.Register("DeviceName", typeof(String), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Assigning this is what drives every block holder related property through
        /// ActualDataPropertyChanged; UpdateData also reads its eMsgAction on each update, so it
        /// must hold a value before OnUpdate runs.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("NEWMILLSelectionListData")]
        public SiSMessageGUINewMillSelectionListData ActualData
        {
            get { return (SiSMessageGUINewMillSelectionListData)GetValue(ActualDataProperty); }
            set { SetValue(ActualDataProperty, value); }
        }
        /// <summary>
        /// FrameworkPropertyMetadata is given no default value here, so the property starts as
        /// null; WPF only raises the change callback when the effective value changes, so
        /// reassigning the same instance after editing its contents does not refresh the view.
        /// </summary>
        public static readonly DependencyProperty ActualDataProperty =
        DependencyProperty.Register("ActualData", typeof(SiSMessageGUINewMillSelectionListData), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(new PropertyChangedCallback(ActualDataPropertyChanged), new CoerceValueCallback(ActualDataCoerceValue)));
        /// <summary>
        /// Returns without touching anything when the sender is not this type, the new value is
        /// null, the holder list is null or empty, or the first holder has no usage entries; each
        /// step below only writes the values for the positions it finds, so slots missing from an
        /// update keep what an earlier update put there.
        /// </summary>
        private static void ActualDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var typedSender = sender as SiCMillMagazineSummaryModel;
            if (typedSender != null && args.NewValue != null)
            {
                var selectionData = (SiSMessageGUINewMillSelectionListData)args.NewValue;
                if (selectionData.aBlockHolderInfo != null && selectionData.aBlockHolderInfo.Count() > 0)
                {
                    // Only the first holder entry is read; any further entries in aBlockHolderInfo
                    // have no effect on what is shown.
                    var holderInfo = selectionData.aBlockHolderInfo.First();

                    // Written before the usage check below, so the adapter type updates even when
                    // the holder has no usage entries.
                    typedSender.SetCurrentValue(MultiBlockAdapterTypeProperty, holderInfo.eBlockHolderType);

                    if (holderInfo.aBlockHolderUsage != null && holderInfo.aBlockHolderUsage.Count > 0)
                    {
                        // Starts collapsed and only becomes Visible when the loop meets an entry
                        // at the main position; the value is applied after the loop.
                        var blankVisibility = Visibility.Collapsed;

                        // IsError must be set before the next two lines, because both read
                        // typedSender.IsError to decide the hints.
                        typedSender.SetCurrentValue(IsErrorProperty, typedSender.ContainsBlockHolderFlag(holderInfo.uiBlockHolderFlags, SiEBlockHolderFlags.SI_BLOCK_HOLDER_FLAG_INVALID));
                        // Worked case: flags with the INVALID bit and the REFILL_COOLANT bit both
                        // set give IsError true, ShowSpindleHint true because of the error, and
                        // ShowTankHint false because the error suppresses it.
                        typedSender.SetCurrentValue(ShowSpindleHintProperty, typedSender.IsError || typedSender.ContainsBlockHolderFlag(holderInfo.uiBlockHolderFlags, SiEBlockHolderFlags.SI_BLOCK_HOLDER_FLAG_SPINDLE_NOT_PROPERLY_MOUNTED));
                        // The tank hint appears only while there is no error, so an invalid holder
                        // never shows the coolant hint even if that flag is present.
                        typedSender.SetCurrentValue(ShowTankHintProperty, !typedSender.IsError && typedSender.ContainsBlockHolderFlag(holderInfo.uiBlockHolderFlags, SiEBlockHolderFlags.SI_BLOCK_HOLDER_FLAG_REFILL_COOLANT));

                        foreach (var blockholderUsage in holderInfo.aBlockHolderUsage)
                        {
                            // Stays empty when the details are missing or an ignore template, so
                            // the slot text then ends with the separating space only.
                            var details = string.Empty;
                            if (!string.IsNullOrEmpty(blockholderUsage.m_sBlankDetails) && !SiSStringTemplates.IsIgnore(blockholderUsage.m_sBlankDetails))
                            {
                                details = blockholderUsage.m_sBlankDetails;
                            }

                            // Kept as a brush with the default Color when the colour text is
                            // missing, an ignore template, or unparsable, so each slot always
                            // receives a brush instance.
                            var colorBrush = new SolidColorBrush();
                            if (!string.IsNullOrEmpty(blockholderUsage.m_sBlankColorHEXRGB) && !SiSStringTemplates.IsIgnore(blockholderUsage.m_sBlankColorHEXRGB))
                            {
                                // ConvertFromString accepts forms such as "#RRGGBB" or "#AARRGGBB";
                                // text it cannot parse keeps the default brush.
                                try
                                {
                                    // ConvertFromString returns an object that is cast to Color
                                    // here before being wrapped in a new brush for this entry.
                                    colorBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(blockholderUsage.m_sBlankColorHEXRGB));
                                }
                                catch (FormatException)
                                {
                                }
                            }

                            // Set to Visible for every usage entry and never collapsed in this
                            // method, so once any update has entries the config mode stays
                            // visible.
                            typedSender.SetCurrentValue(ConfigModeVisibilityProperty, Visibility.Visible);

                            // Positions not listed in this switch are skipped without effect; the
                            // main position sets the blank properties, positions one to eight set
                            // their slot text and brush.
                            switch (blockholderUsage.m_ePos)
                            {
                                // The main position uses the raw fields directly; it ignores the
                                // prepared details and colorBrush values, which serve only the
                                // numbered slots.
                                case SiEMultiBlockAdapterPosition.SI_MULTI_BLOCK_HOLDER_POS_MAIN:
                                    blankVisibility = Visibility.Visible;

                                    if (!string.IsNullOrEmpty(blockholderUsage.m_sBlankGUID))
                                    {
                                        // Unlike the other fields, the GUID is only checked for
                                        // emptiness, not against the ignore template, before the
                                        // helper builds the thumbnail.
                                        typedSender.PreviewThumbnail = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(blockholderUsage.m_sBlankGUID);
                                    }

                                    // Stores the colour as text for binding; the brush parsed
                                    // above is not used for the main blank.
                                    if (!String.IsNullOrEmpty(blockholderUsage.m_sBlankColorHEXRGB) && !SiSStringTemplates.IsIgnore(blockholderUsage.m_sBlankColorHEXRGB))
                                    {
                                        typedSender.SetCurrentValue(SiCMillMagazineSummaryModel.MaterialColorProperty, blockholderUsage.m_sBlankColorHEXRGB);
                                    }

                                    if (!string.IsNullOrEmpty(blockholderUsage.m_sBlankName) && !SiSStringTemplates.IsIgnore(blockholderUsage.m_sBlankName))
                                    {
                                        typedSender.SetCurrentValue(SiCMillMagazineSummaryModel.BlankNameProperty, blockholderUsage.m_sBlankName);
                                    }

                                    if (!string.IsNullOrEmpty(blockholderUsage.m_sBlankDetails) && !SiSStringTemplates.IsIgnore(blockholderUsage.m_sBlankDetails))
                                    {
                                        typedSender.SetCurrentValue(SiCMillMagazineSummaryModel.BlankDetailsProperty, blockholderUsage.m_sBlankDetails);
                                    }
                                    break;
                                case SiEMultiBlockAdapterPosition.SI_MULTI_BLOCK_HOLDER_POS1:
                                    // The slot text is name, a space, then details: name "A2" with
                                    // details "14" gives "A2 14"; with details unusable it gives
                                    // "A2 " with a trailing space, and a null name is formatted as
                                    // empty, giving " 14".
                                    typedSender.SetCurrentValue(InsertedBlockSlot1Property, string.Format("{0}{1}{2}", blockholderUsage.m_sBlankName, " ", details));
                                    // Each slot gets the brush built for its own entry in this
                                    // loop iteration.
                                    typedSender.SetCurrentValue(InsertedColorSlot1Property, colorBrush);

                                    break;
                                case SiEMultiBlockAdapterPosition.SI_MULTI_BLOCK_HOLDER_POS2:
                                    typedSender.SetCurrentValue(InsertedBlockSlot2Property, string.Format("{0}{1}{2}", blockholderUsage.m_sBlankName, " ", details));
                                    typedSender.SetCurrentValue(InsertedColorSlot2Property, colorBrush);
                                    break;
                                case SiEMultiBlockAdapterPosition.SI_MULTI_BLOCK_HOLDER_POS3:
                                    typedSender.SetCurrentValue(InsertedBlockSlot3Property, string.Format("{0}{1}{2}", blockholderUsage.m_sBlankName, " ", details));
                                    typedSender.SetCurrentValue(InsertedColorSlot3Property, colorBrush);
                                    break;
                                case SiEMultiBlockAdapterPosition.SI_MULTI_BLOCK_HOLDER_POS4:
                                    typedSender.SetCurrentValue(InsertedBlockSlot4Property, string.Format("{0}{1}{2}", blockholderUsage.m_sBlankName, " ", details));
                                    typedSender.SetCurrentValue(InsertedColorSlot4Property, colorBrush);
                                    break;
                                case SiEMultiBlockAdapterPosition.SI_MULTI_BLOCK_HOLDER_POS5:
                                    typedSender.SetCurrentValue(InsertedBlockSlot5Property, string.Format("{0}{1}{2}", blockholderUsage.m_sBlankName, " ", details));
                                    typedSender.SetCurrentValue(InsertedColorSlot5Property, colorBrush);
                                    break;
                                case SiEMultiBlockAdapterPosition.SI_MULTI_BLOCK_HOLDER_POS6:
                                    typedSender.SetCurrentValue(InsertedBlockSlot6Property, string.Format("{0}{1}{2}", blockholderUsage.m_sBlankName, " ", details));
                                    typedSender.SetCurrentValue(InsertedColorSlot6Property, colorBrush);
                                    break;
                                case SiEMultiBlockAdapterPosition.SI_MULTI_BLOCK_HOLDER_POS7:
                                    typedSender.SetCurrentValue(InsertedBlockSlot7Property, string.Format("{0}{1}{2}", blockholderUsage.m_sBlankName, " ", details));
                                    typedSender.SetCurrentValue(InsertedColorSlot7Property, colorBrush);
                                    break;
                                case SiEMultiBlockAdapterPosition.SI_MULTI_BLOCK_HOLDER_POS8:
                                    typedSender.SetCurrentValue(InsertedBlockSlot8Property, string.Format("{0}{1}{2}", blockholderUsage.m_sBlankName, " ", details));
                                    typedSender.SetCurrentValue(InsertedColorSlot8Property, colorBrush);
                                    break;
                            }
                        }

                        // Applied once after the loop, so a main-position entry anywhere in the
                        // list makes the blank area visible.
                        typedSender.SetCurrentValue(BlankVisibilityProperty, blankVisibility);

                        // Because the enclosing check already requires usage entries, the
                        // multi-block area is visible exactly when no main-position entry was
                        // found, so BlankVisibility and MultiBlockVisibility are never Visible
                        // together.
                        if (holderInfo.aBlockHolderUsage.Count > 0 && blankVisibility.Equals(Visibility.Collapsed))
                        {
                            typedSender.SetCurrentValue(MultiBlockVisibilityProperty, Visibility.Visible);
                        }
                        else
                        {
                            typedSender.SetCurrentValue(MultiBlockVisibilityProperty, Visibility.Collapsed);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Passes the assigned value through unchanged, so every assigned value, including null,
        /// becomes the effective value.
        /// </summary>
        private static object ActualDataCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        /// <summary>
        /// Registered without metadata, so it starts at the default value of the enum type until
        /// the ActualData callback writes the first holder's type.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MultiBlockAdapterType")]
        public SiEMultiBlockAdapterType MultiBlockAdapterType
        {
            get { return (SiEMultiBlockAdapterType)GetValue(MultiBlockAdapterTypeProperty); }
            set { SetValue(MultiBlockAdapterTypeProperty, value); }
        }
        public static readonly DependencyProperty MultiBlockAdapterTypeProperty =
        DependencyProperty.Register("MultiBlockAdapterType", typeof(SiEMultiBlockAdapterType), typeof(SiCMillMagazineSummaryModel));

        /// <summary>
        /// Derived only in the ActualData callback from the refill coolant flag, and forced false
        /// whenever IsError is true.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public bool ShowTankHint
        {
            get { return (bool)GetValue(ShowTankHintProperty); }
            set { SetValue(ShowTankHintProperty, value); }
        }
        public static readonly DependencyProperty ShowTankHintProperty =
        DependencyProperty.Register("ShowTankHint", typeof(bool), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(false));


        /// <summary>
        /// Derived in the ActualData callback: true when the holder is invalid or when the spindle
        /// flag is set.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Spindle Meldung Anzeigen")]
        public bool ShowSpindleHint
        {
            get { return (bool)GetValue(ShowSpindleHintProperty); }
            set { SetValue(ShowSpindleHintProperty, value); }
        }
        public static readonly DependencyProperty ShowSpindleHintProperty =
        DependencyProperty.Register("ShowSpindleHint", typeof(bool), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(false));

        /// <summary>
        /// Derived in the ActualData callback from the invalid flag of the first holder; the two
        /// hint properties read it right after it is written.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("liegt Fehler vor")]
        public bool IsError
        {
            get { return (bool)GetValue(IsErrorProperty); }
            set { SetValue(IsErrorProperty, value); }
        }
        public static readonly DependencyProperty IsErrorProperty =
        DependencyProperty.Register("IsError", typeof(bool), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(false));

        /// <summary>
        /// Starts collapsed and turns visible the first time the ActualData callback processes a
        /// usage entry.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public Visibility ConfigModeVisibility
        {
            get { return (Visibility)GetValue(ConfigModeVisibilityProperty); }
            set { SetValue(ConfigModeVisibilityProperty, value); }
        }
        public static readonly DependencyProperty ConfigModeVisibilityProperty =
        DependencyProperty.Register("ConfigModeVisibility", typeof(Visibility), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Besides the view, UpdateMagazineMode reads this to choose the "_Blank" suffix for
        /// TextMode.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("BlankVisibility")]
        public Visibility BlankVisibility
        {
            get { return (Visibility)GetValue(BlankVisibilityProperty); }
            set { SetValue(BlankVisibilityProperty, value); }
        }
        public static readonly DependencyProperty BlankVisibilityProperty =
        DependencyProperty.Register("BlankVisibility", typeof(Visibility), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Read by UpdateMagazineMode for the "_MultiBlock" suffix when BlankVisibility is not
        /// Visible.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MultiBlockVisibility")]
        public Visibility MultiBlockVisibility
        {
            get { return (Visibility)GetValue(MultiBlockVisibilityProperty); }
            set { SetValue(MultiBlockVisibilityProperty, value); }
        }
        public static readonly DependencyProperty MultiBlockVisibilityProperty =
        DependencyProperty.Register("MultiBlockVisibility", typeof(Visibility), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Overwritten on every update from the magazine's material value, with no filtering,
        /// unlike the name properties.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Farbe für Magazin")]
        public SiEMaterialClassMPGroupColor MagazinColor
        {
            get { return (SiEMaterialClassMPGroupColor)GetValue(MagazinColorProperty); }
            set { SetValue(MagazinColorProperty, value); }
        }
        public static readonly DependencyProperty MagazinColorProperty =
        DependencyProperty.Register("MagazinColor", typeof(SiEMaterialClassMPGroupColor), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(SiEMaterialClassMPGroupColor.SI_MATCLASS_MPG_COLOR_UNDEF));

        /// <summary>
        /// Backs one of six bur slots; UpdateSlots fills all six together only when the magazine
        /// lists exactly six burs, and ResetSlots clears all six to null.
        /// </summary>
        private SiCMillDMUMagazineBur _insertedBurSlot1;
        public SiCMillDMUMagazineBur InsertedBurSlot1
        {
            get { return _insertedBurSlot1; }
            set
            {
                _insertedBurSlot1 = value;
                this.OnPropertyChanged("InsertedBurSlot1");
            }
        }

        private SiCMillDMUMagazineBur _insertedBurSlot2;
        public SiCMillDMUMagazineBur InsertedBurSlot2
        {
            get { return _insertedBurSlot2; }
            set
            {
                _insertedBurSlot2 = value;
                this.OnPropertyChanged("InsertedBurSlot2");
            }
        }

        private SiCMillDMUMagazineBur _insertedBurSlot3;
        public SiCMillDMUMagazineBur InsertedBurSlot3
        {
            get { return _insertedBurSlot3; }
            set
            {
                _insertedBurSlot3 = value;
                this.OnPropertyChanged("InsertedBurSlot3");
            }
        }
        private SiCMillDMUMagazineBur _insertedBurSlot4;
        public SiCMillDMUMagazineBur InsertedBurSlot4
        {
            get { return _insertedBurSlot4; }
            set
            {
                _insertedBurSlot4 = value;
                this.OnPropertyChanged("InsertedBurSlot4");
            }
        }

        private SiCMillDMUMagazineBur _insertedBurSlot5;
        public SiCMillDMUMagazineBur InsertedBurSlot5
        {
            get { return _insertedBurSlot5; }
            set
            {
                _insertedBurSlot5 = value;
                this.OnPropertyChanged("InsertedBurSlot5");
            }
        }

        private SiCMillDMUMagazineBur _insertedBurSlot6;
        public SiCMillDMUMagazineBur InsertedBurSlot6
        {
            get { return _insertedBurSlot6; }
            set
            {
                _insertedBurSlot6 = value;
                this.OnPropertyChanged("InsertedBurSlot6");
            }
        }

        /// <summary>
        /// Holds the combined name and details text for holder position one; the eight
        /// InsertedBlockSlot properties are written only by the ActualData callback and only for
        /// positions present in the update.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedBlockSlot1")]
        public string InsertedBlockSlot1
        {
            get { return (String)GetValue(InsertedBlockSlot1Property); }
            set { SetValue(InsertedBlockSlot1Property, value); }
        }
        public static readonly DependencyProperty InsertedBlockSlot1Property =
        DependencyProperty.Register("InsertedBlockSlot1", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedBlockSlot2")]
        public string InsertedBlockSlot2
        {
            get { return (String)GetValue(InsertedBlockSlot2Property); }
            set { SetValue(InsertedBlockSlot2Property, value); }
        }
        public static readonly DependencyProperty InsertedBlockSlot2Property =
        DependencyProperty.Register("InsertedBlockSlot2", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedBlockSlot3")]
        public string InsertedBlockSlot3
        {
            get { return (String)GetValue(InsertedBlockSlot3Property); }
            set { SetValue(InsertedBlockSlot3Property, value); }
        }
        public static readonly DependencyProperty InsertedBlockSlot3Property =
        DependencyProperty.Register("InsertedBlockSlot3", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedBlockSlot4")]
        public string InsertedBlockSlot4
        {
            get { return (String)GetValue(InsertedBlockSlot4Property); }
            set { SetValue(InsertedBlockSlot4Property, value); }
        }
        public static readonly DependencyProperty InsertedBlockSlot4Property =
        DependencyProperty.Register("InsertedBlockSlot4", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedBlockSlot5")]
        public string InsertedBlockSlot5
        {
            get { return (String)GetValue(InsertedBlockSlot5Property); }
            set { SetValue(InsertedBlockSlot5Property, value); }
        }
        public static readonly DependencyProperty InsertedBlockSlot5Property =
        DependencyProperty.Register("InsertedBlockSlot5", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedBlockSlot6")]
        public string InsertedBlockSlot6
        {
            get { return (String)GetValue(InsertedBlockSlot6Property); }
            set { SetValue(InsertedBlockSlot6Property, value); }
        }
        public static readonly DependencyProperty InsertedBlockSlot6Property =
        DependencyProperty.Register("InsertedBlockSlot6", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedBlockSlot7")]
        public string InsertedBlockSlot7
        {
            get { return (String)GetValue(InsertedBlockSlot7Property); }
            set { SetValue(InsertedBlockSlot7Property, value); }
        }
        public static readonly DependencyProperty InsertedBlockSlot7Property =
        DependencyProperty.Register("InsertedBlockSlot7", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedBlockSlot8")]
        public string InsertedBlockSlot8
        {
            get { return (String)GetValue(InsertedBlockSlot8Property); }
            set { SetValue(InsertedBlockSlot8Property, value); }
        }
        public static readonly DependencyProperty InsertedBlockSlot8Property =
        DependencyProperty.Register("InsertedBlockSlot8", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Registered without metadata, so the brush is null until an update contains holder
        /// position one; the same holds for all eight colour slots.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot1")]
        public SolidColorBrush InsertedColorSlot1
        {
            get { return (SolidColorBrush)GetValue(InsertedColorSlot1Property); }
            set { SetValue(InsertedColorSlot1Property, value); }
        }
        public static readonly DependencyProperty InsertedColorSlot1Property =
        DependencyProperty.Register("InsertedColorSlot1", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot2")]
        public SolidColorBrush InsertedColorSlot2
        {
            get { return (SolidColorBrush)GetValue(InsertedColorSlot2Property); }
            set { SetValue(InsertedColorSlot2Property, value); }
        }
        public static readonly DependencyProperty InsertedColorSlot2Property =
        DependencyProperty.Register("InsertedColorSlot2", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot3")]
        public SolidColorBrush InsertedColorSlot3
        {
            get { return (SolidColorBrush)GetValue(InsertedColorSlot3Property); }
            set { SetValue(InsertedColorSlot3Property, value); }
        }
        public static readonly DependencyProperty InsertedColorSlot3Property =
        DependencyProperty.Register("InsertedColorSlot3", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot4")]
        public SolidColorBrush InsertedColorSlot4
        {
            get { return (SolidColorBrush)GetValue(InsertedColorSlot4Property); }
            set { SetValue(InsertedColorSlot4Property, value); }
        }
        public static readonly DependencyProperty InsertedColorSlot4Property =
        DependencyProperty.Register("InsertedColorSlot4", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot5")]
        public SolidColorBrush InsertedColorSlot5
        {
            get { return (SolidColorBrush)GetValue(InsertedColorSlot5Property); }
            set { SetValue(InsertedColorSlot5Property, value); }
        }
        public static readonly DependencyProperty InsertedColorSlot5Property =
        DependencyProperty.Register("InsertedColorSlot5", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot6")]
        public SolidColorBrush InsertedColorSlot6
        {
            get { return (SolidColorBrush)GetValue(InsertedColorSlot6Property); }
            set { SetValue(InsertedColorSlot6Property, value); }
        }
        public static readonly DependencyProperty InsertedColorSlot6Property =
        DependencyProperty.Register("InsertedColorSlot6", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot7")]
        public SolidColorBrush InsertedColorSlot7
        {
            get { return (SolidColorBrush)GetValue(InsertedColorSlot7Property); }
            set { SetValue(InsertedColorSlot7Property, value); }
        }
        public static readonly DependencyProperty InsertedColorSlot7Property =
        DependencyProperty.Register("InsertedColorSlot7", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot8")]
        public SolidColorBrush InsertedColorSlot8
        {
            get { return (SolidColorBrush)GetValue(InsertedColorSlot8Property); }
            set { SetValue(InsertedColorSlot8Property, value); }
        }
        public static readonly DependencyProperty InsertedColorSlot8Property =
        DependencyProperty.Register("InsertedColorSlot8", typeof(SolidColorBrush), typeof(SiCMillMagazineSummaryModel));

        /// <summary>
        /// Copied from the inherited MagazineMode on each update; it starts as MMC_INVALID and its
        /// enum name forms the first part of TextMode.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Blank Preview")]
        public EMagazineChangeMode ChangeMode
        {
            get { return (EMagazineChangeMode)GetValue(ChangeModeProperty); }
            set { SetValue(ChangeModeProperty, value); }
        }
        public static readonly DependencyProperty ChangeModeProperty =
        DependencyProperty.Register("ChangeMode", typeof(EMagazineChangeMode), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(EMagazineChangeMode.MMC_INVALID));

        /// <summary>
        /// Holds the ChangeMode name plus an optional suffix; it is rebuilt only in
        /// UpdateMagazineMode, not when the visibilities change.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public string TextMode
        {
            get { return (string)GetValue(TextModeProperty); }
            set { SetValue(TextModeProperty, value); }
        }
        public static readonly DependencyProperty TextModeProperty =
        DependencyProperty.Register("TextMode", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Set from the magazine name only when it is non-empty and not an ignore template,
        /// otherwise kept from earlier updates.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Magazine Name")]
        public string MagazineName
        {
            get { return (string)GetValue(MagazineNameProperty); }
            set { SetValue(MagazineNameProperty, value); }
        }
        public static readonly DependencyProperty MagazineNameProperty =
        DependencyProperty.Register("MagazineName", typeof(string), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Written from the OK entry of ButtonData; starts collapsed so the button is hidden until
        /// such an entry arrives.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit des Bestätigungsbuttons")]
        public Visibility OKVisibility
        {
            get { return (Visibility)GetValue(OKVisibilityProperty); }
            set { SetValue(OKVisibilityProperty, value); }
        }
        public static readonly DependencyProperty OKVisibilityProperty =
        DependencyProperty.Register("OKVisibility", typeof(Visibility), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Written from the Cancel entry of ButtonData and, like OKVisibility, hidden until that
        /// entry arrives.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit des Bestätigungsbuttons")]
        public Visibility CancelVisibility
        {
            get { return (Visibility)GetValue(CancelVisibilityProperty); }
            set { SetValue(CancelVisibilityProperty, value); }
        }
        public static readonly DependencyProperty CancelVisibilityProperty =
        DependencyProperty.Register("CancelVisibility", typeof(Visibility), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Starts enabled; changed only when ButtonData contains an OK entry, independent of the
        /// button's visibility.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("is ok Enabled")]
        public bool OkEnabled
        {
            get { return (bool)GetValue(OkEnabledProperty); }
            set { SetValue(OkEnabledProperty, value); }
        }
        public static readonly DependencyProperty OkEnabledProperty =
        DependencyProperty.Register("OkEnabled", typeof(bool), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(true));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("is cancelEnabeld")]
        public bool CancelEnabled
        {
            get { return (bool)GetValue(CancelEnabledProperty); }
            set { SetValue(CancelEnabledProperty, value); }
        }
        public static readonly DependencyProperty CancelEnabledProperty =
        DependencyProperty.Register("CancelEnabled", typeof(bool), typeof(SiCMillMagazineSummaryModel), new PropertyMetadata(true));

        /// <summary>
        /// Assigning a new list runs ButtonDataPropertyChanged, which copies OK and Cancel settings
        /// into the four visibility and enabled properties.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public List<SiSNewMillSelectionListButton> ButtonData
        {
            get { return (List<SiSNewMillSelectionListButton>)GetValue(ButtonDataProperty); }
            set { SetValue(ButtonDataProperty, value); }
        }
        public static readonly DependencyProperty ButtonDataProperty =
        DependencyProperty.Register("ButtonData", typeof(List<SiSNewMillSelectionListButton>), typeof(SiCMillMagazineSummaryModel), new FrameworkPropertyMetadata(new PropertyChangedCallback(ButtonDataPropertyChanged), new CoerceValueCallback(ButtonDataCoerceValue)));
        /// <summary>
        /// Does nothing for a null or empty list; when several entries share the OK or Cancel type,
        /// the last one in the list wins, entries of other types are skipped, and a button type
        /// missing from the list keeps its previous settings.
        /// </summary>
        private static void ButtonDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var typedSender = sender as SiCMillMagazineSummaryModel;
            if (typedSender != null && args.NewValue != null)
            {
                var buttonData = (List<SiSNewMillSelectionListButton>)args.NewValue;
                if (buttonData.Count > 0)
                {
                    //Go through all the buttons and update the internal dependency properties which are bound to the view
                    foreach (var button in buttonData)
                    {
                        if (button.eButtonType.Equals(SiENewMillSelectionListButtonType.SI_NEWMILL_SELECTIONLIST_BTN_TYPE_OK))
                        {
                            // A true flag maps to Visible and false to Collapsed, never Hidden, so
                            // a hidden button also gives up its layout space.
                            if (button.isVisible.Value)
                            {
                                typedSender.SetCurrentValue(OKVisibilityProperty, Visibility.Visible);
                            }
                            else
                            {
                                typedSender.SetCurrentValue(OKVisibilityProperty, Visibility.Collapsed);
                            }
                            // Enablement is copied even when the button is collapsed, so it is
                            // already correct if a later list makes the button visible.
                            typedSender.SetCurrentValue(OkEnabledProperty, button.isEnabled.Value);
                        }
                        else if (button.eButtonType.Equals(SiENewMillSelectionListButtonType.SI_NEWMILL_SELECTIONLIST_BTN_TYPE_CANCEL))
                        {
                            if (button.isVisible.Value)
                            {
                                typedSender.SetCurrentValue(CancelVisibilityProperty, Visibility.Visible);
                            }
                            else
                            {
                                typedSender.SetCurrentValue(CancelVisibilityProperty, Visibility.Collapsed);
                            }
                            typedSender.SetCurrentValue(CancelEnabledProperty, button.isEnabled.Value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the assigned list as it is, so no value is ever rejected or replaced.
        /// </summary>
        private static object ButtonDataCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public SiCNewMillSelectionListKey SelectionListKey
        {
            get { return (SiCNewMillSelectionListKey)GetValue(SelectionListKeyProperty); }
            set { SetValue(SelectionListKeyProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so the key is null until it is assigned.
        /// </summary>
        public static readonly DependencyProperty SelectionListKeyProperty =
        DependencyProperty.Register("SelectionListKey", typeof(SiCNewMillSelectionListKey), typeof(SiCMillMagazineSummaryModel));

        #endregion

        #region Event Handler

        /// <summary>
        /// The base handler runs first with the new summary; UpdateData then reads the inherited
        /// AMagazine and MagazineMode and this class's ActualData.
        /// </summary>
        protected override void OnUpdate(SiSMagazineSummary updateInfo)
        {
            base.OnUpdate(updateInfo);
            UpdateData();
        }

        /// <summary>
        /// Order matters: slots are filled, the mode text is built, and only then does a remove
        /// action clear the bur slots, so names, colour, ChangeMode and TextMode from this update
        /// stay in place after a remove.
        /// </summary>
        private void UpdateData()
        {
            UpdateSlots();
            UpdateMagazineMode();

            if (ActualData.eMsgAction.Equals(SiEMessageAction.SI_MSG_ACTION_REMOVE))
            {
                ResetSlots();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears only the six bur slots; the eight InsertedBlockSlot texts and colour brushes keep
        /// their values.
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
        /// With a bur list of any length other than six, say five, none of the bur slots change and
        /// the previous burs stay shown; material colour is always written, the names only when
        /// usable, and a null magazine leaves everything unchanged.
        /// </summary>
        private void UpdateSlots()
        {
            var magazineInfo = AMagazine;
            if (magazineInfo != null)
            {
                if (magazineInfo.aListOfInsertedBurs.Count == 6)
                {
                    InsertedBurSlot1 = new SiCMillDMUMagazineBur(magazineInfo.aListOfInsertedBurs[0]);
                    InsertedBurSlot2 = new SiCMillDMUMagazineBur(magazineInfo.aListOfInsertedBurs[1]);
                    InsertedBurSlot3 = new SiCMillDMUMagazineBur(magazineInfo.aListOfInsertedBurs[2]);
                    InsertedBurSlot4 = new SiCMillDMUMagazineBur(magazineInfo.aListOfInsertedBurs[3]);
                    InsertedBurSlot5 = new SiCMillDMUMagazineBur(magazineInfo.aListOfInsertedBurs[4]);
                    InsertedBurSlot6 = new SiCMillDMUMagazineBur(magazineInfo.aListOfInsertedBurs[5]);
                }

                SetCurrentValue(MagazinColorProperty, magazineInfo.m_eMaterial);
                if (!SiSStringTemplates.IsIgnore(magazineInfo.m_sName) && !String.IsNullOrEmpty(magazineInfo.m_sName))
                {
                    SetCurrentValue(MagazineNameProperty, magazineInfo.m_sName);
                }
                if (!SiSStringTemplates.IsIgnore(magazineInfo.m_sMachineName) && !String.IsNullOrEmpty(magazineInfo.m_sMachineName))
                {
                    SetCurrentValue(DeviceNameProperty, magazineInfo.m_sMachineName);
                }
            }
        }

        /// <summary>
        /// Worked case: a MagazineMode of MMC_INVALID with MultiBlockVisibility Visible and
        /// BlankVisibility collapsed gives TextMode "MMC_INVALID_MultiBlock"; with BlankVisibility
        /// Visible it gives "MMC_INVALID_Blank", and with neither visible just "MMC_INVALID".
        /// </summary>
        private void UpdateMagazineMode()
        {
            var magazineChangeMode = MagazineMode;
            // Must run before the format call below, which reads the ChangeMode property rather
            // than the local variable.
            SetCurrentValue(ChangeModeProperty, magazineChangeMode);

            var appendix = string.Empty;

            // Blank is tested first, so it wins over MultiBlock; the values come from the last
            // ActualData callback, so assigning ActualData after an update leaves TextMode stale
            // until the next OnUpdate.
            if (BlankVisibility.Equals(Visibility.Visible))
            {
                appendix = "_Blank";
            }
            else if (MultiBlockVisibility.Equals(Visibility.Visible))
            {
                appendix = "_MultiBlock";
            }
            // string.Format writes the enum member's name, not its number, into the text, followed
            // by the chosen suffix.
            SetCurrentValue(TextModeProperty, string.Format("{0}{1}", ChangeMode, appendix));
        }

        /// <summary>
        /// True only when every bit of the flag is present in the mask: mask 0b0110 with flag
        /// 0b0010 gives 0b0010, which equals the flag, so true; flag 0b1010 gives 0b0010, which
        /// differs, so false; a zero flag is true for any mask.
        /// </summary>
        private bool ContainsBlockHolderFlag(uint mask, SiEBlockHolderFlags flag)
        {
            return (mask & (uint)flag) == (uint)flag;
        }

        #endregion
    }
}
