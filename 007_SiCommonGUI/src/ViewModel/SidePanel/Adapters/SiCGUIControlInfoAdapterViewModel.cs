using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using VelleVan.Consts;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    /// <summary>
    /// View-model adapter for <see cref="SiSGUIControlInfo"/>.
    /// </summary>
    public partial class SiCGUIControlInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSGUIControlInfo>, SiIItemsProvider
    {
        /// <summary>
        /// Backing fields, which contains the view model for each option of this GUIControl.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<SiCSidePanelItemViewModel> _controlOptionsList;

        /// <summary>
        /// Backing field, which contains the view model for the GUIControl of type combo box (if there is one).
        /// </summary>
        private SiCComboBoxViewModel _comboBoxVM;

        /// <summary>
        /// Backing field, which indicates that an update from the server is currently running.
        /// </summary>
        private bool _isUpdateRunning;

        /// <summary>
        /// Backing field, which contains the setter for the selected control option.
        /// </summary>
        private object _selectedItem;

        #region implementation of SiIListItemInfoAdapterViewModel

        /// <summary>
        /// Gets the selection target kind.
        /// </summary>
        public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.SelectionTargetGUIControl;

        /// <summary>
        /// Gets a value, which identifies this object.
        /// </summary>
        public override object Identifier => ItemInfo.m_iControlID;

        /// <summary>
        /// Gets a value indicating that this gui control is mandatory.
        /// </summary>
        public override bool IsMandatory => ItemInfo.m_bIsMandatory;

        /// <summary>
        /// Gets a value indicating that the mandatory warning text for this control should be shown.
        /// </summary>
        public bool IsMandatoryWarningActive => IsMandatory && SelectedItem == null;

        /// <summary>
        /// Gets a value indicating that the Item is indented.
        /// </summary>
        public override bool IsIndented => ItemInfo.m_tsIsIndented ?? false;

        /// <summary>
        /// Gets a value indicating that the Item separator is hidden.
        /// </summary>
        public override bool IsSeparatorHidden => ItemInfo.m_tsIsSeparatorHidden ?? false;

        /// <summary>
        /// Gets the group orientation.
        /// </summary>
        /// <remarks><see cref="Orientation.Vertical"/> per default.</remarks>
        public override Orientation GroupOrientation => ItemInfo.m_eGroupStackDirection ==
                                                        SiEGUIControlGroupStackDirection.Horizontal
            ? Orientation.Horizontal
            : Orientation.Vertical;

        /// <summary>
        /// Gets the icon data.
        /// </summary>
        public override ImageSource Icon => SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}32", ItemInfo.m_sDescription, proposeDefaultIcon: false);

        /// <inheritdoc/>
        public override bool IsToolTipEnabled => ItemInfo.m_bIsToolTipEnabled && !SiSStringTemplates.IsIgnore(ItemInfo.m_sToolTipPath) && !string.IsNullOrEmpty(ItemInfo.m_sToolTipPath);

        /// <inheritdoc/>
        public override object ToolTip
        {
            // Each read builds a new image from the tooltip path. Any failure, such as a path that
            // is not an absolute URI, is swallowed and yields null, so no tooltip is shown.
            get
            {
                if (IsToolTipEnabled)
                {
                    try
                    {
                     Image image = new Image();
                     BitmapImage bitmap = new BitmapImage();
                     bitmap.BeginInit();
                     bitmap.UriSource = new Uri(ItemInfo.m_sToolTipPath);
                     bitmap.EndInit();
                     image.Source = bitmap;
                     return image;
                    }
                    catch (Exception)
                    {
                        //swallow the exception
                    }
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCGUIControlInfoAdapterViewModel"/> class
        /// </summary>
        /// <param name="itemInfo">The gui control information.</param>
        public SiCGUIControlInfoAdapterViewModel(SiSGUIControlInfo itemInfo) : base(itemInfo, nfo => SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", nfo.m_sDescription,proposeDefaultText: false), "IDI_{0}32")
        {
            // Only combo box and radio text controls get an option list and ItemsView. For all
            // other types both stay null, which is why later accesses use null-conditional calls.
            if (itemInfo.m_eControlType ==  SiEGUIControlType.ComboBox || itemInfo.m_eControlType == SiEGUIControlType.RadioButtonText)
            {
                _controlOptionsList = new System.Collections.ObjectModel.ObservableCollection<SiCSidePanelItemViewModel>();
                ItemsView =
                    new ListCollectionView(_controlOptionsList);
                // The view hides options whose adapter is not visible. The property paths name
                // what it reacts to and sorts on, so options appear in SortIndex order.
                SiCSidePanelHelper.InitializeCollectionView<SiCSidePanelItemViewModel>(ItemsView, itemVM => itemVM.Adapter.IsVisible, new []{"Adapter.IsVisible"}, new []{ "Adapter.SortIndex" });

                // The list was just created, so the reset here clears nothing.
                if (itemInfo.m_aControlOptionsList?.Count > 0)
                {
                    UpdateOptions(itemInfo.m_aControlOptionsList, true);
                }
            }

        }

        #region overrrides of SiCListItemInfoAdapterViewModel<SiSGUIControlInfo>

        /// <summary>
        /// Gets the side panel item vm.
        /// </summary>
        /// <returns>WfaItem with Info.</returns>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            SiCSidePanelItemViewModel sidePanelItemVM;

            switch (ItemInfo.m_eControlType)
            {
                case SiEGUIControlType.Button:
                    // Footer buttons are built without the render transform animation. Buttons
                    // elsewhere get it.
                    if (ItemInfo.m_sGroupID == "FOOTER")
                    {
                        sidePanelItemVM = new SiCButtonViewModel(this, shrinkToContent: true);
                    }
                    else
                    {
                        sidePanelItemVM = new SiCButtonViewModel(this, shrinkToContent: true, renderTransformAnimationEnabled: true);
                    }

                    break;
                case SiEGUIControlType.IconButton:
                    sidePanelItemVM = new SiCIconButtonViewModel(this);
                    break;
                case SiEGUIControlType.ToggleButton:

                    if (ItemInfo.m_sGroupID == "FOOTER")
                    {
                        // Footer toggles drop their margin. Other toggles use the default height
                        // category.
                        sidePanelItemVM = new SiCToggleButtonViewModel(this) { HeightCategory = SiEHeightCategory.NoMargin };
                    }
                    else
                    {
                        sidePanelItemVM = new SiCToggleButtonViewModel(this);
                    }

                    break;
                case SiEGUIControlType.CheckBox:
                    sidePanelItemVM = new SiCCheckBoxViewModel(this);
                    break;
                case SiEGUIControlType.ComboBox:
                    // The combo box item is kept because the SelectedItem setter sends through it
                    // and Update pushes tooltips into it. The header shows only when it is neither
                    // the ignore marker nor blank.
                    _comboBoxVM = new SiCComboBoxViewModel(this, this) { ShowHeader = !SiSStringTemplates.IsIgnore(ItemInfo.m_sHeader) && !string.IsNullOrWhiteSpace(ItemInfo.m_sHeader) };
                    sidePanelItemVM = _comboBoxVM;
                    break;
                case SiEGUIControlType.TextBlock:
                    sidePanelItemVM = new SiCHeaderViewModel(this);
                    break;
                case SiEGUIControlType.TextBlockWithImage:
                    sidePanelItemVM = new SiCHeaderViewModel(this) { HasIcon = true };
                    break;
                case SiEGUIControlType.TextBlockForSidePanelColumn:
                    sidePanelItemVM = new SiCHeaderViewModel(this) { IsAlignedToSidePanelColumn = true };
                    break;
                case SiEGUIControlType.RadioButtonText:
                    sidePanelItemVM = new SiCRadioButtonTextOnlyViewModel(this);
                    break;
                case SiEGUIControlType.Separator:
                    sidePanelItemVM = new SiCSeparatorViewModel(this);
                    break;
                case SiEGUIControlType.Spacer:
                    sidePanelItemVM = new SiCSeparatorViewModel(this) { CurrentSeparatorType = SiCSeparatorViewModel.SeparatorType.Spacer };
                    break;
                // Unknown control types fall back to a plain header item.
                default:
                    sidePanelItemVM = new SiCHeaderViewModel(this);
                    break;
            }

            return sidePanelItemVM;
        }
        /// <summary>
        /// Fills the response data.
        /// </summary>
        /// <param name="responseData">The response data.</param>
        /// <param name="newSelectionStatus">New selection status.</param>
        /// <param name="newRangeInfo">The new Range info</param>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // The response is built on a deep copy, so flipping the selection here leaves ItemInfo
            // unchanged until the server's update arrives.
            responseData.m_GUIControlInfo = SiCommonGUI.Helpers.SiCDeepCopyHelper.DeepCopy(ItemInfo);

            // Invert the information according to this choice
            if (newSelectionStatus.HasValue)
            {
                // Any non-null status toggles the copied flag, and the status value itself is not
                // used. A selected item with status true is sent as not selected.
                responseData.m_GUIControlInfo.isSelected =
                    !responseData.m_GUIControlInfo.isSelected;
            }
        }

        /// <summary>
        /// Gets an unique id for the given info object.
        /// </summary>
        /// <returns></returns>
        protected override object GetIdentifier(SiSGUIControlInfo info)
        {
            // Same control ID as Identifier, so matching and identification agree.
            return info.m_iControlID;
        }

        /// <summary>
        /// Updates the adapter.
        /// </summary>
        /// <param name="updateInfo">The updated information.</param>
        public override void Update(SiSGUIControlInfo updateInfo)
        {
            // While this flag is set, the SelectedItem setter only stores the value and sends
            // nothing back, so a selection pushed by the server is not echoed. The finally block
            // clears it even if the update throws.
            _isUpdateRunning = true;
            try
            {
                base.Update(updateInfo);

                // update list of control options
                if (updateInfo.m_aControlOptionsList?.Count > 0)
                {
                    // The server's reset flag decides whether the incoming actions apply to an
                    // emptied list or to the current one.
                    UpdateOptions(updateInfo.m_aControlOptionsList, updateInfo.m_bResetOptionsList);
                }
                else
                {
                    // A null or empty option list from the server removes all options rather than
                    // leaving them as they are.
                    _controlOptionsList?.Clear();
                }

                // wenn aktuell selektierte Option != Selected Option index dann auswählen
                ItemInfo.m_iSelectedControlOptionID = updateInfo.m_iSelectedControlOptionID;

                // The selection is looked up again only when the current item's ID differs from
                // the server's. A null current item always triggers the lookup.
                if (!((_selectedItem as SiCSidePanelItemViewModel)?.Adapter.Identifier.Equals(updateInfo.m_iSelectedControlOptionID) ?? false))
                {
                    // Option identifiers are cast to int. If no option has the ID, the selection
                    // becomes null, which shows the mandatory warning on a mandatory control.
                    SelectedItem = _controlOptionsList?.FirstOrDefault(optionInfo => (int)optionInfo.Adapter.Identifier == updateInfo.m_iSelectedControlOptionID);
                }

                // Mandatory
                if (ItemInfo.m_bIsMandatory != updateInfo.m_bIsMandatory)
                {
                    ItemInfo.m_bIsMandatory = updateInfo.m_bIsMandatory;
                    OnPropertyChanged(nameof(IsMandatory));
                    // The warning depends on IsMandatory, so both are raised together.
                    OnPropertyChanged(nameof(IsMandatoryWarningActive));
                }

                // Indentation
                if (updateInfo.m_tsIsIndented != null)
                {
                    // A null indentation means "keep the current value".
                    if (ItemInfo.m_tsIsIndented != updateInfo.m_tsIsIndented)
                    {
                        ItemInfo.m_tsIsIndented = updateInfo.m_tsIsIndented;
                        OnPropertyChanged(nameof(IsIndented));
                    }
                }

                // The ignore marker means "leave unchanged". Any other value, including empty,
                // replaces the header.
                if (!updateInfo.m_sHeader.Equals(SiSStringTemplates.GetIgnore()))
                {
                    ItemInfo.m_sHeader = updateInfo.m_sHeader;
                    OnPropertyChanged(nameof(Header));
                }

                // The description also feeds Hint, Description and the icon lookup, so all three
                // are raised.
                if (!updateInfo.m_sDescription.Equals(SiSStringTemplates.GetIgnore()))
                {
                    ItemInfo.m_sDescription = updateInfo.m_sDescription;
                    OnPropertyChanged(nameof(Hint));
                    OnPropertyChanged(nameof(Description));
                    OnPropertyChanged(nameof(Icon));
                }

                // Selection state is taken only for the types whose IsChecked reads it.
                if (updateInfo.m_eControlType == SiEGUIControlType.CheckBox ||
                    updateInfo.m_eControlType == SiEGUIControlType.RadioButtonText)
                {
                    ItemInfo.isSelected = updateInfo.isSelected;
                    OnPropertyChanged(nameof(IsSelected));
                    OnPropertyChanged(nameof(IsChecked));
                }

                // A null value means "keep the current value".
                if (updateInfo.m_tsIsSeparatorHidden != null)
                {
                    ItemInfo.m_tsIsSeparatorHidden = updateInfo.m_tsIsSeparatorHidden;
                    OnPropertyChanged(nameof(IsSeparatorHidden));
                }

                // The ignore marker and an empty path both leave the old path in place. Hiding the
                // tooltip goes through the enabled flag instead.
                if ((!string.IsNullOrEmpty(updateInfo.m_sToolTipPath) && !updateInfo.m_sToolTipPath.Equals(SiSStringTemplates.GetIgnore())))
                {
                    ItemInfo.m_sToolTipPath = updateInfo.m_sToolTipPath;
                    OnPropertyChanged(nameof(ToolTip));
                    if (_comboBoxVM != null)
                    {
                        // The combo box item holds its own tooltip value, so the new image is
                        // assigned to it directly.
                        _comboBoxVM.ToolTip = ToolTip;
                    }

                }

                if (ItemInfo.m_bIsToolTipEnabled != updateInfo.m_bIsToolTipEnabled)
                {
                    ItemInfo.m_bIsToolTipEnabled = updateInfo.m_bIsToolTipEnabled;
                    OnPropertyChanged(nameof(IsToolTipEnabled));
                }
            }
            finally
            {
                _isUpdateRunning = false;
            }
        }

        #region Implementation of SiIItemsProvider

        /// <summary>
        /// Gets a collection view for the items.
        /// </summary>
        public ICollectionView ItemsView { get; }

        /// <summary>
        /// Gets or sets the selected item.
        /// <remarks>if the <see cref="SelectedItem"/> is not null,
        /// the SelectedControlOptionID of <see cref="ItemInfo"/> will be set for the message to the server.</remarks>
        /// </summary>
        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                
                
                if (!_isUpdateRunning)
                {
                    // ignore if value is same as before or if value-information is same as own information
                    if (!Equals(value, _selectedItem))
                    {
                        // Only radio button option items carry an option ID. Any other value is
                        // stored without a response.
                        var viewmodel = value as SiCRadioButtonViewModel;


                        // wenn das Element gerade über Update gesetzt wird, soll keine Aktion resultieren
                        var selectedOption = viewmodel?.Adapter.Identifier;
                        if (selectedOption != null && selectedOption is int)
                        {

                            // The ID is stored in ItemInfo before the response, so the sent data
                            // carries the new choice. The response goes through the combo box
                            // item, so GetSidePanelItemVM must have created it.
                            ItemInfo.m_iSelectedControlOptionID = (int)selectedOption;
                            _comboBoxVM.SendResponse();
                        }
                    }
                }

                // The value is stored even during a server update, so the view shows the server's
                // choice.
                SetField(ref _selectedItem, value);
                // The warning is raised after every assignment because it reads SelectedItem.
                OnPropertyChanged(nameof(IsMandatoryWarningActive));
            }
        }

        #endregion
        #endregion
    }
}
