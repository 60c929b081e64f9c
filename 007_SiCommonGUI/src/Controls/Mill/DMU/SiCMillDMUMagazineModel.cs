/*
 * Holds the WPF-side state for a mill's DMU magazine selection list. That state is a list of
 * magazine entries plus, for the entry marked selected, six slot bur lists, the bur inserted in
 * each slot, and blank and block-holder preview data. Incoming data arrives through AddItem,
 * UpdateItem, RemoveItem and ClearItems, which raise ModelUpdating before calling the base list;
 * the matching OnItem hooks cache the selected view model, push it into MagazinSelection, rebuild
 * the slot lists and lower the flag again. While ModelUpdating is true, the MagazinSelection
 * coerce callback pins the selection to the cached element and its change callback posts nothing;
 * once the flag is false, picking a different magazine posts a selection response keyed by
 * ActualData. Assigning ActualData separately fills the preview, material colour, blank name and
 * inserted-blank colours, and ListUpdateCompleted recounts magazines and empties the slots when
 * nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.Mill.DMU
{
    /// <summary>
    /// Gets its list handling from SiCSelectionListModel over SiSDMUMagazine records and implements
    /// SiIMonolithicList, whose ListUpdateStarted and ListUpdateCompleted members bracket a batch
    /// of item changes. Most derived state is written with SetCurrentValue. In WPF that call
    /// changes the effective value without replacing a binding or a local value that feeds the
    /// property, so bindings declared in XAML keep working after the model changes a value.
    /// </summary>
    class SiCMillDMUMagazineModel : SiCSelectionListModel<SiSDMUMagazine>, SiIMonolithicList
    {
        /// <summary>
        /// Single-bit mask (2 to the power 24), tested against MagazineFlags in SetupSlots with a
        /// bitwise AND. For example, flags 16777219 contain the bit, so SlotSelectionActive becomes
        /// true; flags 3 do not contain it, so SlotSelectionActive becomes false.
        /// </summary>
        private const uint MagazineFlagCanEditSlots = 16777216u;

        /// <summary>
        /// View model of the magazine last marked selected by incoming data. It is assigned in
        /// OnItemAdded and OnItemUpdated, and cleared when a selected entry is removed or when the
        /// list is cleared. The MagazinSelection coerce callback falls back to it while
        /// ModelUpdating is true. The change callback compares its MagazineID with the new value to
        /// decide whether a response is posted.
        /// </summary>
        private SiCDMUMagazineViewModel _selectedElement;
        private static Dictionary<string, ImageSource> GUIDImages = new Dictionary<string, ImageSource>();

        /// <summary>
        /// Image produced from the main blank's GUID in ActualDataPropertyChanged and exposed
        /// through PreviewThumbnail. It is replaced only when a message carries a non-empty GUID,
        /// so the previous image stays otherwise.
        /// </summary>
        private ImageSource _previewThumbnail;
        /// <summary>
        /// Backing fields for the burs currently inserted in slots 1 to 6. UpdateBurLists fills
        /// them only when the inserted list has exactly six entries, ResetSlots sets them to null,
        /// and UpdateInstrumentCounter counts them.
        /// </summary>
        private SiCMillDMUMagazineBur _insertedBurSlot1;
        private SiCMillDMUMagazineBur _insertedBurSlot2;
        private SiCMillDMUMagazineBur _insertedBurSlot3;
        private SiCMillDMUMagazineBur _insertedBurSlot4;
        private SiCMillDMUMagazineBur _insertedBurSlot5;
        private SiCMillDMUMagazineBur _insertedBurSlot6;

        /// <summary>
        /// ListCollectionView over the base Items collection, created once in the constructor and
        /// never replaced. ListUpdateCompleted refreshes it so that a view bound to it re-evaluates
        /// after each batch.
        /// </summary>
        private readonly ListCollectionView _viewCollection;

        #region Dependency Properties

        #region "MagazinCounter"

        /// <summary>
        /// Count the inserted Magazine => MagazinCounter
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Counter for Magazincount")]
        public int MagazinCounter
        {
            get
            {
                // Number of entries whose MagazineID differs from the GetNoInstrumentKey value. It
                // is written by ListUpdateCompleted after each batch and starts at 0.
                return (int)GetValue(MagazinCounterProperty);
            }
            set
            {
                SetValue(MagazinCounterProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="MagazinCounter"/>.
        /// </summary>
        public static readonly DependencyProperty MagazinCounterProperty = DependencyProperty.Register(
            "MagazinCounter",
            typeof(int),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(default(int)));

        #endregion "MagazinCounter"

        /// <summary>
        /// Plain CLR property backed by _previewThumbnail rather than a dependency property. Its
        /// setter raises OnPropertyChanged on every assignment, so bindings see each new image even
        /// if it equals the old one.
        /// </summary>
        public ImageSource PreviewThumbnail { get => _previewThumbnail; set { _previewThumbnail = value; OnPropertyChanged(nameof(this.PreviewThumbnail)); } }

        #region "Materialfarbe"

        /// <summary>
        /// Materialfarbe => MaterialColor
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Materialfarbe")]
        public string MaterialColor
        {
            get
            {
                // Hex RGB string of the main blank, copied from ActualData only when the incoming
                // value is non-empty and not accepted by SiSStringTemplates.IsIgnore. Otherwise
                // the previously shown colour stays, starting from the empty-string default.
                return (string)GetValue(MaterialColorProperty);
            }
            set
            {
                SetValue(MaterialColorProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="MaterialColor"/>.
        /// </summary>
        public static readonly DependencyProperty MaterialColorProperty = DependencyProperty.Register(
            "MaterialColor",
            typeof(string),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(string.Empty ));

        #endregion "Materialfarbe"

        #region "Updatevorgang"

        /// <summary>
        /// Updatevorgang => Update
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Updatevorgang")]
        public Boolean ModelUpdating
        {
            get
            {
                // Raised by AddItem, UpdateItem, RemoveItem and ClearItems before their base call,
                // and lowered in the matching On hook. While it is true, MagazinSelection cannot
                // move away from _selectedElement and MagazinSelectionPropertyChanged posts no
                // response. Code that sets the flag must therefore make sure it is lowered again,
                // or user selections stop being sent.
                return (bool)GetValue(ModelUpdatingProperty);
            }
            set
            {
                SetValue(ModelUpdatingProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="ModelUpdating"/>.
        /// </summary>
        public static readonly DependencyProperty ModelUpdatingProperty = DependencyProperty.Register(
            "ModelUpdating",
            typeof(bool),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(false));

        #endregion "Updatevorgang"

        #region "BlankName"

        /// <summary>
        /// BlankName => BlankName
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("BlankName")]
        public string BlankName
        {
            get
            {
                // Name of the main blank. A message whose MAIN_BLANK usage has an empty or ignored
                // name leaves the previous name in place.
                return (string)GetValue(BlankNameProperty);
            }
            set
            {
                SetValue(BlankNameProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="BlankName"/>.
        /// </summary>
        public static readonly DependencyProperty BlankNameProperty = DependencyProperty.Register(
            "BlankName",
            typeof(string),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(string.Empty));

        #endregion "BlankName"

        #region "MyDescription"

        /// <summary>
        /// Infos zur Schleifeinheit => NewMillInfo
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public SiSNewMillInfoParams NewMillInfo
        {
            get
            {
                // Registered without metadata, so the value starts as null until something assigns
                // it.
                return (SiSNewMillInfoParams)GetValue(NewMillInfoProperty);
            }
            set
            {
                SetValue(NewMillInfoProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="NewMillInfo"/>.
        /// </summary>
        public static readonly DependencyProperty NewMillInfoProperty = DependencyProperty.Register(
            "NewMillInfo",
            typeof(SiSNewMillInfoParams),
            typeof(SiCMillDMUMagazineModel));

        #endregion "MyDescription"

        #region "NEWMILLSelectionListData"

        /// <summary>
        /// Gets or sets the selection list data of the mill
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("NEWMILLSelectionListData")]
        public SiSMessageGUINewMillSelectionListData ActualData
        {
            get
            {
                // Latest selection-list message. Setting it runs ActualDataPropertyChanged, which
                // spreads its block-holder contents over the preview properties.
                // MagazinSelectionPropertyChanged reads its selectionListKey when posting a
                // response.
                return (SiSMessageGUINewMillSelectionListData)GetValue(ActualDataProperty);
            }
            set
            {
                SetValue(ActualDataProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="ActualData"/>.
        /// </summary>
        public static readonly DependencyProperty ActualDataProperty =
            DependencyProperty.Register("ActualData", typeof(SiSMessageGUINewMillSelectionListData), typeof(SiCMillDMUMagazineModel), new FrameworkPropertyMetadata(new PropertyChangedCallback(ActualDataPropertyChanged), new CoerceValueCallback(ActualDataCoerceValue)));

        /// <summary>
        /// Call back fo dependency property ActualData
        /// </summary>
        /// <param name="sender">object which sends</param>
        /// <param name="args">property change arguments</param>
        private static void ActualDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Runs on every change of ActualData. A null new value, or a sender of another type,
            // leaves every derived property as it was.
            SiCMillDMUMagazineModel inst = sender as SiCMillDMUMagazineModel;
            if (inst != null && args.NewValue != null)
            {
                SiSMessageGUINewMillSelectionListData messageData = (SiSMessageGUINewMillSelectionListData)args.NewValue;

                // Only a present m_TsModifyAllowed overwrites ModificationAllowed. A message
                // without it keeps the previous flag, whose registered default is true.
                if (messageData.m_TsModifyAllowed.HasValue)
                    inst.SetCurrentValue(ModificationAllowedProperty, messageData.m_TsModifyAllowed.Value);

                // Only the first block-holder entry is read; any further entries in
                // aBlockHolderInfo are ignored. Its holder type is written to
                // MultiBlockAdapterType even when that entry has no usages, in which case the
                // preview properties below keep their old values.
                if (messageData.aBlockHolderInfo != null && messageData.aBlockHolderInfo.Count() > 0)
                {
                    SiSBlockHolderInfo blockHolderInfo = messageData.aBlockHolderInfo.First();
                    inst.SetCurrentValue(MultiBlockAdapterTypeProperty,blockHolderInfo.eBlockHolderType);

                    if (blockHolderInfo.aBlockHolderUsage != null && blockHolderInfo.aBlockHolderUsage.Count>0)
                    {
                        // Starts as Collapsed so that the main blank bubble is shown only if at
                        // least one usage has the MAIN_BLANK position; the result is applied once
                        // after the loop.
                        Visibility toSetBlankVisibility=Visibility.Collapsed;
                        foreach (SiSBlockHolderUsage blockHolderUsage in blockHolderInfo.aBlockHolderUsage)
                        {
                            // A fresh brush per usage, so slots never share a brush instance. It
                            // keeps its default colour when the colour string is empty, is an
                            // ignore value, or fails to parse.
                            SolidColorBrush colorToSet = new SolidColorBrush();
                            if (!String.IsNullOrEmpty(blockHolderUsage.m_sBlankColorHEXRGB) && !SiSStringTemplates.IsIgnore(blockHolderUsage.m_sBlankColorHEXRGB))
                            {
                                try
                                {
                                    // ColorConverter turns strings such as "#FF8000" into an
                                    // opaque orange colour. A malformed string raises
                                    // FormatException, which is swallowed so one bad entry does
                                    // not stop the remaining usages; that slot then gets the
                                    // default brush.
                                    colorToSet = new SolidColorBrush((Color)ColorConverter.ConvertFromString(blockHolderUsage.m_sBlankColorHEXRGB));
                                }
                                catch (FormatException)
                                {
                                }
                            }

                            // Any usage at all makes the preview side visible. Nothing in this
                            // callback collapses it again, so it stays visible after later
                            // messages that carry no usages.
                            inst.SetCurrentValue(PreviewVisibilityProperty,Visibility.Visible);

                            switch (blockHolderUsage.m_ePos)
                            {
                                // The main blank sets thumbnail, material colour and name, each
                                // only when its own source string is usable. A partial message
                                // therefore updates just the fields it carries and keeps the
                                // others from earlier messages.
                                case SiEMultiBlockAdapterPosition.MAIN_BLANK:
                                    {
                                        toSetBlankVisibility=Visibility.Visible;
                                        if (!String.IsNullOrEmpty(blockHolderUsage.m_sBlankGUID))
                                            inst.PreviewThumbnail = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(blockHolderUsage.m_sBlankGUID);
                                        if (!String.IsNullOrEmpty(blockHolderUsage.m_sBlankColorHEXRGB) && !SiSStringTemplates.IsIgnore(blockHolderUsage.m_sBlankColorHEXRGB))
                                            inst.SetCurrentValue(MaterialColorProperty, blockHolderUsage.m_sBlankColorHEXRGB);
                                        if (!String.IsNullOrEmpty(blockHolderUsage.m_sBlankName) && !SiSStringTemplates.IsIgnore(blockHolderUsage.m_sBlankName))
                                            inst.SetCurrentValue(BlankNameProperty, blockHolderUsage.m_sBlankName);

                                        break;
                                    }
                                // Inserted-blank positions map one to one onto the eight colour
                                // properties. A slot missing from a message keeps the brush set by
                                // an earlier message. Position values not listed here fall through
                                // the switch with no effect apart from the preview visibility set
                                // above.
                                case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_1: inst.SetCurrentValue(InsertedColorSlot1Property, colorToSet); break;
                                case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_2: inst.SetCurrentValue(InsertedColorSlot2Property, colorToSet); break;
                                case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_3: inst.SetCurrentValue(InsertedColorSlot3Property, colorToSet); break;
                                case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_4: inst.SetCurrentValue(InsertedColorSlot4Property, colorToSet); break;
                                case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_5: inst.SetCurrentValue(InsertedColorSlot5Property, colorToSet); break;
                                case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_6: inst.SetCurrentValue(InsertedColorSlot6Property, colorToSet); break;
                                case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_7: inst.SetCurrentValue(InsertedColorSlot7Property, colorToSet); break;
                                case SiEMultiBlockAdapterPosition.INSERTED_BLANK_SLOT_8: inst.SetCurrentValue(InsertedColorSlot8Property, colorToSet); break;
                            }
                        }
                        // Applied after the loop so the result reflects all usages. For example,
                        // usages for slot 1 and MAIN_BLANK give Visible, while a usage for slot 1
                        // alone gives Collapsed.
                        inst.SetCurrentValue(BlankVisibilityProperty, toSetBlankVisibility);
                    }
                }

            }
        }

        /// <summary>
        /// Callback for coerce value
        /// </summary>
        /// <param name="sender">Dependency Object ( this ) which cals the method</param>
        /// <param name="baseValue">the dependency property object</param>
        /// <returns>The final value of the property for the Dependency Object </returns>
        private static object ActualDataCoerceValue(DependencyObject sender, object baseValue)
        {
            // Identity coercion; every assigned value is accepted as given.
            return baseValue;
        }

        #endregion "NEWMILLSelectionListData"

        #region "MyDescription"

        /// <summary>
        /// Typ des Blockhalters => MultiBlockAdapterType
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MultiBlockAdapterType")]
        public SiEMultiBlockAdapterType MultiBlockAdapterType
        {
            get
            {
                // Block-holder type copied from the first entry of ActualData.aBlockHolderInfo;
                // registered without metadata, so it starts at the enum's default value.
                return (SiEMultiBlockAdapterType)GetValue(MultiBlockAdapterTypeProperty);
            }
            set
            {
                SetValue(MultiBlockAdapterTypeProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="MultiBlockAdapterType"/>.
        /// </summary>
        public static readonly DependencyProperty MultiBlockAdapterTypeProperty = DependencyProperty.Register(
            "MultiBlockAdapterType",
            typeof(SiEMultiBlockAdapterType),
            typeof(SiCMillDMUMagazineModel));

        #endregion "MyDescription"

        #region "BlankVisibility"

        /// <summary>
        /// Visibility des blank mainslot
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der Blankbubble")]
        public Visibility BlankVisibility
        {
            get
            {
                // Set to Visible by ActualDataPropertyChanged when a MAIN_BLANK usage is present,
                // and to Collapsed when usages exist but none is MAIN_BLANK.
                // UpdateBlankMainHeadlineText chooses its headline from this value.
                return (Visibility)GetValue(BlankVisibilityProperty);
            }
            set
            {
                SetValue(BlankVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="BlankVisibility"/>.
        /// </summary>
        public static readonly DependencyProperty BlankVisibilityProperty = DependencyProperty.Register(
            "BlankVisibility",
            typeof(Visibility),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        #endregion "BlankVisibility"

        #region "PreviewVisibility"

        /// <summary>
        /// Sichtbarkeit der kompletten Linken seite
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("PreviewVisibilityProperty")]
        public Visibility PreviewVisibility
        {
            get
            {
                // Defaults to Collapsed and is switched to Visible by the first block-holder usage
                // seen in ActualData.
                return (Visibility)GetValue(PreviewVisibilityProperty);
            }
            set
            {
                SetValue(PreviewVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="PreviewVisibility"/>.
        /// </summary>
        public static readonly DependencyProperty PreviewVisibilityProperty = DependencyProperty.Register(
            "PreviewVisibility",
            typeof(Visibility),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        #endregion "PreviewVisibility"

        #region "ModificationAllowed"

        /// <summary>
        /// Flag ob die Instrumente änderbar sind
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("kann deleted / edit / added werden?")]
        public Boolean ModificationAllowed
        {
            get
            {
                // Defaults to true; overwritten only when the incoming message carries a value in
                // m_TsModifyAllowed.
                return (Boolean)GetValue(ModificationAllowedProperty);
            }
            set
            {
                SetValue(ModificationAllowedProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="ModificationAllowed"/>.
        /// </summary>
        public static readonly DependencyProperty ModificationAllowedProperty = DependencyProperty.Register(
            "ModificationAllowed",
            typeof(bool),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(true));

        #endregion "ModificationAllowed"

        #region "NumberOfInstruments"

        /// <summary>
        /// Count the instruments in the Magazine => NumberOfInstruments
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Anzahl eingelegter Instrumente")]
        public int NumberOfInstruments
        {
            get
            {
                // Count of inserted burs with a real type, written only by
                // UpdateInstrumentCounter. It ranges from 0 to 6 because only six inserted-bur
                // slots are checked.
                return (int)GetValue(NumberOfInstrumentsProperty);
            }
            set
            {
                SetValue(NumberOfInstrumentsProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="NumberOfInstruments"/>.
        /// </summary>
        public static readonly DependencyProperty NumberOfInstrumentsProperty = DependencyProperty.Register(
            "NumberOfInstruments",
            typeof(int),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(default(int)));

        #endregion "NumberOfInstruments"

        #region "SlotSelectionActive"

        /// <summary>
        /// Gets or sets whether the slot selection is active
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ist die Slot selektion aktiv ?")]
        public bool SlotSelectionActive
        {
            get
            {
                // True when the selected magazine's flags contain MagazineFlagCanEditSlots.
                // SetupSlots writes it only when MagazinSelection is not null, and ResetSlots sets
                // it back to false.
                return (bool)this.GetValue(SlotSelectionActiveProperty);
            }
            set
            {
                this.SetValue(SlotSelectionActiveProperty, value);
            }
        }

        /// <summary>
        /// identifies the SlotSelectionActive dependency property
        /// </summary>
        public static readonly DependencyProperty SlotSelectionActiveProperty = DependencyProperty.Register(
            "SlotSelectionActive",
            typeof(bool),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(false));

        #endregion "SlotSelectionActive"

        public enum SiEDMUSlot
        {
            /// <summary>
            /// Zero-based numbering of the six slots: slot 1 is 0 and slot 6 is 5, the same order
            /// as entries 0 to 5 of ListOfInsertedBurs in UpdateBurLists.
            /// </summary>
            eSlot1 = 0,
            eSlot2 = 1,
            eSlot3 = 2,
            eSlot4 = 3,
            eSlot5 = 4,
            eSlot6 = 5,
        }

        #region "MagazinSelection"

        /// <summary>
        /// The selected Magazine => MagazinSelection
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Index of the selected Magazine")]
        public SiCDMUMagazineViewModel MagazinSelection
        {
            get
            {
                // Magazine currently shown. Every write passes through MagazinSelectionCoerceValue
                // first; when the coerced value differs from the old value,
                // MagazinSelectionPropertyChanged runs afterwards.
                return (SiCDMUMagazineViewModel)GetValue(MagazinSelectionProperty);
            }
            set
            {
                SetValue(MagazinSelectionProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="MagazinSelection"/>.
        /// </summary>
        public static readonly DependencyProperty MagazinSelectionProperty = DependencyProperty.Register(
            "MagazinSelection",
            typeof(SiCDMUMagazineViewModel),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(MagazinSelectionPropertyChanged), new CoerceValueCallback(MagazinSelectionCoerceValue)));

        /// <summary>
        /// Call back fo dependency property MagazinSelection
        /// </summary>
        /// <param name="sender">object which sends</param>
        /// <param name="args">property change arguments</param>
        private static void MagazinSelectionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // A post can happen only for a non-null value that is a magazine view model with a
            // non-empty MagazineID, assigned while no update is running.
            SiCMillDMUMagazineModel inst = sender as SiCMillDMUMagazineModel;
            if (inst != null && args.NewValue != null)
            {
                SiCDMUMagazineViewModel element = args.NewValue as SiCDMUMagazineViewModel;
                if (element != null && !inst.ModelUpdating && !string.IsNullOrEmpty(element.MagazineID))
                {
                    // Posts only when the ID differs from the cached selection, so re-selecting
                    // the magazine already selected sends nothing. For example, cached ID "A" and
                    // new ID "B" posts a response, while cached "A" and new "A" does not. With no
                    // cached selection, any valid choice posts.
                    if (inst._selectedElement == null || !inst._selectedElement.MagazineID.Equals(element.MagazineID))
                    {
                        // The response names the chosen magazine with isSelected true and is
                        // posted as a level-3 GUI message. _selectedElement is not changed here;
                        // it changes only when incoming data marks an entry selected in
                        // OnItemAdded or OnItemUpdated.
                        SiSNewMillSelectionListResponse response = new SiSNewMillSelectionListResponse();

                        // selectionListKey ties the response to the list described by the current
                        // ActualData, so ActualData has to be assigned before a user can pick a
                        // magazine.
                        response.selectionListKey = inst.ActualData.selectionListKey;

                        SiSDMUMagazine magazine = new SiSDMUMagazine();
                        magazine.m_sName = element.Name;
                        magazine.m_sMagazineID = element.MagazineID;
                        magazine.isSelected = true;

                        response.aDMUMagazine = magazine;

                        new SiCAPIMessageGUINewMillSelectionListResponseLevel3(response).Post();
                    }
                }
            }
        }

        /// <summary>
        /// Callback for coerce value
        /// </summary>
        /// <param name="sender">Dependency Object ( this ) which cals the method</param>
        /// <param name="baseValue">the dependency property object</param>
        /// <returns>The final value of the property for the Dependency Object </returns>
        private static object MagazinSelectionCoerceValue(DependencyObject sender, object baseValue)
        {
            // Decides between the requested value and the cached one based on ModelUpdating.
            object newValue;

            SiCMillDMUMagazineModel inst = sender as SiCMillDMUMagazineModel;
            // Outside an update the requested value passes through unchanged. During an update it
            // is replaced by _selectedElement, so the shown selection cannot drift while entries
            // are added, updated or removed; a null cache turns such a request into null.
            if (inst != null && inst.ModelUpdating == false)
            {
                newValue = baseValue;
            }
            else
            {
                newValue = inst._selectedElement;
            }
            return newValue;
        }

        #endregion "MagazinSelection"

        #region "MagazinColor"

        /// <summary>
        /// Farbe für Magazin => MagazinColor
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Farbe für Magazin")]
        public SiEMaterialClassMPGroupColor MagazinColor
        {
            get
            {
                // Material group colour taken from the selected item's Material by
                // SetMagazineSelection. OnItemRemoved resets it to BASIC after every removal, and
                // BASIC is also the registered default.
                return (SiEMaterialClassMPGroupColor)GetValue(MagazinColorProperty);
            }
            set
            {
                SetValue(MagazinColorProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="MagazinColor"/>.
        /// </summary>
        public static readonly DependencyProperty MagazinColorProperty = DependencyProperty.Register(
            "MagazinColor",
            typeof(SiEMaterialClassMPGroupColor),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(SiEMaterialClassMPGroupColor.BASIC));

        #endregion "MagazinColor"

        #region "MagazinEnabled"

        /// <summary>
        /// Magazin aktiv => MagazinEnabled
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Farbe für Magazin")]
        public Boolean MagazinEnabled
        {
            get
            {
                // False when the selected magazine's ID equals the GetNoInstrumentKey value, true
                // for any other magazine; defaults to true.
                return (bool)GetValue(MagazinEnabledProperty);
            }
            set
            {
                SetValue(MagazinEnabledProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="MagazinEnabled"/>.
        /// </summary>
        public static readonly DependencyProperty MagazinEnabledProperty = DependencyProperty.Register(
            "MagazinEnabled",
            typeof(bool),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(true));

        #endregion "MagazinEnabled"



        #region "InsertedColorSlot1"

        /// <summary>
        /// InsertedColorSlot1 => InsertedColorSlot1
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot1")]
        public SolidColorBrush InsertedColorSlot1
        {
            get
            {
                // Brushes for inserted blanks 1 to 8, filled from ActualData usages by position.
                // They are registered without metadata, so they stay null until a message names
                // the slot.
                return (SolidColorBrush)GetValue(InsertedColorSlot1Property);
            }
            set
            {
                SetValue(InsertedColorSlot1Property, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="InsertedColorSlot1"/>.
        /// </summary>
        public static readonly DependencyProperty InsertedColorSlot1Property = DependencyProperty.Register(
            "InsertedColorSlot1",
            typeof(SolidColorBrush),
            typeof(SiCMillDMUMagazineModel));

        #endregion "InsertedColorSlot1"

        #region "InsertedColorSlot2"

        /// <summary>
        /// InsertedColorSlot2 => InsertedColorSlot2
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot2")]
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

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="InsertedColorSlot2"/>.
        /// </summary>
        public static readonly DependencyProperty InsertedColorSlot2Property = DependencyProperty.Register(
            "InsertedColorSlot2",
            typeof(SolidColorBrush),
            typeof(SiCMillDMUMagazineModel));

        #endregion "InsertedColorSlot2"

        #region "InsertedColorSlot3"

        /// <summary>
        /// InsertedColorSlot3 => InsertedColorSlot3
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot3")]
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

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="InsertedColorSlot3"/>.
        /// </summary>
        public static readonly DependencyProperty InsertedColorSlot3Property = DependencyProperty.Register(
            "InsertedColorSlot3",
            typeof(SolidColorBrush),
            typeof(SiCMillDMUMagazineModel));

        #endregion "InsertedColorSlot3"

        #region "InsertedColorSlot4"

        /// <summary>
        /// InsertedColorSlot4 => InsertedColorSlot4
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot4")]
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

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="InsertedColorSlot4"/>.
        /// </summary>
        public static readonly DependencyProperty InsertedColorSlot4Property = DependencyProperty.Register(
            "InsertedColorSlot4",
            typeof(SolidColorBrush),
            typeof(SiCMillDMUMagazineModel));

        #endregion "InsertedColorSlot4"

        #region "InsertedColorSlot5"

        /// <summary>
        /// InsertedColorSlot5 => InsertedColorSlot5
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot5")]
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

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="InsertedColorSlot5"/>.
        /// </summary>
        public static readonly DependencyProperty InsertedColorSlot5Property = DependencyProperty.Register(
            "InsertedColorSlot5",
            typeof(SolidColorBrush),
            typeof(SiCMillDMUMagazineModel));

        #endregion "InsertedColorSlot5"

        #region "InsertedColorSlot6"

        /// <summary>
        /// InsertedColorSlot6 => InsertedColorSlot6
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot6")]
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

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="InsertedColorSlot6"/>.
        /// </summary>
        public static readonly DependencyProperty InsertedColorSlot6Property = DependencyProperty.Register(
            "InsertedColorSlot6",
            typeof(SolidColorBrush),
            typeof(SiCMillDMUMagazineModel));

        #endregion "InsertedColorSlot6"

        #region "InsertedColorSlot7"

        /// <summary>
        /// InsertedColorSlot7 => InsertedColorSlot7
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot7")]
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

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="InsertedColorSlot7"/>.
        /// </summary>
        public static readonly DependencyProperty InsertedColorSlot7Property = DependencyProperty.Register(
            "InsertedColorSlot7",
            typeof(SolidColorBrush),
            typeof(SiCMillDMUMagazineModel));

        #endregion "InsertedColorSlot7"

        #region "InsertedColorSlot8"

        /// <summary>
        /// InsertedColorSlot8 => InsertedColorSlot8
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("InsertedColorSlot8")]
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
        /// Use this DependencyProperty as backing store for the <see cref="InsertedColorSlot8"/>.
        /// </summary>
        public static readonly DependencyProperty InsertedColorSlot8Property = DependencyProperty.Register(
            "InsertedColorSlot8",
            typeof(SolidColorBrush),
            typeof(SiCMillDMUMagazineModel));

        #endregion "InsertedColorSlot8"

        public SiCMillDMUMagazineBur InsertedBurSlot1
        {
            // The InsertedBurSlot setters raise OnPropertyChanged without comparing old and new
            // values. Every assignment therefore notifies, including the null assignments made by
            // ResetSlots and the fresh wrappers made by UpdateBurLists.
            get { return _insertedBurSlot1; }
            set {
                _insertedBurSlot1 = value;
                OnPropertyChanged(nameof(this.InsertedBurSlot1));
            }
        }
        public SiCMillDMUMagazineBur InsertedBurSlot2
        {
            get { return _insertedBurSlot2; }
            set {
                _insertedBurSlot2 = value;
                OnPropertyChanged(nameof(this.InsertedBurSlot2));
            }
        }
        public SiCMillDMUMagazineBur InsertedBurSlot3
        {
            get { return _insertedBurSlot3; }
            set {
                _insertedBurSlot3 = value;
                OnPropertyChanged(nameof(this.InsertedBurSlot3));
            }
        }
        public SiCMillDMUMagazineBur InsertedBurSlot4
        {
            get { return _insertedBurSlot4; }
            set {
                _insertedBurSlot4 = value;
                OnPropertyChanged(nameof(this.InsertedBurSlot4));
            }
        }
        public SiCMillDMUMagazineBur InsertedBurSlot5
        {
            get { return _insertedBurSlot5; }
            set {
                _insertedBurSlot5 = value;
                OnPropertyChanged(nameof(this.InsertedBurSlot5));
            }
        }
        public SiCMillDMUMagazineBur InsertedBurSlot6
        {
            get { return _insertedBurSlot6; }
            set {
                _insertedBurSlot6 = value;
                OnPropertyChanged(nameof(this.InsertedBurSlot6));
            }
        }

        /// <summary>
        /// Each of the six slot lists is edited in place by UpdateBurList and ResetSlots, so a
        /// bound view sees the ObservableCollection item changes. Assigning a whole new collection
        /// through the setter raises a property change instead.
        /// </summary>
        protected ObservableCollection<SiCMillDMUMagazineBur> _slot1BursList = new ObservableCollection<SiCMillDMUMagazineBur>();
        public ObservableCollection<SiCMillDMUMagazineBur> Slot1BursList { get => _slot1BursList; set { _slot1BursList = value; OnPropertyChanged(nameof(this.Slot1BursList)); } }

        #region "Slot1SelectionIndex"

        /// <summary>
        /// Slot1SelectionIndex => Slot1SelectionIndex
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Slot1SelectionIndex")]
        public int Slot1SelectionIndex
        {
            get
            {
                // Index of the selected bur within Slot1BursList, with -1 meaning none; the
                // registered default is -1. UpdateBurList and ResetSlots write it together with
                // SelectedItemSlot1.
                return (int)GetValue(Slot1SelectionIndexProperty);
            }
            set
            {
                SetValue(Slot1SelectionIndexProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="Slot1SelectionIndex"/>.
        /// </summary>
        public static readonly DependencyProperty Slot1SelectionIndexProperty = DependencyProperty.Register(
            "Slot1SelectionIndex",
            typeof(int),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(Slot1SelectionIndexPropertyChanged), new CoerceValueCallback(Slot1SelectionIndexCoerceValue)));

        /// <summary>
        /// Call back fo dependency property Slot1SelectionIndex
        /// </summary>
        /// <param name="sender">object which sends</param>
        /// <param name="args">property change arguments</param>
        private static void Slot1SelectionIndexPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Callback for coerce value
        /// </summary>
        /// <param name="sender">Dependency Object ( this ) which cals the method</param>
        /// <param name="baseValue">the dependency property object</param>
        /// <returns>The final value of the property for the Dependency Object </returns>
        private static object Slot1SelectionIndexCoerceValue(DependencyObject sender, object baseValue)
        {
            // Identity coercion; the slot 2 to slot 6 index properties use the same pass-through.
            return baseValue;
        }

        #endregion "Slot1SelectionIndex"

        #region "SelectedItemSlot1"

        /// <summary>
        /// das selektierte Item aus der Slot1 Liste => SelectedItemSlot1
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("das selektierte Item aus der Slot1 Liste")]
        public SiCMillDMUMagazineBur SelectedItemSlot1
        {
            get
            {
                // Bur object at Slot1SelectionIndex; UpdateBurList sets both in the same step, so
                // they describe the same entry.
                return (SiCMillDMUMagazineBur)GetValue(SelectedItemSlot1Property);
            }
            set
            {
                SetValue(SelectedItemSlot1Property, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="SelectedItemSlot1"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedItemSlot1Property = DependencyProperty.Register(
            "SelectedItemSlot1",
            typeof(SiCMillDMUMagazineBur),
            typeof(SiCMillDMUMagazineModel));

        #endregion "SelectedItemSlot1"

        /// <summary>
        /// Slots 2 to 6 repeat the slot 1 pattern: a bur collection, an index with default -1, and
        /// a selected item, all maintained by UpdateBurList and ResetSlots.
        /// </summary>
        protected ObservableCollection<SiCMillDMUMagazineBur> _Slot2BursList = new ObservableCollection<SiCMillDMUMagazineBur>();
        public ObservableCollection<SiCMillDMUMagazineBur> Slot2BursList { get => _Slot2BursList; set { _Slot2BursList = value; OnPropertyChanged(nameof(this.Slot2BursList)); } }

        #region "Slot2SelectionIndex"

        /// <summary>
        /// Slot2SelectionIndex => Slot2SelectionIndex
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Slot2SelectionIndex")]
        public int Slot2SelectionIndex
        {
            get
            {
                return (int)GetValue(Slot2SelectionIndexProperty);
            }
            set
            {
                SetValue(Slot2SelectionIndexProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="Slot2SelectionIndex"/>.
        /// </summary>
        public static readonly DependencyProperty Slot2SelectionIndexProperty = DependencyProperty.Register(
            "Slot2SelectionIndex",
            typeof(int),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(Slot2SelectionIndexPropertyChanged), new CoerceValueCallback(Slot2SelectionIndexCoerceValue)));

        /// <summary>
        /// Call back fo dependency property Slot2SelectionIndex
        /// </summary>
        /// <param name="sender">object which sends</param>
        /// <param name="args">property change arguments</param>
        private static void Slot2SelectionIndexPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Callback for coerce value
        /// </summary>
        /// <param name="sender">Dependency Object ( this ) which cals the method</param>
        /// <param name="baseValue">the dependency property object</param>
        /// <returns>The final value of the property for the Dependency Object </returns>
        private static object Slot2SelectionIndexCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion "Slot2SelectionIndex"

        #region "SelectedItemSlot2"

        /// <summary>
        /// das selektierte Item aus der Slot2 Liste => SelectedItemSlot2
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("das selektierte Item aus der Slot2 Liste")]
        public SiCMillDMUMagazineBur SelectedItemSlot2
        {
            get
            {
                return (SiCMillDMUMagazineBur)GetValue(SelectedItemSlot2Property);
            }
            set
            {
                SetValue(SelectedItemSlot2Property, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="SelectedItemSlot2"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedItemSlot2Property = DependencyProperty.Register(
            "SelectedItemSlot2",
            typeof(SiCMillDMUMagazineBur),
            typeof(SiCMillDMUMagazineModel));

        #endregion "SelectedItemSlot2"

        protected ObservableCollection<SiCMillDMUMagazineBur> _Slot3BursList = new ObservableCollection<SiCMillDMUMagazineBur>();
        public ObservableCollection<SiCMillDMUMagazineBur> Slot3BursList { get => _Slot3BursList; set { _Slot3BursList = value; OnPropertyChanged(nameof(this.Slot3BursList)); } }

        #region "Slot3SelectionIndex"

        /// <summary>
        /// Slot3SelectionIndex => Slot3SelectionIndex
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Slot3SelectionIndex")]
        public int Slot3SelectionIndex
        {
            get
            {
                return (int)GetValue(Slot3SelectionIndexProperty);
            }
            set
            {
                SetValue(Slot3SelectionIndexProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="Slot3SelectionIndex"/>.
        /// </summary>
        public static readonly DependencyProperty Slot3SelectionIndexProperty = DependencyProperty.Register(
            "Slot3SelectionIndex",
            typeof(int),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(Slot3SelectionIndexPropertyChanged), new CoerceValueCallback(Slot3SelectionIndexCoerceValue)));

        /// <summary>
        /// Call back fo dependency property Slot3SelectionIndex
        /// </summary>
        /// <param name="sender">object which sends</param>
        /// <param name="args">property change arguments</param>
        private static void Slot3SelectionIndexPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Callback for coerce value
        /// </summary>
        /// <param name="sender">Dependency Object ( this ) which cals the method</param>
        /// <param name="baseValue">the dependency property object</param>
        /// <returns>The final value of the property for the Dependency Object </returns>
        private static object Slot3SelectionIndexCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion "Slot3SelectionIndex"

        #region "SelectedItemSlot3"

        /// <summary>
        /// das selektierte Item aus der Slot3 Liste => SelectedItemSlot3
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("das selektierte Item aus der Slot3 Liste")]
        public SiCMillDMUMagazineBur SelectedItemSlot3
        {
            get
            {
                return (SiCMillDMUMagazineBur)GetValue(SelectedItemSlot3Property);
            }
            set
            {
                SetValue(SelectedItemSlot3Property, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="SelectedItemSlot3"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedItemSlot3Property = DependencyProperty.Register(
            "SelectedItemSlot3",
            typeof(SiCMillDMUMagazineBur),
            typeof(SiCMillDMUMagazineModel));

        #endregion "SelectedItemSlot3"

        protected ObservableCollection<SiCMillDMUMagazineBur> _Slot4BursList = new ObservableCollection<SiCMillDMUMagazineBur>();
        public ObservableCollection<SiCMillDMUMagazineBur> Slot4BursList { get => _Slot4BursList; set { _Slot4BursList = value; OnPropertyChanged(nameof(this.Slot4BursList)); } }

        #region "Slot4SelectionIndex"

        /// <summary>
        /// Slot4SelectionIndex => Slot4SelectionIndex
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Slot4SelectionIndex")]
        public int Slot4SelectionIndex
        {
            get
            {
                return (int)GetValue(Slot4SelectionIndexProperty);
            }
            set
            {
                SetValue(Slot4SelectionIndexProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="Slot4SelectionIndex"/>.
        /// </summary>
        public static readonly DependencyProperty Slot4SelectionIndexProperty = DependencyProperty.Register(
            "Slot4SelectionIndex",
            typeof(int),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(Slot4SelectionIndexPropertyChanged), new CoerceValueCallback(Slot4SelectionIndexCoerceValue)));

        /// <summary>
        /// Call back fo dependency property Slot4SelectionIndex
        /// </summary>
        /// <param name="sender">object which sends</param>
        /// <param name="args">property change arguments</param>
        private static void Slot4SelectionIndexPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Callback for coerce value
        /// </summary>
        /// <param name="sender">Dependency Object ( this ) which cals the method</param>
        /// <param name="baseValue">the dependency property object</param>
        /// <returns>The final value of the property for the Dependency Object </returns>
        private static object Slot4SelectionIndexCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion "Slot4SelectionIndex"

        #region "SelectedItemSlot4"

        /// <summary>
        /// das selektierte Item aus der Slot4 Liste => SelectedItemSlot4
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("das selektierte Item aus der Slot4 Liste")]
        public SiCMillDMUMagazineBur SelectedItemSlot4
        {
            get
            {
                return (SiCMillDMUMagazineBur)GetValue(SelectedItemSlot4Property);
            }
            set
            {
                SetValue(SelectedItemSlot4Property, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="SelectedItemSlot4"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedItemSlot4Property = DependencyProperty.Register(
            "SelectedItemSlot4",
            typeof(SiCMillDMUMagazineBur),
            typeof(SiCMillDMUMagazineModel));

        #endregion "SelectedItemSlot4"

        protected ObservableCollection<SiCMillDMUMagazineBur> _Slot5BursList = new ObservableCollection<SiCMillDMUMagazineBur>();
        public ObservableCollection<SiCMillDMUMagazineBur> Slot5BursList { get => _Slot5BursList; set { _Slot5BursList = value; OnPropertyChanged(nameof(this.Slot5BursList)); } }

        #region "Slot5SelectionIndex"

        /// <summary>
        /// Slot5SelectionIndex => Slot5SelectionIndex
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Slot5SelectionIndex")]
        public int Slot5SelectionIndex
        {
            get
            {
                return (int)GetValue(Slot5SelectionIndexProperty);
            }
            set
            {
                SetValue(Slot5SelectionIndexProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="Slot5SelectionIndex"/>.
        /// </summary>
        public static readonly DependencyProperty Slot5SelectionIndexProperty = DependencyProperty.Register(
            "Slot5SelectionIndex",
            typeof(int),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(Slot5SelectionIndexPropertyChanged), new CoerceValueCallback(Slot5SelectionIndexCoerceValue)));

        /// <summary>
        /// Call back fo dependency property Slot5SelectionIndex
        /// </summary>
        /// <param name="sender">object which sends</param>
        /// <param name="args">property change arguments</param>
        private static void Slot5SelectionIndexPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Callback for coerce value
        /// </summary>
        /// <param name="sender">Dependency Object ( this ) which cals the method</param>
        /// <param name="baseValue">the dependency property object</param>
        /// <returns>The final value of the property for the Dependency Object </returns>
        private static object Slot5SelectionIndexCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion "Slot5SelectionIndex"

        #region "SelectedItemSlot5"

        /// <summary>
        /// das selektierte Item aus der Slot5 Liste => SelectedItemSlot5
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("das selektierte Item aus der Slot5 Liste")]
        public SiCMillDMUMagazineBur SelectedItemSlot5
        {
            get
            {
                return (SiCMillDMUMagazineBur)GetValue(SelectedItemSlot5Property);
            }
            set
            {
                SetValue(SelectedItemSlot5Property, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="SelectedItemSlot5"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedItemSlot5Property = DependencyProperty.Register(
            "SelectedItemSlot5",
            typeof(SiCMillDMUMagazineBur),
            typeof(SiCMillDMUMagazineModel));

        #endregion "SelectedItemSlot5"

        protected ObservableCollection<SiCMillDMUMagazineBur> _Slot6BursList = new ObservableCollection<SiCMillDMUMagazineBur>();

        public ObservableCollection<SiCMillDMUMagazineBur> Slot6BursList { get => _Slot6BursList; set { _Slot6BursList = value; OnPropertyChanged(nameof(this.Slot6BursList)); } }

        #region "Slot6SelectionIndex"

        /// <summary>
        /// Slot6SelectionIndex => Slot6SelectionIndex
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Slot6SelectionIndex")]
        public int Slot6SelectionIndex
        {
            get
            {
                return (int)GetValue(Slot6SelectionIndexProperty);
            }
            set
            {
                SetValue(Slot6SelectionIndexProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="Slot6SelectionIndex"/>.
        /// </summary>
        public static readonly DependencyProperty Slot6SelectionIndexProperty = DependencyProperty.Register(
            "Slot6SelectionIndex",
            typeof(int),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(Slot6SelectionIndexPropertyChanged), new CoerceValueCallback(Slot6SelectionIndexCoerceValue)));

        /// <summary>
        /// Call back fo dependency property Slot6SelectionIndex
        /// </summary>
        /// <param name="sender">object which sends</param>
        /// <param name="args">property change arguments</param>
        private static void Slot6SelectionIndexPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Callback for coerce value
        /// </summary>
        /// <param name="sender">Dependency Object ( this ) which cals the method</param>
        /// <param name="baseValue">the dependency property object</param>
        /// <returns>The final value of the property for the Dependency Object </returns>
        private static object Slot6SelectionIndexCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion "Slot6SelectionIndex"

        #region "SelectedItemSlot6"

        /// <summary>
        /// das selektierte Item aus der Slot6 Liste => SelectedItemSlot6
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("das selektierte Item aus der Slot6 Liste")]
        public SiCMillDMUMagazineBur SelectedItemSlot6
        {
            get
            {
                return (SiCMillDMUMagazineBur)GetValue(SelectedItemSlot6Property);
            }
            set
            {
                SetValue(SelectedItemSlot6Property, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="SelectedItemSlot6"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedItemSlot6Property = DependencyProperty.Register(
            "SelectedItemSlot6",
            typeof(SiCMillDMUMagazineBur),
            typeof(SiCMillDMUMagazineModel));

        #endregion "SelectedItemSlot6"

        #region "BlankMainHeadlineText"

        /// <summary>
        /// Text für die BlankMainHeadline => BlankMainHeadlineText
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Text für die BlankMainHeadline")]
        public string BlankMainHeadlineText
        {
            get
            {
                // Headline above the blank area, chosen by UpdateBlankMainHeadlineText after each
                // item update; it starts as an empty string.
                return (string)GetValue(BlankMainHeadlineTextProperty);
            }
            set
            {
                SetValue(BlankMainHeadlineTextProperty, value);
            }
        }

        /// <summary>
        /// Use this DependencyProperty as backing store for the <see cref="BlankMainHeadlineText"/>.
        /// </summary>
        public static readonly DependencyProperty BlankMainHeadlineTextProperty = DependencyProperty.Register(
            "BlankMainHeadlineText",
            typeof(string),
            typeof(SiCMillDMUMagazineModel),
            new FrameworkPropertyMetadata(string.Empty));

        #endregion "BlankMainHeadlineText"
        #endregion Dependency Properties

        #region members

        public SiCMillDMUMagazineModel()
        {
            // The view wraps the base Items collection, which the base constructor has already run
            // for by this point, as C# constructs the base class first.
            _viewCollection = new ListCollectionView(Items);
        }

        public ListCollectionView ViewCollection
        {
            // Read-only; the same view instance serves for the lifetime of the model.
            get { return _viewCollection; }
        }

        public override void AddItem(SiSDMUMagazine info)
        {
            // Raised before the base call so any selection change during the add is coerced to
            // _selectedElement and posts nothing. OnItemAdded lowers the flag again.
            this.SetCurrentValue(ModelUpdatingProperty, true);
            base.AddItem(info);
        }

        protected override void OnItemAdded(SiSDMUMagazine info, SiISelectionListItem itemModel)
        {
            base.OnItemAdded(info, itemModel);

            SiCDMUMagazineViewModel viewmodel = itemModel as SiCDMUMagazineViewModel;
            // Only an item whose info has isSelected explicitly true becomes the cached selection.
            // A null or false value leaves the previous selection and slot contents in place.
            if (viewmodel != null && info.isSelected.HasValue && info.isSelected.Value)
            {
                // The cache is assigned before SetMagazineSelection. The coerce callback returns
                // _selectedElement while ModelUpdating is true, so assigning it afterwards would
                // pin MagazinSelection to the previous magazine.
                this._selectedElement = viewmodel;
                SetMagazineSelection(viewmodel);
                // SetupSlots reads MagazinSelection to decide whether slots are editable, so it
                // has to follow SetMagazineSelection.
                SetupSlots(viewmodel);
            }
            
            // Lowered only after the slots are set up, so nothing in the setup posts a response.
            // The counter is then recomputed from the inserted burs, which change only when this
            // item was selected.
            SetCurrentValue(ModelUpdatingProperty, false);
            UpdateInstrumentCounter();
        }

        public override bool UpdateItem(SiSDMUMagazine info)
        {
            // Same bracket as AddItem; OnItemUpdated lowers the flag after the selection and slots
            // are refreshed.
            this.SetCurrentValue(ModelUpdatingProperty, true);
            return base.UpdateItem(info);
        }

        protected override void OnItemUpdated(SiSDMUMagazine info, SiISelectionListItem itemModel)
        {
            base.OnItemUpdated(info, itemModel);

            SiCDMUMagazineViewModel viewmodel = itemModel as SiCDMUMagazineViewModel;
            if (viewmodel != null && info.isSelected.HasValue && info.isSelected.Value)
            {
                // Same order as in OnItemAdded: cache first, then selection, then slots, for the
                // same coercion reason.
                this._selectedElement = viewmodel;
                SetMagazineSelection(viewmodel);
                SetupSlots(viewmodel);
            }

            SetCurrentValue(ModelUpdatingProperty, false);

            UpdateInstrumentCounter();
            // Only updates refresh the headline; additions and removals leave the text as it was.
            UpdateBlankMainHeadlineText();

        }

        public override bool RemoveItem(SiSDMUMagazine info)
        {
            this.SetCurrentValue(ModelUpdatingProperty, true);
            // Raised before removal, so a selection request arising from the removal is coerced to
            // the cache and posts nothing.
            return base.RemoveItem(info);
        }

        protected override void OnItemRemoved(SiSDMUMagazine info, SiISelectionListItem itemModel)
        {
            // Slots are reset only when the removed record is marked selected. Removing an
            // unselected magazine keeps the current slot content and cached selection.
            if (info.isSelected.HasValue && info.isSelected.Value)
            {
                // ResetSlots sets the inserted burs to null, so UpdateInstrumentCounter below
                // yields 0 in this case.
                ResetSlots();
                this._selectedElement = null;
            }

            base.OnItemRemoved(info, itemModel);

            // MagazinColor returns to BASIC on every removal, whether or not the removed entry was
            // selected.
            SetCurrentValue(MagazinColorProperty, SiEMaterialClassMPGroupColor.BASIC);
            SetCurrentValue(ModelUpdatingProperty, false);
            UpdateInstrumentCounter();
        }

        public override void ClearItems()
        {
            // Raised before the base clear; OnItemsCleared lowers it again.
            this.SetCurrentValue(ModelUpdatingProperty, true);
            base.ClearItems();
        }

        protected override void OnItemsCleared()
        {
            // Only the cache and the flag are reset here; slot lists, inserted burs and
            // MagazinSelection are not touched in this hook.
            this._selectedElement = null;
            SetCurrentValue(ModelUpdatingProperty, false);
            base.OnItemsCleared();
        }

        public void updateMagazineList(List<SiSDMUMagazine> DMUList)
        {
            // An empty local list returns at once. Otherwise every local entry whose MagazineID
            // does not appear in DMUList is removed, so an empty DMUList removes all entries.
            if (Items.Count == 0)
                return;

            // Walks backwards so removing Items[i] does not shift entries still to be checked.
            // With five items and the one at index 2 removed, indexes 1 and 0 still point at
            // unchecked entries.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                Boolean bElementFound = false;
                // The cast expects every item to be a SiCDMUMagazineViewModel; any other type
                // raises InvalidCastException.
                SiCDMUMagazineViewModel localDMUVKN = (SiCDMUMagazineViewModel)Items[i];
                for (int ii = 0; ii < DMUList.Count; ii++)
                {
                        // Plain string equality on IDs. Duplicates in DMUList are harmless because
                        // the first match ends the inner loop.
                        if (localDMUVKN.MagazineID == DMUList[ii].m_sMagazineID)
                        {
                        bElementFound = true;
                        break;
                    }
                }
                if (bElementFound == false)
                {
                    // Removes directly from Items rather than through RemoveItem, so ModelUpdating
                    // is not raised around this removal.
                    Items.Remove(localDMUVKN);
                }
            }
        }

        /// <summary>
        /// Returns every slot to its empty state: indexes to -1, bur lists emptied, selected items
        /// null, slot selection off and inserted burs null. Callers are OnItemRemoved, for a
        /// selected entry, and ListUpdateCompleted, when a batch ends with nothing selected.
        /// </summary>
        private void ResetSlots()
        {
            SetCurrentValue(Slot1SelectionIndexProperty, -1);
            SetCurrentValue(Slot2SelectionIndexProperty, -1);
            SetCurrentValue(Slot3SelectionIndexProperty, -1);
            SetCurrentValue(Slot4SelectionIndexProperty, -1);
            SetCurrentValue(Slot5SelectionIndexProperty, -1);
            SetCurrentValue(Slot6SelectionIndexProperty, -1);

            this.Slot1BursList.Clear();
            this.Slot2BursList.Clear();
            this.Slot3BursList.Clear();
            this.Slot4BursList.Clear();
            this.Slot5BursList.Clear();
            this.Slot6BursList.Clear();

            this.SetCurrentValue(SelectedItemSlot1Property, null);
            this.SetCurrentValue(SelectedItemSlot2Property, null);
            this.SetCurrentValue(SelectedItemSlot3Property, null);
            this.SetCurrentValue(SelectedItemSlot4Property, null);
            this.SetCurrentValue(SelectedItemSlot5Property, null);
            this.SetCurrentValue(SelectedItemSlot6Property, null);

            this.SetCurrentValue(SlotSelectionActiveProperty, false);
            InsertedBurSlot1 = null;
            InsertedBurSlot2 = null;
            InsertedBurSlot3 = null;
            InsertedBurSlot4 = null;
            InsertedBurSlot5 = null;
            InsertedBurSlot6 = null;
        }


        private void SetMagazineSelection(SiCDMUMagazineViewModel item)
        {
            // This write goes through the coerce callback. Both callers keep ModelUpdating true
            // and have just set _selectedElement to this item, so the coerced value is the item
            // itself.
            this.SetCurrentValue(MagazinSelectionProperty, item);
            this.SetCurrentValue(MagazinColorProperty, item.Material);

            // The entry whose ID equals GetNoInstrumentKey disables the magazine controls;
            // ListUpdateCompleted uses the same key to leave it out of MagazinCounter.
            var magicid = SiSDMUMagazine.GetNoInstrumentKey();
            var ducVal = item.MagazineID;
            if (ducVal.Equals(magicid))
                this.SetCurrentValue(MagazinEnabledProperty, false);
            else
                this.SetCurrentValue(MagazinEnabledProperty, true);
        }

        private void SetupSlots(SiCDMUMagazineViewModel item)
        {
            // Does nothing when the list is empty or item is null, leaving the slots as they were.
            if (Items.Count > 0 && item != null)
            {
                SiCDMUMagazineViewModel itemToSearch = item;
                if (itemToSearch != null)
                {
                    // Editability comes from MagazinSelection, not from item, but the callers set
                    // MagazinSelection to item just before, so both are the same object. When
                    // MagazinSelection is null, SlotSelectionActive keeps its previous value.
                    if (MagazinSelection != null)
                    {
                        uint flags = MagazinSelection.MagazineFlags;
                        // For example, MagazineFlags 16777216 gives true, and 16777215 (all lower
                        // bits set, this bit clear) gives false.
                        bool sloteditable = (flags & MagazineFlagCanEditSlots) == MagazineFlagCanEditSlots;
                        this.SetCurrentValue(SlotSelectionActiveProperty, sloteditable);
                    }
                    // The bur lists are rebuilt even when slot selection is inactive; only the
                    // SlotSelectionActive flag reflects editability.
                    UpdateBurLists(itemToSearch);
                }
            }
        }

        private void UpdateBurLists(SiCDMUMagazineViewModel element)
        {
            // Each of the six position lists rebuilds its own slot collection. A null list empties
            // the collection but leaves that slot's index and selected item as they were.
            List<SiSNewMillAvailableBur> burlist1 = element.BurListPosition1;
            if (burlist1 != null)
            {
                UpdateBurList(this.Slot1BursList, Slot1SelectionIndexProperty, burlist1, SelectedItemSlot1Property);
            }
            else
            {
                this.Slot1BursList.Clear();
            }

            List<SiSNewMillAvailableBur> burlist2 = element.BurListPosition2;
            if (burlist2 != null)
            {
                UpdateBurList(this.Slot2BursList, Slot2SelectionIndexProperty, burlist2, SelectedItemSlot2Property);
            }
            else
            {
                this.Slot2BursList.Clear();
            }

            List<SiSNewMillAvailableBur> burlist3 = element.BurListPosition3;
            if (burlist3 != null)
            {
                UpdateBurList(this.Slot3BursList, Slot3SelectionIndexProperty, burlist3, SelectedItemSlot3Property);
            }
            else
            {
                this.Slot3BursList.Clear();
            }

            List<SiSNewMillAvailableBur> burlist4 = element.BurListPosition4;
            if (burlist4 != null)
            {
                UpdateBurList(this.Slot4BursList, Slot4SelectionIndexProperty, burlist4, SelectedItemSlot4Property);
            }
            else
            {
                this.Slot4BursList.Clear();
            }

            List<SiSNewMillAvailableBur> burlist5 = element.BurListPosition5;
            if (burlist5 != null)
            {
                UpdateBurList(this.Slot5BursList, Slot5SelectionIndexProperty, burlist5, SelectedItemSlot5Property);
            }
            else
            {
                this.Slot5BursList.Clear();
            }

            List<SiSNewMillAvailableBur> burlist6 = element.BurListPosition6;
            if (burlist6 != null)
            {
                UpdateBurList(this.Slot6BursList, Slot6SelectionIndexProperty, burlist6, SelectedItemSlot6Property);
            }
            else
            {
                this.Slot6BursList.Clear();
            }

            // Inserted burs are replaced only when exactly six entries arrive, one per slot in
            // order. Any other count, including null, keeps the six previous values.
            List<SiSNewMillAvailableBur> burlist = element.ListOfInsertedBurs;
            if (burlist != null && burlist.Count==6)
            {
                // Each slot gets a new wrapper even when the bur is unchanged, so every slot
                // raises a property change.
                InsertedBurSlot1 = new SiCMillDMUMagazineBur(burlist[0]);
                InsertedBurSlot2 = new SiCMillDMUMagazineBur(burlist[1]);
                InsertedBurSlot3 = new SiCMillDMUMagazineBur(burlist[2]);
                InsertedBurSlot4 = new SiCMillDMUMagazineBur(burlist[3]);
                InsertedBurSlot5 = new SiCMillDMUMagazineBur(burlist[4]);
                InsertedBurSlot6 = new SiCMillDMUMagazineBur(burlist[5]);
            }
            // The counter is refreshed here as well as in the OnItem hooks, so NumberOfInstruments
            // matches the inserted burs as soon as they change.
            UpdateInstrumentCounter();
        }

        private void UpdateBurList(ObservableCollection<SiCMillDMUMagazineBur> magazineSlot, DependencyProperty selectionIndex, List<SiSNewMillAvailableBur> burlist, DependencyProperty selectedItem)
        {
        
            // The slot is rebuilt from scratch, so after each call it reflects only the given
            // burlist and not earlier calls.
            magazineSlot.Clear();
            foreach (SiSNewMillAvailableBur bur in burlist)
            {
                switch (bur.eMsgAction)
                {
                    // DELETE removes the first entry with the same m_iBurID. Because the slot was
                    // cleared above, only an entry added earlier in this same list can match. The
                    // break after Remove leaves the foreach before the changed collection is
                    // enumerated again, which would raise an exception.
                    case SiEMessageAction.DELETE:
                        {
                            foreach (SiCMillDMUMagazineBur burModel in magazineSlot)
                            {
                                if (burModel.Bur.m_iBurID == bur.m_iBurID)
                                {
                                    magazineSlot.Remove(burModel);
                                    break;
                                }
                            }
                        }
                        break;

                    // ADD and UPDATE share one path. An existing entry with the same ID receives
                    // the new record; otherwise a new wrapper is appended. For example, the list
                    // [ADD 7, UPDATE 7] yields one entry holding the second record. Other actions
                    // are skipped.
                    case SiEMessageAction.ADD:
                    case SiEMessageAction.UPDATE:
                        {
                            bool elementFound = false;
                            foreach (SiCMillDMUMagazineBur burModel in magazineSlot)
                            {
                                if (burModel.Bur.m_iBurID == bur.m_iBurID)
                                {
                                    burModel.Bur = bur;
                                    elementFound = true;
                                    break;
                                }
                            }
                            if (!elementFound)
                            {
                                magazineSlot.Add(new SiCMillDMUMagazineBur(bur));
                            }
                        }
                        break;
                }                
            }
            // Selection follows the burs' own isSelected flags. If several are selected the last
            // one wins; for example, selected burs at positions 1 and 3 leave the index at 3.
            bool selectionFound = false;
            foreach (SiCMillDMUMagazineBur burModel in magazineSlot)
            {
                if (burModel.Bur.isSelected == true)   // Auf Selektion abfragen
                {
                    // IndexOf gives the position within the rebuilt slot, the same collection the
                    // index property refers to.
                    SetCurrentValue(selectionIndex, (magazineSlot.IndexOf(burModel)));
                    SetCurrentValue(selectedItem, burModel);
                    selectionFound = true;
                }
            }

            // With no selected bur, the index goes to -1 and the selected item is given
            // DependencyProperty.UnsetValue rather than null.
            if (selectionFound == false)
            {
                SetCurrentValue(selectionIndex, -1);
                SetCurrentValue(selectedItem, DependencyProperty.UnsetValue);
            }
        }

        /// <summary>
        /// Counts inserted-bur slots that are set and whose BurType is not -1. For example, six
        /// inserted burs of which two have type -1 give 4, and after ResetSlots the count is 0.
        /// </summary>
        private void UpdateInstrumentCounter()
        {
            int counter = 0;
            if (InsertedBurSlot1 != null && InsertedBurSlot1.BurType != -1)
                counter++;
            if (InsertedBurSlot2 != null && InsertedBurSlot2.BurType != -1)
                counter++;
            if (InsertedBurSlot3 != null && InsertedBurSlot3.BurType != -1)
                counter++;
            if (InsertedBurSlot4 != null && InsertedBurSlot4.BurType != -1)
                counter++;
            if (InsertedBurSlot5 != null && InsertedBurSlot5.BurType != -1)
                counter++;
            if (InsertedBurSlot6 != null && InsertedBurSlot6.BurType != -1)
                counter++;
            
            SetCurrentValue(NumberOfInstrumentsProperty, counter);

        }

        protected override SiISelectionListItem CreateItemModel(SiSDMUMagazine info)
        {
            // Returns a fresh, empty view model regardless of info; the base class receives it as
            // the new item's model.
            var retval = new SiCDMUMagazineViewModel();
            return retval;
        }

        protected override SiISelectionListItem GetItemModel(SiSDMUMagazine info)
        {
            // Linear search with SiCDMUMagazinComparer. The first item it reports as matching info
            // is returned, or null if none matches; the foreach casts every item to
            // SiCDMUMagazineViewModel.
            SiISelectionListItemViewModelComparer comparer = new SiCDMUMagazinComparer();
            if (comparer == null)
                return null;

            foreach (SiCDMUMagazineViewModel viewmodel in this.Items)
            {
                if (comparer.Compare(viewmodel, info))
                    return viewmodel;
            }

            return null;
        }

        public override bool ShowOnCrystalLayer()
        {
            // Returns false unconditionally.
            return false;
        }

        protected override void OnSortDirectionChanged(ListSortDirection sortDirection)
        {
            // Only forwards the new direction to the base class.
            base.OnSortDirectionChanged(sortDirection);
        }

        #endregion members

        #region SiIMonolithicList Members

        public void ListUpdateStarted()
        {
        }

        public void ListUpdateCompleted()
        {

            // Refreshes the view first, then walks Items once to count magazines and to detect
            // whether any item is selected.
            int numVisibleElements = 0;
            this.ViewCollection.Refresh();

            bool elementSeleceted = false;
            foreach (SiISelectionListItem viewmodel in this.Items)
            {
                // Selection is checked on every item, including ones that are not magazine view
                // models.
                if (viewmodel.IsSelected)
                {
                    elementSeleceted = true;
                }
                SiCDMUMagazineViewModel magazineViewmodel = viewmodel as SiCDMUMagazineViewModel;
                if (magazineViewmodel != null)
                {
                    var magicid = SiSDMUMagazine.GetNoInstrumentKey();
                    var ducVal = magazineViewmodel.MagazineID;
                    // The entry with the GetNoInstrumentKey ID is not counted. For example, four
                    // items of which one has that key set MagazinCounter to 3; items that are not
                    // magazine view models are not counted either.
                    if (!ducVal.Equals(magicid))
                    {
                        numVisibleElements++;
                    }
                }
            }
            SetCurrentValue(MagazinCounterProperty, numVisibleElements);

            // When no item is selected after the batch, the slots are emptied and MagazinSelection
            // is given UnsetValue, so no stale magazine or bur selection stays on screen.
            if (elementSeleceted == false)
            {
                ResetSlots();
                SetCurrentValue(MagazinSelectionProperty, DependencyProperty.UnsetValue);
            }
        }

        #endregion SiIMonolithicList Members

        private void UpdateBlankMainHeadlineText()
        {
            // The headline depends on BlankVisibility, which ActualDataPropertyChanged sets. It
            // uses the "IDS_Blank" text when the main blank bubble is visible and the
            // "IDS_BlockHolder" text otherwise, both translated by SiCLanguageManager with an
            // empty second argument.
            if(this.BlankVisibility == Visibility.Visible)
                this.BlankMainHeadlineText = SiCLanguageManager.TranslateString("IDS_Blank", "");
            else 
                this.BlankMainHeadlineText = SiCLanguageManager.TranslateString("IDS_BlockHolder","");
        }
    }
}
