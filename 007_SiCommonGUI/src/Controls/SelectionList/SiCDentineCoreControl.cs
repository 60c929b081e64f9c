/*
 * Shows a dentine block's shade colors, incisal-edge slider and incisal and cervical deviation
 * sliders, and sends the user's choices out as selection-list messages. When the model raises
 * InfoChanged, DentineModel_InfoChanged copies the model's values into the slider properties,
 * rebuilds the list of visible sections in ViewCollection and picks the selected center color.
 * Going the other way, the three slider value setters and the single-click command each make a
 * message from a deep copy of the model's Info. They clear its three color lists, fill in only the
 * changed part and pass the message to SiCSelectionListManager.Instance. Changes to the model's
 * Items add this control to SiCConfigurationLayerManager.Instance or remove it from there.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Controls.CrystalLayer;
    using Helpers;
    using FenraNo.SelectionList;
    using ViewModel.Data;

    public class SiCDentineCoreControl : ItemsControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Each slider has two fields that hold SiSRangeInfo values. The Setup* field takes the
        /// range as it arrives from the model or from SetupSliders. The *Value field holds the
        /// current value, and its property setter is the one that sends messages.
        /// </summary>
        VelleVan.Consts.SiSRangeInfo setupSlider = new VelleVan.Consts.SiSRangeInfo();
        VelleVan.Consts.SiSRangeInfo sliderValue = new VelleVan.Consts.SiSRangeInfo();
        string unit = string.Empty;

        VelleVan.Consts.SiSRangeInfo setupIncisalSlider = new VelleVan.Consts.SiSRangeInfo();
        VelleVan.Consts.SiSRangeInfo incisalSliderValue = new VelleVan.Consts.SiSRangeInfo();
        string incisalUnit = string.Empty;

        VelleVan.Consts.SiSRangeInfo setupCervicalSlider = new VelleVan.Consts.SiSRangeInfo();
        VelleVan.Consts.SiSRangeInfo cervicalSliderValue = new VelleVan.Consts.SiSRangeInfo();
        string cervicalUnit = string.Empty;

        /// <summary>
        /// Registered with no default metadata. The constructor assigns a new model, and its event
        /// subscriptions belong only to that instance.
        /// </summary>
        public static readonly DependencyProperty DentineModelProperty = DependencyProperty.Register("DentineModel", typeof(SiCDentinCoreModel), typeof(SiCDentineCoreControl));

        public SiCDentinCoreModel DentineModel
        {
            get
            {
                return (SiCDentinCoreModel)GetValue(DentineModelProperty);
            }
            set
            {
                SetValue(DentineModelProperty, value);
            }
        }

        /// <summary>
        /// Holds the hex RGB string of the first selected center color, as DentineModel_InfoChanged
        /// finds it.
        /// </summary>
        public static DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(string), typeof(SiCDentineCoreControl));
        public string SelectedColor
        {
            get
            {
                return (string)GetValue(SelectedColorProperty);
            }
            set
            {
                SetValue(SelectedColorProperty, value);
            }
        }

        /// <summary>
        /// Holds the shade name that goes with SelectedColor. It defaults to an empty string, so
        /// nothing is shown until a selected center color is found.
        /// </summary>
        public static DependencyProperty SelectedColorTextProperty = DependencyProperty.Register("SelectedColorText", typeof(string), typeof(SiCDentineCoreControl), new UIPropertyMetadata(""));
        public string SelectedColorText
        {
            get
            {
                return (string)GetValue(SelectedColorTextProperty);
            }
            set
            {
                SetValue(SelectedColorTextProperty, value);
            }
        }

        /// <summary>
        /// Overrides the default style key, so the control takes the theme style keyed by its own
        /// type instead of the ItemsControl style.
        /// </summary>
        static SiCDentineCoreControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDentineCoreControl), new FrameworkPropertyMetadata(typeof(SiCDentineCoreControl)));
        }

        /// <summary>
        /// Records the incisal-edge flag that was last applied to ViewCollection. The constructor
        /// sets it to true, and DentineModel_InfoChanged compares against it so it rebuilds the
        /// baseline view list only when the flag really changes.
        /// </summary>
        bool isIncisalEdgeEnabled = false;
        /// <summary>
        /// Working range objects for the deviation sliders. SetupSliders creates them once, and
        /// DentineModel_InfoChanged later writes the model's deviations into them before assigning
        /// them to the slider properties.
        /// </summary>
        VelleVan.Consts.SiSRangeInfo incisalInfo;
        VelleVan.Consts.SiSRangeInfo cervialInfo;

        /// <summary>
        /// Exposes the constant deviationFactor (0.1) as a read-only value.
        /// </summary>
        public double DeviationFactor
        {
            get
            {
                return deviationFactor;
            }
        }


        /// <summary>
        /// Sets the slider.
        /// </summary>
        public VelleVan.Consts.SiSRangeInfo SetupSlider
        {
            get
            {
                return setupSlider;
            }
            set
            {
                if (setupSlider != value)
                {
                    setupSlider = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("SetupSlider"));
                }
            }
        }
        /// <summary>
        /// Current value of the incisal-edge slider.
        /// </summary>
        [Bindable(true)]
        public VelleVan.Consts.SiSRangeInfo SliderValue
        {
            get
            {
                return sliderValue;
            }
            set
            {
                // Values that are equal to the stored one or that fail IsValid are dropped at
                // once, with no notification and no message.
                if (sliderValue != value && value.IsValid())
                {
                    sliderValue = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("SliderValue"));

                    // The message is keyed by the model's GuiElementKey. Info is deep-copied so
                    // that editing the message cannot change the model.
                    VelleVan.Consts.SiSMessageWFASelectionListData message = new VelleVan.Consts.SiSMessageWFASelectionListData() { selectionListKey = this.DentineModel.GuiElementKey };
                    message.m_DentineBlock = SiCDeepCopyHelper.DeepCopy(this.DentineModel.Info);
                    // Clearing all three color lists means the message carries no color selection,
                    // only the new incisal-edge range.
                    message.m_DentineBlock.m_aTopColors.Clear();
                    message.m_DentineBlock.m_aCenterColors.Clear();
                    message.m_DentineBlock.m_aBottomColors.Clear();

                    message.m_DentineBlock.m_riIncisalEdge = SliderValue;

                    // The value is already stored and notified by this point, so an Ignore
                    // manipulation still updates the bound UI but sends nothing.
                    // DentineModel_InfoChanged also assigns through this setter, so a changed
                    // model value is sent back out the same way.
                    if (message.m_DentineBlock.m_riIncisalEdge.m_eRangeManipulation  != VelleVan.Consts.SiERangeManipulation.Ignore)
                    {
                        SiCSelectionListManager.Instance.Send(message);
                    }
                }
            }
        }

        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                if (unit != value)
                {
                    unit = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("Unit"));
                }
            }
        }

        int precisionValue = 0;
        public int PrecisionValue
        {
            get
            {
                return precisionValue;
            }
            set
            {
                if (precisionValue != value)
                {
                    precisionValue = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("PrecisionValue"));
                }
            }
        }

        /// <summary>
        /// Sets the IncisalSlider.
        /// </summary>
        public VelleVan.Consts.SiSRangeInfo SetupIncisalSlider
        {
            get
            {
                return setupIncisalSlider;
            }
            set
            {
                if (setupIncisalSlider != value)
                {
                    setupIncisalSlider = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("SetupIncisalSlider"));
                }
            }
        }
        /// <summary>
        /// Current value of the incisal deviation slider, which runs from -1 to 1 in steps of 1
        /// (see SetupSliders).
        /// </summary>
        [Bindable(true)]
        public VelleVan.Consts.SiSRangeInfo IncisalSliderValue
        {
            get
            {
                return incisalSliderValue;
            }
            set
            {
                // Besides the equality and validity checks, the value is also compared against the
                // setup slider's m_dValue before anything is stored.
                if (incisalSliderValue != value && value.IsValid() && !value.Equals(SetupIncisalSlider.m_dValue))
                {
                    incisalSliderValue = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("IncisalSliderValue"));

                    VelleVan.Consts.SiSMessageWFASelectionListData message = new VelleVan.Consts.SiSMessageWFASelectionListData() { selectionListKey = this.DentineModel.GuiElementKey };
                    message.m_DentineBlock = SiCDeepCopyHelper.DeepCopy(this.DentineModel.Info);
                    message.m_DentineBlock.m_aTopColors.Clear();
                    message.m_DentineBlock.m_aCenterColors.Clear();
                    message.m_DentineBlock.m_aBottomColors.Clear();

                    // The slider's double is truncated to an int and cast to the deviation enum.
                    // For example, 1.0 becomes 1 and -1.0 becomes -1, while a fractional 0.7 would
                    // truncate to 0.
                    message.m_DentineBlock.m_eIncisalDeviation = (VelleVan.Consts.SiEColorDeviation)(int)value.m_dValue;

                    // The check reads the field, which was just set to value, so it tests the
                    // incoming range's manipulation mode.
                    if (incisalSliderValue.m_eRangeManipulation   != VelleVan.Consts.SiERangeManipulation.Ignore)
                    {
                        SiCSelectionListManager.Instance.Send(message);
                    }
                }
            }
        }

        public string IncisalUnit
        {
            get
            {
                return incisalUnit;
            }
            set
            {
                if (incisalUnit != value)
                {
                    incisalUnit = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("IncisalUnit"));
                }
            }
        }

        int incisalPrecisionValue = 0;
        public int IncisalPrecisionValue
        {
            get
            {
                return incisalPrecisionValue;
            }
            set
            {
                if (incisalPrecisionValue != value)
                {
                    incisalPrecisionValue = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("IncisalPrecisionValue"));
                }
            }
        }

        /// <summary>
        /// Sets the cervical Slider.
        /// </summary>
        public VelleVan.Consts.SiSRangeInfo SetupCervicalSlider
        {
            get
            {
                return setupCervicalSlider;
            }
            set
            {
                if (setupCervicalSlider != value)
                {
                    setupCervicalSlider = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("SetupCervicalSlider"));
                }
            }
        }
        /// <summary>
        /// Current value of the cervical deviation slider. It works like IncisalSliderValue but
        /// writes m_eCervicalDeviation, and it compares against the setupCervicalSlider field
        /// directly.
        /// </summary>
        [Bindable(true)]
        public VelleVan.Consts.SiSRangeInfo CervicalSliderValue
        {
            get
            {
                return cervicalSliderValue;
            }
            set
            {
                if (cervicalSliderValue != value && value.IsValid() && !value.Equals(setupCervicalSlider.m_dValue))
                {
                    cervicalSliderValue = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("CervicalSliderValue"));

                    VelleVan.Consts.SiSMessageWFASelectionListData message = new VelleVan.Consts.SiSMessageWFASelectionListData() { selectionListKey = this.DentineModel.GuiElementKey };
                    message.m_DentineBlock = SiCDeepCopyHelper.DeepCopy(this.DentineModel.Info);
                    message.m_DentineBlock.m_aTopColors.Clear();
                    message.m_DentineBlock.m_aCenterColors.Clear();
                    message.m_DentineBlock.m_aBottomColors.Clear();

                    // Same truncating conversion as the incisal slider: the slider's double
                    // becomes an int, then a deviation enum value.
                    message.m_DentineBlock.m_eCervicalDeviation = (VelleVan.Consts.SiEColorDeviation)(int)value.m_dValue;

                    if (cervicalSliderValue.m_eRangeManipulation   != VelleVan.Consts.SiERangeManipulation.Ignore)
                    {
                        SiCSelectionListManager.Instance.Send(message);
                    }
                }
            }
        }

        public string CervicalUnit
        {
            get
            {
                return cervicalUnit;
            }
            set
            {
                if (cervicalUnit != value)
                {
                    cervicalUnit = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("CervicalUnit"));
                }
            }
        }

        int cervicalPrecisionValue = 0;
        public int CervicalPrecisionValue
        {
            get
            {
                return cervicalPrecisionValue;
            }
            set
            {
                if (cervicalPrecisionValue != value)
                {
                    cervicalPrecisionValue = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("CervicalPrecisionValue"));
                }
            }
        }

        /// <summary>
        /// DeviationFactor
        /// </summary>
        private const double deviationFactor = 0.1;

        /// <summary>
        /// SetupSliders runs first so that incisalInfo and cervialInfo exist before any InfoChanged
        /// can write into them. The view list starts as LabialColor plus IncisalEdge, and only then
        /// are the model and its event handlers wired up.
        /// </summary>
        public SiCDentineCoreControl()
        {
            this.SetupSliders();

            this.isIncisalEdgeEnabled = true;
            SetupViewSelection(isIncisalEdgeEnabled);

            this.DentineModel = new SiCDentinCoreModel();
            this.DentineModel.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(Items_CollectionChanged);
            this.DentineModel.InfoChanged += new PropertyChangedEventHandler(DentineModel_InfoChanged);

            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.Unloaded += new RoutedEventHandler(OnUnloaded);
        }

        /// <summary>
        /// Adds the binding for SingleClickCommand each time the control is loaded. The binding
        /// connects the click handler to its CanExecute check.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Add(new CommandBinding(this.SingleClickCommand, DoSingleClickCommand, CanDoClickCommand));
        }
        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Remove(new CommandBinding(this.SingleClickCommand, DoSingleClickCommand, CanDoClickCommand));
        }

        /// <summary>
        /// Each control instance gets its own routed command, owned by this type and exposed
        /// through SingleClickCommand.
        /// </summary>
        private readonly RoutedUICommand _singleClickCommand = new RoutedUICommand("SingleClickCommand", "SingleClickCommand", typeof(SiCDentineCoreControl));
        public RoutedUICommand SingleClickCommand
        {
            get
            {
                return _singleClickCommand;
            }
        }

        /// <summary>
        /// Entries of ViewCollection. The list keeps the order LabialColor, IncisalColor,
        /// CervicalColor, IncisalEdge, and OnlyColorSelection replaces all of them when the incisal
        /// edge is disabled.
        /// </summary>
        public enum ViewSelection
        {
            LabialColor,
            IncisalColor,
            CervicalColor,

            IncisalEdge,

            OnlyColorSelection
        }

        /// <summary>
        /// Builds the baseline list: LabialColor, plus IncisalEdge when enabled. It replaces
        /// ViewCollection, which drops any IncisalColor or CervicalColor entries until
        /// DentineModel_InfoChanged adds them again.
        /// </summary>
        private void SetupViewSelection(bool bIsIncisalEdgeEnabled)
        {

            List<ViewSelection> viewList = new List<ViewSelection>();
            viewList.Add(ViewSelection.LabialColor);

            if (bIsIncisalEdgeEnabled)
            {
                viewList.Add(ViewSelection.IncisalEdge);
            }

            this.ViewCollection = new ListCollectionView(viewList);
        }

        /// <summary>
        /// Both deviation ranges start at -1..1 with initial value 0, small change 1 and the Init
        /// action. The backing fields are written directly, which skips the setters, so no
        /// PropertyChanged event or message is raised while the control is being built.
        /// </summary>
        private void SetupSliders()
        {
            incisalInfo = new VelleVan.Consts.SiSRangeInfo();

            incisalInfo.m_dMinimum = -1;
            incisalInfo.m_dMaximum = 1;
            incisalInfo.m_dInitValue = 0;
            incisalInfo.m_dValue = 0;
            incisalInfo.eMsgAction = VelleVan.Consts.SiEMessageAction.Init;
            incisalInfo.m_dSmallChange = 1;

            setupIncisalSlider = incisalInfo;
            incisalSliderValue = incisalInfo;

            cervialInfo = new VelleVan.Consts.SiSRangeInfo();

            cervialInfo.m_dMinimum = -1;
            cervialInfo.m_dMaximum = 1;
            cervialInfo.m_dInitValue = 0;
            cervialInfo.m_dValue = 0;
            cervialInfo.eMsgAction = VelleVan.Consts.SiEMessageAction.Init;
            cervialInfo.m_dSmallChange = 1;

            setupCervicalSlider = cervialInfo;
            cervicalSliderValue = cervialInfo;
        }

        /// <summary>
        /// A notifying flag. Nothing in this control reads it.
        /// </summary>
        bool _showValue = false;
        public bool ShowValue
        {
            get
            {
                return this._showValue;
            }
            set
            {
                if (this._showValue != value)
                {
                    this._showValue = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("ShowValue"));
                }
            }
        }

        ListCollectionView _viewCollection;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even for the same reference.
        /// Callers always assign a new ListCollectionView.
        /// </summary>
        public ListCollectionView ViewCollection
        {
            get
            {
                return this._viewCollection;
            }
            set
            {
                this._viewCollection = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("ViewCollection"));
            }
        }

        /// <summary>
        /// Copies the model's Info into the control in a fixed order: edge flag and baseline view,
        /// edge slider, unit and precision, the two deviation sliders, the section list, and last
        /// the selected color.
        /// </summary>
        private void DentineModel_InfoChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null flag counts as disabled. When the flag changes, the baseline list is rebuilt
            // before the deviation flags below add their sections again.
            bool bIsIncisalEdgeEnabled = DentineModel.Info.isIncisalEdgeEnabled ?? false;            
            if(isIncisalEdgeEnabled != bIsIncisalEdgeEnabled)
            {
                isIncisalEdgeEnabled = bIsIncisalEdgeEnabled;
                SetupViewSelection(isIncisalEdgeEnabled);
            }

            // An invalid incisal-edge range leaves both edge properties as they are. A valid one
            // goes first to the setup property and then to SliderValue, whose setter may send a
            // message.
            if (DentineModel.Info.m_riIncisalEdge.IsValid())
            {
                this.SetupSlider = DentineModel.Info.m_riIncisalEdge;

                SliderValue = DentineModel.Info.m_riIncisalEdge;
            }
            // Unit and precision are copied only when the model does not mark them as ignored, so
            // an ignored field keeps the last value shown.
            if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(DentineModel.Info.m_riIncisalEdge.m_sUnit))
            {
                Unit = DentineModel.Info.m_riIncisalEdge.m_sUnit;
            }
            if (!DentineModel.Info.m_riIncisalEdge.IsPrecisionIgnore())
            {
                PrecisionValue = DentineModel.Info.m_riIncisalEdge.m_iPrecision;
            }

            // Deviations that are Ignore, or that are integers not defined in the enum, are
            // skipped. Otherwise the enum's integer becomes the slider value, with the Set action
            // in place of the Init action that SetupSliders used.
            if (!DentineModel.Info.m_eIncisalDeviation.Equals(VelleVan.Consts.SiEColorDeviation.Ignore) && Enum.IsDefined(typeof(VelleVan.Consts.SiEColorDeviation), DentineModel.Info.m_eIncisalDeviation))
            {
                incisalInfo.m_dValue = (int)DentineModel.Info.m_eIncisalDeviation;
                incisalInfo.eMsgAction = VelleVan.Consts.SiEMessageAction.Set;
                this.SetupIncisalSlider = incisalInfo;

                IncisalSliderValue = incisalInfo;
            }

            if (!DentineModel.Info.m_eCervicalDeviation.Equals(VelleVan.Consts.SiEColorDeviation.Ignore) && Enum.IsDefined(typeof(VelleVan.Consts.SiEColorDeviation), DentineModel.Info.m_eCervicalDeviation))
            {
                cervialInfo.m_dValue = (int)DentineModel.Info.m_eCervicalDeviation;
                cervialInfo.eMsgAction = VelleVan.Consts.SiEMessageAction.Set;
                this.SetupCervicalSlider = cervialInfo;

                CervicalSliderValue = cervialInfo;
            }
            // With the edge disabled, a single OnlyColorSelection entry replaces the whole list,
            // whatever the deviation flags say.
            if(!isIncisalEdgeEnabled)
            {
                List<ViewSelection> viewList = new List<ViewSelection>();
                viewList.Add(ViewSelection.OnlyColorSelection);
                this.ViewCollection = new ListCollectionView(viewList);
            }
            else
            {
                // SourceCollection is the List given to the ListCollectionView, so this cast gets
                // that list back. If the flag is null or the cast fails, the incisal section stays
                // as it is.
                List<ViewSelection> oldView = this.ViewCollection.SourceCollection as List<ViewSelection>;
                if (DentineModel.Info.isIncisalDeviationEnabled != null && oldView != null)
                {
                    if (DentineModel.Info.isIncisalDeviationEnabled.Value == true)
                    {
                        // Rebuilds the list in its fixed order and keeps CervicalColor only if it
                        // was already present. Example: [LabialColor, IncisalEdge] becomes
                        // [LabialColor, IncisalColor, IncisalEdge].
                        if (!oldView.Contains(ViewSelection.IncisalColor))
                        {
                            List<ViewSelection> viewList = new List<ViewSelection>();
                            viewList.Add(ViewSelection.LabialColor);
                            viewList.Add(ViewSelection.IncisalColor);
                            if (oldView.Contains(ViewSelection.CervicalColor))
                            {
                                viewList.Add(ViewSelection.CervicalColor);
                            }
                            if (isIncisalEdgeEnabled)
                            {
                                viewList.Add(ViewSelection.IncisalEdge);
                            }

                            this.ViewCollection = new ListCollectionView(viewList);
                        }

                    }
                    else
                    {
                        if (oldView.Contains(ViewSelection.IncisalColor))
                        {
                            // Removes the entry from the existing list in place and wraps that
                            // same list in a new view, so bindings see a new ViewCollection.
                            oldView.Remove(ViewSelection.IncisalColor);
                            this.ViewCollection = new ListCollectionView(oldView);
                        }
                    }
                }

                // The list is read again because the incisal step above may have replaced it.
                oldView = this.ViewCollection.SourceCollection as List<ViewSelection>;
                if (DentineModel.Info.isCervicalDeviationEnabled != null && oldView != null)
                {
                    if (DentineModel.Info.isCervicalDeviationEnabled.Value == true)
                    {
                        // Rebuilds the list and keeps IncisalColor only if present. Example:
                        // [LabialColor, IncisalColor, IncisalEdge] becomes [LabialColor,
                        // IncisalColor, CervicalColor, IncisalEdge].
                        if (!oldView.Contains(ViewSelection.CervicalColor))
                        {
                            List<ViewSelection> viewList = new List<ViewSelection>();
                            viewList.Add(ViewSelection.LabialColor);
                            if (oldView.Contains(ViewSelection.IncisalColor))
                            {
                                viewList.Add(ViewSelection.IncisalColor);
                            }
                            viewList.Add(ViewSelection.CervicalColor);
                            if (isIncisalEdgeEnabled)
                            {
                                viewList.Add(ViewSelection.IncisalEdge);
                            }

                            this.ViewCollection = new ListCollectionView(viewList);
                        }

                    }
                    else
                    {
                        if (oldView.Contains(ViewSelection.CervicalColor))
                        {
                            oldView.Remove(ViewSelection.CervicalColor);
                            this.ViewCollection = new ListCollectionView(oldView);
                        }
                    }
                }
            }

            // Only center colors are searched, and the first one with isSelected true wins. If
            // none is selected, or isSelected is null, SelectedColor and SelectedColorText keep
            // their previous values.
            foreach (VelleVan.Consts.SiSBlockShadeColorInfo blockShadeColorInfo in DentineModel.Info.m_aCenterColors)
            {
                if (blockShadeColorInfo.isSelected != null)
                {
                    if (blockShadeColorInfo.isSelected.Value == true)
                    {
                        SelectedColorText = blockShadeColorInfo.m_ShadeColorName;
                        SelectedColor = blockShadeColorInfo.m_ShadeColorHEXRGB;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds this control to the configuration layer manager when the model is visible and has
        /// at least one item, and removes it otherwise. The Contains checks stop it from being
        /// added twice or removed when absent. The check runs only when Items changes.
        /// </summary>
        void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.DentineModel.IsVisible && this.DentineModel.Items.Count > 0)
            {
                if (SiCConfigurationLayerManager.Instance.Items.Contains(this).Equals(false))
                {
                    SiCConfigurationLayerManager.Instance.Items.Add(this);
                }
            }
            else
            {
                if (SiCConfigurationLayerManager.Instance.Items.Contains(this).Equals(true))
                {
                    SiCConfigurationLayerManager.Instance.Items.Remove(this);
                }
            }
        }


        /// <summary>
        /// The command is enabled only when it comes from a ListViewItem that is itself enabled.
        /// </summary>
        void CanDoClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            ListViewItem lvitem = e.OriginalSource as ListViewItem;
            e.CanExecute = lvitem != null && lvitem.IsEnabled;
        }

        /// <summary>
        /// Ignores clicks that do not come from a ListViewItem whose DataContext is a shade color
        /// view model.
        /// </summary>
        void DoSingleClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            ListViewItem lvitem = e.OriginalSource as ListViewItem;
            if (lvitem == null) return;

            SiCBlockShadeColorInfoViewModel blockShadeColorInfoViewModel = lvitem.DataContext as SiCBlockShadeColorInfoViewModel;
            if (blockShadeColorInfoViewModel == null) return;

            // As with the sliders, Info is deep-copied and all color lists are cleared, so the
            // message names only the clicked shade.
            VelleVan.Consts.SiSMessageWFASelectionListData message = new VelleVan.Consts.SiSMessageWFASelectionListData() { selectionListKey = this.DentineModel.GuiElementKey };
            message.m_DentineBlock = SiCDeepCopyHelper.DeepCopy(this.DentineModel.Info);
            message.m_DentineBlock.m_aBottomColors.Clear();
            message.m_DentineBlock.m_aCenterColors.Clear();
            message.m_DentineBlock.m_aTopColors.Clear();

            // Copies the clicked shade's name, color, IDs and enabled and selected flags from the
            // view model as they are at this moment.
            VelleVan.Consts.SiSBlockShadeColorInfo blockShadeColorInfo = new VelleVan.Consts.SiSBlockShadeColorInfo();
            blockShadeColorInfo.m_ShadeColorName = blockShadeColorInfoViewModel.ShadeColorName;
            blockShadeColorInfo.m_ShadeColorHEXRGB = blockShadeColorInfoViewModel.ShadeColorHEXRGB;
            blockShadeColorInfo.m_uiShadeColorID = blockShadeColorInfoViewModel.ShadeColorID;
            blockShadeColorInfo.m_uiShadeGroupID = blockShadeColorInfoViewModel.ShadeGroupID;
            blockShadeColorInfo.isEnabled = blockShadeColorInfoViewModel.IsEnabled;
            blockShadeColorInfo.isSelected = blockShadeColorInfoViewModel.IsSelected;

            // The command parameter must not be null. "Top", "Center" and "Bottom" choose the
            // list, and any other string leaves all three lists empty, but the message below is
            // still sent.
            if (e.Parameter.Equals("Top"))
            {
                message.m_DentineBlock.m_aTopColors.Add(blockShadeColorInfo);
            }
            else if (e.Parameter.Equals("Center"))
            {
                message.m_DentineBlock.m_aCenterColors.Add(blockShadeColorInfo);
            }
            else if (e.Parameter.Equals("Bottom"))
            {
                message.m_DentineBlock.m_aBottomColors.Add(blockShadeColorInfo);
            }

            SiCSelectionListManager.Instance.Send(message);
        }


        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Lets properties that are not dependency properties, such as the sliders, units and
        /// ViewCollection, notify their bindings.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the handler to a local first means a listener that unsubscribes between the
            // null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, e);
            }
        }
        #endregion
    }



}
