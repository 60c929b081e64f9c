/*
 * Drives the bur change step of a mill configuration screen: two ListBox template parts show the
 * left and right bur sets, and dependency properties expose status text, bur IDs, defect flags,
 * calibration images and a device-dependent change icon to the control template. Each assignment
 * to ChangeData runs UpdateChangeData, which raises the ignoreBurListChangedEvent flag and calls
 * RefreshContent to apply the message to the status text, both bur collections, the chamber image,
 * the calibration images and finally the step menu. When the user picks a bur in either list,
 * OnBursSelectionChanged posts a value-changed response built by PrepareResponse and then clears
 * both selections. The nested StepMenu adapter adds the status message and the start and stop
 * button state to the step menu, and posts a clicked-button response through the same
 * PrepareResponse. The constructor refreshes from its data before any template is applied, so the
 * list parts are looked up only later, in OnApplyTemplate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json;
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using SiCommonGUI.Controls.StepMenu;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// The attributes tell tooling that the control template should contain two ListBox parts under
    /// these names. OnApplyTemplate looks them up with the constants below and leaves a field null
    /// when its part is missing or is not a ListBox.
    /// </summary>
    [TemplatePart(Name = TemplatePartNameLeftBurs, Type = typeof(ListBox))]
    [TemplatePart(Name = TemplatePartNameRightBurs, Type = typeof(ListBox))]
    public class SiCMillInstrumentationControl : SiCMillConfigurationStepMenuControl
    {
        private const string TemplatePartNameLeftBurs = "PART_LeftBurs";
        private const string TemplatePartNameRightBurs = "PART_RightBurs";

        /// <summary>
        /// Both fields stay null until OnApplyTemplate runs, and they also stay null if the
        /// template lacks the part. The handlers that attach and detach events check for null
        /// before they use them.
        /// </summary>
        private ListBox _rightBurs;
        private ListBox _leftBurs;


        #region Public/Protected dependency properties

        /// <summary>
        /// The registered name, not the protected wrapper, is what a template binding resolves, so
        /// the template can bind to these properties. Most string, visibility, bool and brush
        /// properties here use this metadata shape: a default value, a parent re-arrange and a
        /// re-render on change, animation prohibited, and a PropertyChanged update trigger for
        /// two-way bindings.
        /// </summary>
        protected static readonly DependencyProperty LeftBurInsertedNameProperty = DependencyProperty.Register("LeftBurInsertedName", typeof(string), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Name of left inserted bur set")]
        protected string LeftBurInsertedName
        {
            get { return (string)GetValue(LeftBurInsertedNameProperty); }
            set { SetValue(LeftBurInsertedNameProperty, value); }
        }

        protected static readonly DependencyProperty RightBurInsertedNameProperty = DependencyProperty.Register("RightBurInsertedName", typeof(string), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Name of right inserted bur set")]
        protected string RightBurInsertedName
        {
            get { return (string)GetValue(RightBurInsertedNameProperty); }
            set { SetValue(RightBurInsertedNameProperty, value); }
        }

        /// <summary>
        /// These int properties have no metadata, so they default to 0. UpdateLeftBurList and
        /// UpdateRightBurList fill the Inserted pair from iInsertedBurID and the Selected pair from
        /// iDisplayedBurID, so despite the word Type they hold bur IDs.
        /// </summary>
        protected static readonly DependencyProperty LeftBurInsertedTypeProperty = DependencyProperty.Register("LeftBurInsertedType", typeof(int), typeof(SiCMillInstrumentationControl));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Type of left inserted bur set")]
        protected int LeftBurInsertedType
        {
            get { return (int)GetValue(LeftBurInsertedTypeProperty); }
            set { SetValue(LeftBurInsertedTypeProperty, value); }
        }

        protected static readonly DependencyProperty RightBurInsertedTypeProperty = DependencyProperty.Register("RightBurInsertedType", typeof(int), typeof(SiCMillInstrumentationControl));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Type of right inserted bur set")]
        protected int RightBurInsertedType
        {
            get { return (int)GetValue(RightBurInsertedTypeProperty); }
            set { SetValue(RightBurInsertedTypeProperty, value); }
        }

        protected static readonly DependencyProperty LeftBurSelectedTypeProperty = DependencyProperty.Register("LeftBurSelectedType", typeof(int), typeof(SiCMillInstrumentationControl));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Type of left selected bur set")]
        protected int LeftBurSelectedType
        {
            get { return (int)GetValue(LeftBurSelectedTypeProperty); }
            set { SetValue(LeftBurSelectedTypeProperty, value); }
        }

        protected static readonly DependencyProperty RightBurSelectedTypeProperty = DependencyProperty.Register("RightBurSelectedType", typeof(int), typeof(SiCMillInstrumentationControl));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Type of right selected bur set")]
        protected int RightBurSelectedType
        {
            get { return (int)GetValue(RightBurSelectedTypeProperty); }
            set { SetValue(RightBurSelectedTypeProperty, value); }
        }


        /// <summary>
        /// RefreshContent sets this property from the message on every refresh. With the
        /// ultra-modern style, line breaks are first turned into spaces.
        /// </summary>
        protected static readonly DependencyProperty StatusMessageTextProperty = DependencyProperty.Register("StatusMessageText", typeof(string), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Status message")]
        protected string StatusMessageText
        {
            get { return (string)GetValue(StatusMessageTextProperty); }
            set { SetValue(StatusMessageTextProperty, value); }
        }

        /// <summary>
        /// The default is Hidden rather than Collapsed, so a button that is not shown still keeps
        /// its layout space in the template.
        /// </summary>
        protected static readonly DependencyProperty StartBtnVisibilityProperty = DependencyProperty.Register("StartBtnVisibility", typeof(Visibility), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Start button visiblity")]
        protected Visibility StartBtnVisibility
        {
            get { return (Visibility)GetValue(StartBtnVisibilityProperty); }
            set { SetValue(StartBtnVisibilityProperty, value); }
        }

        protected static readonly DependencyProperty StopBtnVisibilityProperty = DependencyProperty.Register("StopBtnVisibility", typeof(Visibility), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Stop button visiblity")]
        protected Visibility StopBtnVisibility
        {
            get { return (Visibility)GetValue(StopBtnVisibilityProperty); }
            set { SetValue(StopBtnVisibilityProperty, value); }
        }

        /// <summary>
        /// Both buttons start enabled, and they stay enabled until something assigns these
        /// properties.
        /// </summary>
        protected static readonly DependencyProperty IsStartBtnEnabledProperty = DependencyProperty.Register("IsStartBtnEnabled", typeof(bool), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Is start button enabled")]
        protected bool IsStartBtnEnabled
        {
            get { return (bool)GetValue(IsStartBtnEnabledProperty); }
            set { SetValue(IsStartBtnEnabledProperty, value); }
        }

        protected static readonly DependencyProperty IsStopBtnEnabledProperty = DependencyProperty.Register("IsStopBtnEnabled", typeof(bool), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Is stop button enabled")]
        protected bool IsStopBtnEnabled
        {
            get { return (bool)GetValue(IsStopBtnEnabledProperty); }
            set { SetValue(IsStopBtnEnabledProperty, value); }
        }

        protected static readonly DependencyProperty StartBtnTextProperty = DependencyProperty.Register("StartBtnText", typeof(string), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Start Button Text")]
        protected string StartBtnText
        {
            get { return (string)GetValue(StartBtnTextProperty); }
            set { SetValue(StartBtnTextProperty, value); }
        }

        protected static readonly DependencyProperty StopBtnTextProperty = DependencyProperty.Register("StopBtnText", typeof(string), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Stop Button Text")]
        protected string StopBtnText
        {
            get { return (string)GetValue(StopBtnTextProperty); }
            set { SetValue(StopBtnTextProperty, value); }
        }

        /// <summary>
        /// Unlike the neighbouring properties, the three change-option flags only request a
        /// re-render and do not re-arrange the parent. All three start false.
        /// </summary>
        protected static readonly DependencyProperty IsChangeLeftCheckedProperty = DependencyProperty.Register("IsChangeLeftChecked", typeof(bool), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Is change left option checked")]
        protected bool IsChangeLeftChecked
        {
            get { return (bool)GetValue(IsChangeLeftCheckedProperty); }
            set { SetValue(IsChangeLeftCheckedProperty, value); }
        }

        protected static readonly DependencyProperty IsChangeBothCheckedProperty = DependencyProperty.Register("IsChangeBothChecked", typeof(bool), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Is change both option checked")]
        protected bool IsChangeBothChecked
        {
            get { return (bool)GetValue(IsChangeBothCheckedProperty); }
            set { SetValue(IsChangeBothCheckedProperty, value); }
        }

        protected static readonly DependencyProperty IsChangeRightCheckedProperty = DependencyProperty.Register("IsChangeRightChecked", typeof(bool), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Is change right option checked")]
        protected bool IsChangeRightChecked
        {
            get { return (bool)GetValue(IsChangeRightCheckedProperty); }
            set { SetValue(IsChangeRightCheckedProperty, value); }
        }

        /// <summary>
        /// RefreshContent overwrites this property only when the message carries a value for it, so
        /// a null in the message keeps the current setting.
        /// </summary>
        protected static readonly DependencyProperty IsListSelectionEnabledProperty = DependencyProperty.Register("IsListSelectionEnabled", typeof(bool), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Is list selection enabled")]
        protected bool IsListSelectionEnabled
        {
            get { return (bool)GetValue(IsListSelectionEnabledProperty); }
            set { SetValue(IsListSelectionEnabledProperty, value); }
        }

        protected static readonly DependencyProperty IsListSelectionActiveProperty = DependencyProperty.Register("IsListSelectionActive", typeof(bool), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Is list selection active")]
        protected bool IsListSelectionActive
        {
            get { return (bool)GetValue(IsListSelectionActiveProperty); }
            set { SetValue(IsListSelectionActiveProperty, value); }
        }


        /// <summary>
        /// RefreshCalibrationTriangle sets both brushes from application resources. TryFindResource
        /// returns null for a key it cannot find, and the as cast yields null for a non-Brush, so
        /// either brush can end up null.
        /// </summary>
        protected static readonly DependencyProperty CalibTriangleProperty = DependencyProperty.Register("CalibTriangle", typeof(Brush), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("CalibTriangle")]
        protected Brush CalibTriangle
        {
            get { return (Brush)base.GetValue(CalibTriangleProperty); }
            set { base.SetValue(CalibTriangleProperty, value); }
        }

        protected static readonly DependencyProperty CalibPinProperty = DependencyProperty.Register("CalibPin", typeof(Brush), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));
        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("CalibPin")]
        protected Brush CalibPin
        {
            get { return (Brush)base.GetValue(CalibPinProperty); }
            set { base.SetValue(CalibPinProperty, value); }
        }


        /// <summary>
        /// The defect flags are registered without metadata, so they default to false. The update
        /// methods write them only when the message carries a defect value, so an absent value
        /// keeps whatever was shown before.
        /// </summary>
        protected static readonly DependencyProperty isLeftInsertedBrokenProperty = DependencyProperty.Register("isLeftInsertedBroken", typeof(Boolean), typeof(SiCMillInstrumentationControl));
        protected Boolean isLeftInsertedBroken
        {
            get { return (Boolean)GetValue(isLeftInsertedBrokenProperty); }
            set { SetValue(isLeftInsertedBrokenProperty, value); }
        }

        protected static readonly DependencyProperty isRightInsertedBrokenProperty = DependencyProperty.Register("isRightInsertedBroken", typeof(Boolean), typeof(SiCMillInstrumentationControl));
        protected Boolean isRightInsertedBroken
        {
            get { return (Boolean)GetValue(isRightInsertedBrokenProperty); }
            set { SetValue(isRightInsertedBrokenProperty, value); }
        }


        /// <summary>
        /// ChamberImageChanged sets this icon to a resource that depends on the device type. It
        /// stays null until a supported device type arrives, or when the matching resource key is
        /// not found.
        /// </summary>
        public static readonly DependencyProperty ChangeBurIconProperty = DependencyProperty.Register(
       "ChangeBurIcon",
        typeof(Brush),
        typeof(SiCMillInstrumentationControl),
         new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Property will be visible in Property GridView
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("MyDescription")]
        public Brush ChangeBurIcon
        {
            get { return (Brush)GetValue(ChangeBurIconProperty); }
            set { SetValue(ChangeBurIconProperty, value); }
        }

        /// <summary>
        /// The change callback runs only when the stored value actually differs. Sending the same
        /// device type again therefore does not look up the icon again, and the default Undefined
        /// never triggers it.
        /// </summary>
        private static readonly DependencyProperty ChamberImageProperty = DependencyProperty.Register("ChamberImage", typeof(SiEDeviceType), typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(SiEDeviceType.SI_E_DEVICETYPE_UNDEFINED, ChamberImageChanged));

        private SiEDeviceType ChamberImage
        {
            get { return (SiEDeviceType)GetValue(ChamberImageProperty); }
            set { SetValue(ChamberImageProperty, value); }
        }

        /// <summary>
        /// Maps the new device type to one of the bur change icon resources and stores it in
        /// ChangeBurIcon. WPF calls this after the new value is stored, so when a case throws,
        /// ChamberImage already holds the rejected type while ChangeBurIcon keeps its previous
        /// brush.
        /// </summary>
        private static void ChamberImageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            Brush brush;

            SiCMillInstrumentationControl thisDependencyObject = sender as SiCMillInstrumentationControl;
            // Undefined, the CEREC lab types and any unknown value throw. RefreshChamberImage
            // filters out Undefined first, and RefreshContent catches the exception around
            // RefreshChamberImage, so the rest of the refresh still runs.
            SiEDeviceType type = (SiEDeviceType)args.NewValue;
            switch (type)
            {
                case SiEDeviceType.SI_E_DEVICETYPE_UNDEFINED:
                    throw new NotImplementedException("SiEDeviceType not supported");
                case SiEDeviceType.SI_E_DEVICETYPE_MC_BODY_CS:
                    brush = Application.Current.TryFindResource("IDI_MCLBURCHANGECS") as Brush;
                    thisDependencyObject.ChangeBurIcon = brush;
                    break;
                case SiEDeviceType.SI_E_DEVICETYPE_MC_BODY_LS:
                    brush = Application.Current.TryFindResource("IDI_MCLBURCHANGELS") as Brush;
                    thisDependencyObject.ChangeBurIcon = brush;
                    break;
                case SiEDeviceType.SI_E_DEVICETYPE_MC_XL_CS:
                    brush = Application.Current.TryFindResource("IDI_MCXLBURCHANGECS") as Brush;
                    thisDependencyObject.ChangeBurIcon = brush;
                    break;
                // These two XL types share a single icon key.
                case SiEDeviceType.SI_E_DEVICETYPE_MC_XL_LS:
                case SiEDeviceType.SI_E_DEVICETYPE_MC_XL_TALAORASIDA:
                    brush = Application.Current.TryFindResource("IDI_MCXLBURCHANGELS") as Brush;
                    thisDependencyObject.ChangeBurIcon = brush;
                    break;
                // The X body types and X5 reuse the same resource key as MC_XL_CS.
                case SiEDeviceType.SI_E_DEVICETYPE_MC_X_BODY_CS:
                case SiEDeviceType.SI_E_DEVICETYPE_MC_X_BODY_LS:
                case SiEDeviceType.SI_E_DEVICETYPE_MC_X_TALAORASIDA:
                case SiEDeviceType.SI_E_DEVICETYPE_MC_X5:
                    brush = Application.Current.TryFindResource("IDI_MCXLBURCHANGECS") as Brush;
                    thisDependencyObject.ChangeBurIcon = brush;
                    break;
                case SiEDeviceType.SI_E_DEVICETYPE_CEREC_LABÖ_CS:
                case SiEDeviceType.SI_E_DEVICETYPE_CEREC_LABÖ_LS:
                    throw new NotImplementedException("SiEDeviceType not supported");
                default:
                    throw new NotImplementedException("SiEDeviceType not supported");
            }
        }
        #endregion

        #region Private/Protected attributes

        /// <summary>
        /// Although the element type is SiCMillBur, the update loops enumerate this collection as
        /// SiCMillInstrumentationControlLeftBur, so it must hold only that subclass. The same
        /// applies to the right collection with the right-side subclass. Replacing a collection
        /// through its setter raises no change notification, so bindings that already read the old
        /// instance keep showing it.
        /// </summary>
        protected ObservableCollection<SiCMillBur> leftBursList = new ObservableCollection<SiCMillBur>();
        public ObservableCollection<SiCMillBur> LeftBursList
        {
            get { return leftBursList; }
            set { leftBursList = value; }
        }
        protected ObservableCollection<SiCMillBur> rightBursList = new ObservableCollection<SiCMillBur>();
        public ObservableCollection<SiCMillBur> RightBursList
        {
            get { return rightBursList; }
            set { rightBursList = value; }
        }

        protected SiENewMillSelectionListButtonType startButtonType = SiENewMillSelectionListButtonType.SI_E_SELECTIONLISTBUTTONTYPE_UNDEFINED;
        protected SiENewMillSelectionListButtonType stopButtonType = SiENewMillSelectionListButtonType.SI_E_SELECTIONLISTBUTTONTYPE_UNDEFINED;

        /// <summary>
        /// This field holds the latest message. The StepMenu adapter reads sStatusMessage, the
        /// button states and sRestorationID from it, and PrepareResponse reads keyContext from it.
        /// </summary>
        private SiSMessageGUIInstrumentsChangeData changeData;
        /// <summary>
        /// The data, which come to display from Cerec Core
        /// </summary>
        public SiSMessageGUIInstrumentsChangeData ChangeData
        {
            get { return changeData; }
            // The value is stored before the refresh runs, so code that the refresh triggers, such
            // as the step menu update, already sees the new data through ChangeData. A null value
            // is stored, but UpdateChangeData ignores it and the display keeps its previous
            // content.
            set
            {
                changeData = value;
                UpdateChangeData(changeData);
            }
        }

        /// <summary>
        /// This flag is true only while RefreshContent runs. It keeps OnBursSelectionChanged from
        /// posting responses for selection changes caused by the refresh, and it makes
        /// UpdateChangeData reject a nested call.
        /// </summary>
        protected bool ignoreBurListChangedEvent;
        #endregion

        #region Constructors

        public SiCMillInstrumentationControl(SiSMessageGUIInstrumentsChangeData data)
            : base()
        {
            // Assigning ChangeData here runs a full refresh into the bur collections before
            // OnApplyTemplate, while _leftBurs and _rightBurs are still null.
            RegisterMessages();
            ChangeData = data;
            // Loaded and Unloaded attach and detach the list selection handlers, so a control that
            // is taken out of the visual tree stops posting selection responses.
            this.Unloaded += new RoutedEventHandler(OnUnloaded);
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        static SiCMillInstrumentationControl()
        {
            // This override makes WPF look up the default style, and with it the template that
            // supplies PART_LeftBurs and PART_RightBurs, by this type instead of by the base
            // class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillInstrumentationControl), new FrameworkPropertyMetadata(typeof(SiCMillInstrumentationControl)));
        }

        #endregion
        #region Private/Protected methods
        /// <summary>
        /// Registration of messages, that can be sent from this control
        /// </summary>
        protected void RegisterMessages()
        {

        }
        public void UnregisterMessages()
        {

        }

        /// <summary>
        /// Fills in additional fields of the response structure
        /// </summary>
        /// <param name="eAction"></param>
        /// <param name="eButtonType"></param>
        /// <returns></returns>
        protected SiSInstrumentsChangeResponseData PrepareResponse(SiENewMillChangeResponseAction eAction, SiENewMillSelectionListButtonType eButtonType)
        {
            // Combines the context key of the current message with the given action and button,
            // and with the IDs of the buurs selected in the two list boxes. Because
            // OnBursSelectionChanged resets both selections after each selection it handles, a
            // response built later for a button click usually carries 0 for both IDs.
            SiSInstrumentsChangeResponseData data = new SiSInstrumentsChangeResponseData();
            data.keyContext = ChangeData.keyContext;
            data.eAction = eAction;
            data.eButtonType = eButtonType;
            // A list with no selection gives the ID 0. For example, left bur 7 selected and
            // nothing selected on the right gives iSelectedLeftBurID 7 and iSelectedRightBurID 0.
            // The casts require the list items to be the left and right wrapper types.
            SiCMillInstrumentationControlLeftBur leftBur = (SiCMillInstrumentationControlLeftBur)_leftBurs.SelectedItem;
            data.iSelectedLeftBurID = leftBur == null ? 0 : leftBur.Bur.m_iBurID;
            SiCMillInstrumentationControlRightBur rightBur = (SiCMillInstrumentationControlRightBur)_rightBurs.SelectedItem;
            data.iSelectedRightBurID = rightBur == null ? 0 : rightBur.Bur.m_iBurID;
            return data;
        }

        /// <summary>
        /// Updates the displayed data with a new set
        /// </summary>
        /// <param name="data"></param>
        protected void UpdateChangeData(SiSMessageGUIInstrumentsChangeData data)
        {
            // A null message is ignored, and everything already on screen stays as it is.
            if (data == null)
            {
                return;
            }
            // This check sits outside the try block. A nested assignment made during a refresh
            // throws here, that exception reaches the outer call's catch, and the outer refresh
            // stops at that point.
            if (this.ignoreBurListChangedEvent == true)
            {
                throw new ArgumentException("Nested ChangeData() call detected !");
            }
            this.ignoreBurListChangedEvent = true;
            // The catch discards any exception from the refresh, so a failing step leaves the
            // earlier steps applied and skips the later ones.
            try
            {
                RefreshContent(data);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Clearing the flag in finally ensures the next ChangeData assignment is accepted
                // and user selections post responses again, even after a failed refresh.
                this.ignoreBurListChangedEvent = false;
            }

        }

        /// <summary>
        /// Turns each line break into a single space, so a multi-line status message fits on one
        /// line. A null or empty string is returned unchanged.
        /// </summary>
        private static String ClearLineFeed(String str)
        {
            if (String.IsNullOrEmpty(str))
                return str;

            // The CRLF pair is replaced first so that a Windows line break becomes one space
            // rather than two. For example, "a\r\nb" becomes "a b", while "a\n\rb" becomes "a  b"
            // with two spaces.
            return str.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
        }

        /// <summary>
        /// Fills new content into displayed data
        /// </summary>
        /// <param name="data"></param>
        protected void RefreshContent(SiSMessageGUIInstrumentsChangeData data)
        {
            // Only the ultra-modern style flattens the message. The other styles keep its line
            // breaks and also get the message as a step menu item from StepMenu.
            if (FenraNo.SiCThemeSettings.CurrentControlStyle != EControlStyle.EC_ULTRA_MODERN)
                StatusMessageText = data.sStatusMessage;
            else
                StatusMessageText = ClearLineFeed(data.sStatusMessage);
            // The message field is a nullable bool, and the comparison with true turns it into a
            // plain bool once a value is present.
            if (data.isListSelectionEnabled != null)
                IsListSelectionEnabled = data.isListSelectionEnabled == true;
            // Exceptions from RefreshBurLists and RefreshCalibrationTriangle are not caught in
            // this method. They end the refresh early and skip the step menu update, and only the
            // chamber image step has its own guard.
            RefreshBurLists(data);
            // A device type the image switch rejects keeps the last picture and does not stop the
            // calibration and step menu refresh below.
            try
            {
                RefreshChamberImage(data.eDeviceType);
            }
            catch (System.Exception)
            {
            }
            RefreshCalibrationTriangle(data.eCalibSpecimen);
            // The menu update comes last. The adapter reads the button state and status text from
            // ChangeData, which the property setter assigned before this refresh started.
            StepMenuAdapter.UpdateMenu();
        }

        private void RefreshChamberImage(SiEDeviceType type)
        {
            // Undefined is never written, so a message without a device type keeps the previous
            // chamber image and does not reach the callback that throws for it.
            if (!type.Equals(SiEDeviceType.SI_E_DEVICETYPE_UNDEFINED))
            {
                ChamberImage = type;
            }
        }

        /// <summary>
        /// Fills new calibration triangle into displayed data
        /// </summary>
        /// <param name="calib"></param>
        protected void RefreshCalibrationTriangle(SiENewMillCalibSpecimen calib)
        {
            // Each known specimen sets a triangle and its matching pin. For example, MODEL05_90
            // selects the large M05 triangle with the same pin as MODEL05_0. Values without a case
            // leave both brushes as they were.
            switch (calib)
            {
                case SiENewMillCalibSpecimen.SI_E_MILLCALIBSPECIMEN_C03:
                    CalibTriangle = Application.Current.TryFindResource("IDI_CalibSpecimenC03") as Brush;
                    CalibPin = Application.Current.TryFindResource("IDI_CalibPinMCL") as Brush;
                    break;
                case SiENewMillCalibSpecimen.SI_E_MILLCALIBSPECIMEN_MODEL05_0:
                    CalibTriangle = Application.Current.TryFindResource("IDI_CalibSpecimenM05") as Brush;
                    CalibPin = Application.Current.TryFindResource("IDI_CalibPinMCXL") as Brush;
                    break;
                case SiENewMillCalibSpecimen.SI_E_MILLCALIBSPECIMEN_MODEL05_90:
                    CalibTriangle = Application.Current.TryFindResource("IDI_CalibSpecimenM05Large") as Brush;
                    CalibPin = Application.Current.TryFindResource("IDI_CalibPinMCXL") as Brush;
                    break;
                // NONE removes only the triangle, and CalibPin keeps the pin brush from the last
                // specimen.
                case SiENewMillCalibSpecimen.SI_E_MILLCALIBSPECIMEN_NONE:
                    CalibTriangle = null;
                    break;
            }
        }

        /// <summary>
        /// Fills in sets of bur lists into displayed data
        /// </summary>
        /// <param name="data"></param>
        protected void RefreshBurLists(SiSMessageGUIInstrumentsChangeData data)
        {
            // The right list is updated before the left, and the two updates share no state. An
            // exception in the right update leaves the left list unchanged.
            UpdateRightBurList(data);
            UpdateLeftBurList(data);
        }

        /// <summary>
        /// Fills in new data of the right bur list
        /// </summary>
        /// <param name="data"></param>
        protected void UpdateRightBurList(SiSMessageGUIInstrumentsChangeData data)
        {
            // These assignments run before the optional clear and before the item loop, so the
            // inserted and displayed IDs update even when the bur list in the message is empty.
            RightBurInsertedType = data.RightBurs.iInsertedBurID;
            RightBurSelectedType = data.RightBurs.iDisplayedBurID;
            if (data.RightBurs.isInsertedBurDefect.HasValue)
                isRightInsertedBroken = data.RightBurs.isInsertedBurDefect.Value;
            // A nullable true here means the message carries a full list, so the old entries are
            // dropped before the items below are applied. Otherwise the items are applied as
            // changes to the current list.
            if (data.isClearBurListsFirst != null && data.isClearBurListsFirst == true)
            {
                rightBursList.Clear();
            }
            // Each entry carries its own action: REMOVE drops the entry with that ID, ADD and
            // UPDATE both act as an upsert keyed by m_iBurID, and any other action is ignored.
            foreach (SiSNewMillAvailableBur bur in data.RightBurs.aBurList)
            {
                switch (bur.eMsgAction)
                {
                    case SiEMessageAction.SI_E_MSG_ACTIONREMOVE:
                        // REMOVE removes at most the first entry with a matching ID, and an ID
                        // that is not in the list is ignored.
                        foreach (SiCMillInstrumentationControlRightBur tmpBur in rightBursList)
                        {
                            if (tmpBur.Bur.m_iBurID == bur.m_iBurID)
                            {
                                rightBursList.Remove(tmpBur);
                                // The loop must break straight after Remove, because the next step
                                // of enumerating a modified ObservableCollection throws
                                // InvalidOperationException.
                                break;
                            }
                        }
                        break;
                    case SiEMessageAction.SI_E_MSG_ACTIONADD:
                    case SiEMessageAction.SI_E_MSG_ACTIONUPDATE:
                        // When the ID already exists, its wrapper keeps its position and only gets
                        // the new bur data, so ADD for an existing ID behaves like UPDATE.
                        bool bFound = false;
                        foreach (SiCMillInstrumentationControlRightBur tmpBur in rightBursList)
                        {
                            if (tmpBur.Bur.m_iBurID == bur.m_iBurID)
                            {
                                tmpBur.Bur = bur;
                                bFound = true;
                                break;
                            }
                        }
                        if (bFound == false)
                        {
                            // A new bur goes to the end, and the last-element flag moves with it.
                            // For example, with [A(last)], adding B gives a count of 2, so B
                            // becomes last and A is cleared.
                            rightBursList.Add(new SiCMillInstrumentationControlRightBur(bur));
                            int iCount = rightBursList.Count;
                            if (iCount > 0)
                            {
                                rightBursList[iCount - 1].IsLastElement = true;
                                if (iCount > 1)
                                {
                                    rightBursList[iCount - 2].IsLastElement = false;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Fills in new data of the left bur list
        /// </summary>
        /// <param name="data"></param>
        protected void UpdateLeftBurList(SiSMessageGUIInstrumentsChangeData data)
        {
            // Works like UpdateRightBurList, applied to LeftBurs, leftBursList and the left
            // wrapper type.
            LeftBurInsertedType = data.LeftBurs.iInsertedBurID;
            LeftBurSelectedType = data.LeftBurs.iDisplayedBurID;
            if (data.LeftBurs.isInsertedBurDefect.HasValue)
                isLeftInsertedBroken = data.LeftBurs.isInsertedBurDefect.Value;
            if (data.isClearBurListsFirst != null && data.isClearBurListsFirst == true)
            {
                leftBursList.Clear();
            }
            foreach (SiSNewMillAvailableBur bur in data.LeftBurs.aBurList)
            {
                switch (bur.eMsgAction)
                {
                    case SiEMessageAction.SI_E_MSG_ACTIONREMOVE:
                        foreach (SiCMillInstrumentationControlLeftBur tmpBur in leftBursList)
                        {
                            if (tmpBur.Bur.m_iBurID == bur.m_iBurID)
                            {
                                // The break after Remove is needed here as well, so that the
                                // enumeration does not continue over the modified collection.
                                leftBursList.Remove(tmpBur);
                                break;
                            }
                        }
                        break;
                    case SiEMessageAction.SI_E_MSG_ACTIONADD:
                    case SiEMessageAction.SI_E_MSG_ACTIONUPDATE:
                        bool bFound = false;
                        foreach (SiCMillInstrumentationControlLeftBur tmpBur in leftBursList)
                        {
                            if (tmpBur.Bur.m_iBurID == bur.m_iBurID)
                            {
                                tmpBur.Bur = bur;
                                bFound = true;
                                break;
                            }
                        }
                        if (bFound == false)
                        {
                            leftBursList.Add(new SiCMillInstrumentationControlLeftBur(bur));
                            int iCount = leftBursList.Count;
                            if (iCount > 0)
                            {
                                leftBursList[iCount - 1].IsLastElement = true;
                                if (iCount > 1)
                                {
                                    leftBursList[iCount - 2].IsLastElement = false;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
        #region	Event Handling
        /// <summary>
        /// Handler for event "Unloaded"
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs args)
        {
            // Detaches the selection handlers so an unloaded control no longer posts responses.
            // The fields may still be null if no template was ever applied.
            UnregisterMessages();
            if (_leftBurs != null)
                _leftBurs.SelectionChanged -= OnBursSelectionChanged;

            if (_rightBurs != null)
                _rightBurs.SelectionChanged -= OnBursSelectionChanged;
        }

        private void OnLoaded(object sender, RoutedEventArgs args)
        {
            // Re-attaches the handlers that OnUnloaded removed, so a control that is unloaded and
            // then loaded again still reacts to selections.
            RegisterMessages();
            if (_leftBurs != null)
                _leftBurs.SelectionChanged += OnBursSelectionChanged;

            if (_rightBurs != null)
                _rightBurs.SelectionChanged += OnBursSelectionChanged;

            // An analytics event is logged on every load, including each reload.
            Diagnostics.SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "config", "tool_change");
        }

        /// <summary>
        /// This method is invoked when the applyTemplate method is called. 
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The lookups use as casts, so a missing part or a part of another type leaves its
            // field null, and the later event hookups skip it.
            _leftBurs = base.GetTemplateChild(TemplatePartNameLeftBurs) as ListBox;
            _rightBurs = base.GetTemplateChild(TemplatePartNameRightBurs) as ListBox;
            if (_leftBurs != null)
                _leftBurs.SelectionChanged += OnBursSelectionChanged;

            if (_rightBurs != null)
                _rightBurs.SelectionChanged += OnBursSelectionChanged;
        }

        protected void OnBursSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // The handler only acts when either list has a selection. Setting both indexes to -1
            // below raises SelectionChanged again, and that second call fails this test, so it
            // neither posts nor recurses.
            if (_leftBurs.SelectedIndex > -1 || _rightBurs.SelectedIndex > -1)
            {
                // During a refresh the flag suppresses the response, but the selection below is
                // still cleared, so a collection change cannot leave a bur selected.
                if (this.ignoreBurListChangedEvent == false)
                {
                    SiCAPIMessageGUIInstrumentsChangeResponseLevel3 response = new SiCAPIMessageGUIInstrumentsChangeResponseLevel3(this.PrepareResponse(SiENewMillChangeResponseAction.SI_E_MILLCHANGERESPONSEACTION_VALUECHANGED, SiENewMillSelectionListButtonType.SI_E_SELECTIONLISTBUTTONTYPE_UNDEFINED));

                    response.Post();
                }

                // Clearing both lists after each selection turns the list boxes into pick buttons:
                // every click posts once and leaves nothing selected, so the same bur can be
                // picked again.
                _leftBurs.SelectedIndex = -1;
                _rightBurs.SelectedIndex = -1;
            }
        }
        #endregion

        /// <summary>
        /// This adapter connects the control to the step menu. It adds the status message and the
        /// start and stop button states from the control's ChangeData, and posts a response
        /// whenever a menu button is clicked.
        /// </summary>
        class StepMenu : SiCMillConfigurationStepMenuAdapter
        {
            private SiCMillInstrumentationControl _ctrl;

            public StepMenu(SiCMillInstrumentationControl ctrl)
            {
                _ctrl = ctrl;
            }

            protected override void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction)
            {
                // The status item is added only outside the ultra-modern style. In that style the
                // message is shown only through StatusMessageText.
                if (FenraNo.SiCThemeSettings.CurrentControlStyle != EControlStyle.EC_ULTRA_MODERN)
                    menu.items.Add(new VelleVan.Consts.SiSMenuItem
                    {
                        eMenuItemFunction = SiEMenuItemFunction.SI_E_MENUITEMFUNCTION_STATUSMESSAGE,
                        eMsgAction = itemAction,
                        sData = _ctrl.ChangeData.sStatusMessage
                    });

                // For each of the two buttons, the entry is looked up by its button type, and only
                // the visibility and enabled values that the message actually supplies overwrite
                // the entry's current state.
                SiSNewMillSelectionListButton startButton = _ctrl.ChangeData.StartButton;
                var b = GetButton(startButton.eButtonType);
                if (startButton.isVisible.HasValue)
                    b.IsVisible = startButton.isVisible.Value;

                if (startButton.isEnabled.HasValue)
                    b.IsEnabled = startButton.isEnabled.Value;


                SiSNewMillSelectionListButton stopButton = _ctrl.ChangeData.StopButton;
                b = GetButton(stopButton.eButtonType);
                if (stopButton.isVisible.HasValue)
                    b.IsVisible = stopButton.isVisible.Value;

                if (stopButton.isEnabled.HasValue)
                    b.IsEnabled = stopButton.isEnabled.Value;
                
                // The base implementation runs after the button states are updated, so the menu it
                // builds reflects the new values.
                base.CreateAndUpdateMenuOverride(menu, itemAction);
            }

			protected override void OnMenuCreated(SiCStepMenuModel stepMenuProxy, SiSMessageGUIMenuData menu)
			{
				base.OnMenuCreated(stepMenuProxy, menu);

				// A step tied to a restoration ID gets the mill progress priority. Without an ID,
				// the priority stays as the base set it.
				if (!string.IsNullOrEmpty(RestorationId))
				{
					stepMenuProxy.Priority = SiEStepMenuPriorities.MillProgress;
				}
			}

			protected override void SendRespond(SiENewMillSelectionListButtonType buttonType)
            {
                // The button click response uses the same PrepareResponse as list selections, with
                // the clicked-button action and the type of the button that was pressed.
                SiCAPIMessageGUIInstrumentsChangeResponseLevel3 response = new SiCAPIMessageGUIInstrumentsChangeResponseLevel3(_ctrl.PrepareResponse(SiENewMillChangeResponseAction.SI_E_MILLCHANGERESPONSEACTION_CLICKEDBUTTON, buttonType));

                response.Post();
            }

            protected override SiCMenuKey CreateMenuKey()
            {
                // Without a restoration ID, the key is made from the type name, '#' and this
                // adapter's hash code, so each adapter has its own change-select menu. With an ID,
                // adapters that share the ID build the same key.
                string restorationId = RestorationId;
                if (string.IsNullOrEmpty(restorationId))
                {
                    return new SiCMenuKey(SiEMenuTarget.SI_E_MENUTARGET_CHANGE_SELECT, SiEMenuTargetKind.SI_E_MENUTARGETKIND_INSTRUMENTS, this.GetType().Name + "#" + this.GetHashCode());
                }

                return new SiCMenuKey(SiEMenuTarget.SI_E_MENUTARGET_SELECT_MILLING_UNIT, SiEMenuTargetKind.SI_E_MENUTARGETKIND_ASSIMILATION, restorationId);
            }

            protected string RestorationId
            {
                // This getter returns null when the control has no data, so CreateMenuKey and
                // OnMenuCreated then take their no-ID path.
                get
                {
                    var data = _ctrl.ChangeData;
                    if (data == null)
                    {
                        return null;
                    }

                    return data.sRestorationID;
                }
            }
        }

        protected override SiCStepMenuAdapter CreateStepMenuAdapter()
        {
            // Each control gets its own adapter, and the adapter reads the control's ChangeData
            // whenever the menu is built or updated.
            return new StepMenu(this);
        }

    }
}
