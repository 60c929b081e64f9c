/*
 * Presents one restoration element of a case as a side-panel list item. It merges incoming element
 * updates into display state and turns user edits back into a response message. Update copies the
 * tooth number, view flags, restoration type and design mode, and rebuilds the offered type and
 * design mode lists. It then feeds each of the six restoration property view models its current
 * value, its choices and two availability flags, in dependency order. User actions raise
 * ChangesOccurred, which stays silent while Update runs; GetItemForResponse then collects what
 * differs from the last update plus any pending select, delete or multi-selection request, and
 * clears those requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Collections;
using FenraNo.Commands;
using FenraNo.CustomControls.ToothSelector.Comparer;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.ViewModel.SidePanel.Items;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;
using SiCommonGUI.ViewModel;


namespace ElteLix.ViewModel.SidePanel.Items
{
	/// <summary>
	/// SortIndex, IsSelected, SetField and OnPropertyChanged are inherited rather than declared
	/// here; ordering goes through IComparable and multi-selection through the explicitly
	/// implemented SiIMultiSelectableItem members.
	/// </summary>
	public class SiCCaseDetailsRestorationElementViewModel : SiCListItemInfoViewModel<SiSCaseDetailsRestorationElementInfo>,
															 IComparable<SiCCaseDetailsRestorationElementViewModel>,
															 SiIMultiSelectableItem
	{
		#region Fields

		/// <summary>
		/// Read once from the element info in the constructor and never changed afterwards, so
		/// every response carries the ID the item was created with.
		/// </summary>
		private readonly string _restorationElementID;
		/// <summary>
		/// Stays zero until an update with a positive tooth number arrives; Update skips
		/// non-positive numbers and keeps the previous value.
		/// </summary>
		private int _toothNumber;

		private bool _isInEditMode;
		private bool _isReducedView;
		private bool _isDeleteVisible;

		/// <summary>
		/// One-shot requests set by the select command, the delete command and SetMultiSelected;
		/// GetItemForResponse reports all three and then clears them. A null multi-selection value
		/// means no such request is pending.
		/// </summary>
		private bool _isSelectRequested;
		private bool _isDeleteRequested;
		private bool? _requestedMultiSelectionValue;

		/// <summary>
		/// True only while Update runs; OnChangesOccurred checks it so that selections pushed by
		/// the update itself are not reported as user edits.
		/// </summary>
		private bool _isUpdateRunning;

		/// <summary>
		/// Holds the type last reported by an update, while _selectedRestorationType holds the
		/// user's pick from the available list; the two differ once the user has chosen a type that
		/// has not been sent yet.
		/// </summary>
		private SiCRestorationTypeViewModel _restorationType;
		private List<SiCRestorationTypeViewModel> _availableRestorationTypes;
		private SiCRestorationTypeViewModel _selectedRestorationType;
		private bool _isRestorationTypeChanged;

		private bool _isDesignModeChanged;
		/// <summary>
		/// Like the restoration type pair, this is the reported design mode, while
		/// _selectedDesignMode is the user's pick.
		/// </summary>
		private SiCDesignModeViewModel _designMode;
		private SiCCombinedRestorationTypeDesignModeViewModel _combinedDesignMode;
		private List<SiCDesignModeViewModel> _availableDesignModes;
		private SiCDesignModeViewModel _selectedDesignMode;

		/// <summary>
		/// Created once in the constructor and never replaced, so bindings to these six property
		/// view models stay valid across updates.
		/// </summary>
		private readonly SiCCaseDetailsRestorationPropertyViewModel<SiSModelGenBasePlateInfo, SiCModelGenBasePlateInfoAdapterViewModel> _basePlate;
		private readonly SiCCaseDetailsRestorationPropertyViewModel<SiSScanbodyTypeInfo, SiCScanbodyTypeInfoAdapterViewModel> _scanbodyType;
		private readonly SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel> _tiBaseCompany;
		private readonly SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel> _tiScanCompany;
		private readonly SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseInfo, SiCTiBaseInfoAdapterViewModel> _tiBase;
		private readonly SiCCaseDetailsRestorationPropertyViewModel<SiSTiScanInfo, SiCTiScanInfoAdapterViewModel> _tiScan;

		private SiCRelayCommand _selectCommand;
		private SiCRelayCommand _deleteCommand;

		#endregion // Fields

		private SiCToothComparer _toothComparer = new SiCToothComparer();

		#region Constructor

		/// <summary>
		/// Reads only the element ID from elementInfo directly; tooth, modes and property values
		/// are filled in by Update.
		/// </summary>
		public SiCCaseDetailsRestorationElementViewModel(SiSCaseDetailsRestorationElementInfo elementInfo)
			: base(elementInfo)
		{
			_restorationElementID = elementInfo.m_sRestorationElementID;

			_availableRestorationTypes = new List<SiCRestorationTypeViewModel>();
			_availableDesignModes = new List<SiCDesignModeViewModel>();

			_basePlate = new SiCCaseDetailsRestorationPropertyViewModel<SiSModelGenBasePlateInfo, SiCModelGenBasePlateInfoAdapterViewModel>();
			_scanbodyType = new SiCCaseDetailsRestorationPropertyViewModel<SiSScanbodyTypeInfo, SiCScanbodyTypeInfoAdapterViewModel>();
			_tiBaseCompany = new SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel>();
			_tiScanCompany = new SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel>();
			_tiScan = new SiCCaseDetailsRestorationPropertyViewModel<SiSTiScanInfo, SiCTiScanInfoAdapterViewModel>();
			_tiBase = new SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseInfo, SiCTiBaseInfoAdapterViewModel>();

			// These subscriptions are how a user changing any property selection reaches
			// ChangesOccurred.
			_basePlate.SelectedItemChanged += HandleAnySelectedItemChanged;
			_scanbodyType.SelectedItemChanged += HandleAnySelectedItemChanged;
			_tiBaseCompany.SelectedItemChanged += HandleAnySelectedItemChanged;
			_tiScanCompany.SelectedItemChanged += HandleAnySelectedItemChanged;
			_tiScan.SelectedItemChanged += HandleAnySelectedItemChanged;
			_tiBase.SelectedItemChanged += HandleAnySelectedItemChanged;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Merges a partial update: a non-positive tooth number, null tri-state flags and Undefined
		/// enum values mean no change and keep the current value, and available lists are replaced
		/// only when non-empty.
		/// </summary>
		public override void Update(SiSCaseDetailsRestorationElementInfo updateInfo)
		{
			// Set before any property changes, so handlers fired during this method do not raise
			// ChangesOccurred; the finally block clears it even if the update throws.
			_isUpdateRunning = true;
			try
			{
				base.Update(updateInfo);

				// ModelJaw and HasToothNumber are computed from ToothNumber, so their change
				// notices are raised by hand.
				if (updateInfo.m_nToothNumber > 0)
				{
					ToothNumber = updateInfo.m_nToothNumber;
					OnPropertyChanged("ModelJaw");
					OnPropertyChanged("HasToothNumber");
				}

				if (updateInfo.m_tsIsInEditMode != null)
					IsInEditMode = updateInfo.m_tsIsInEditMode.Value;

				if (updateInfo.m_tsIsReducedView != null)
					IsReducedView = updateInfo.m_tsIsReducedView.Value;

				if (updateInfo.m_tsIsDeleteVisible != null)
					IsDeleteVisible = updateInfo.m_tsIsDeleteVisible.Value;

				if (updateInfo.m_eRestorationType != EInterfaceRestorationType.Undefined)
				{
					// IsInEditMode has already been applied from this same update, so an update
					// that enters edit mode and changes the type sets the flag. A first type,
					// received while none is known, never counts as a change. Example: in edit
					// mode with Copy reported, an update bringing Implant sets the flag; out of
					// edit mode nothing is set.
					if (IsInEditMode && RestorationType != null && RestorationType.Value != updateInfo.m_eRestorationType)
						IsRestorationTypeChanged = true;

					// A new type view model is built on every update, and the flags below read
					// RestorationType, so their notices are raised explicitly.
					RestorationType = new SiCRestorationTypeViewModel(updateInfo.m_eRestorationType);
					OnPropertyChanged("IsAbutment");
					OnPropertyChanged("ShowDetailsEditModeComboBoxHeaders");
					OnPropertyChanged("IsTiScanHeaderVisible");
					OnPropertyChanged("IsConnector");
					OnPropertyChanged("IsModelJaw");
					OnPropertyChanged("IsGingiva");
					OnPropertyChanged("IsDesignModeImplicit");
				}

				if (updateInfo.m_eDesignMode != EInterfaceRestorationDesignMode.Undefined)
				{
					if (IsInEditMode && DesignMode != null && DesignMode.Value != updateInfo.m_eDesignMode)
						IsDesignModeChanged = true;

					// Same rule as the restoration type: only a differing value received in edit
					// mode marks the design mode as changed.
					DesignMode = new SiCDesignModeViewModel(updateInfo.m_eDesignMode);
				}

				if (updateInfo.m_eRestorationTypeDesignCombination != SiERestorationTypeDesignModeCombination.Undefined)
				{
					// Replaced only when a combination is given; DesignModeVisibility and
					// IsScrewRetainedCrown read it, and their notices are raised on every update.
					CombinedDesignMode = new SiCCombinedRestorationTypeDesignModeViewModel(updateInfo.m_eRestorationTypeDesignCombination);
				}

				OnPropertyChanged("DesignModeVisibility");
				OnPropertyChanged("IsScrewRetainedCrown");

				// The order matters: the lists must be rebuilt before the selections are looked up
				// in them. The restoration type selection must also be settled before the design
				// mode list, because new design mode items receive the selected type.
				UpdateAvailableRestorationTypes(updateInfo.m_aAvailableRestorationTypes);
				UpdateSelectedRestorationType();

				UpdateAvailableDesignModes(updateInfo.m_aAvailableDesignModes);
				UpdateSelectedDesignMode();

				// Read once, after the restoration type is settled, so every property below sees
				// the same abutment state.
				bool isAbutment = IsAbutment;

				// Each flag stays null unless a rule below sets it, and is passed as the last
				// argument to the matching property view model's Update.
				bool? isBasePlateAvailableBasedOnRestorationType = null;
				bool? isScanbodyTypeAvailableBasedOnRestorationType = null;
				bool? isTiBaseCompanyAvailableBasedOnRestorationType = null;
				bool? isTiScanCompanyAvailableBasedOnRestorationType = null;
				bool? isTiScanAvailableBasedOnRestorationType = null;
				bool? isTiBaseAvailableBasedOnRestorationType = null;

				// In edit mode a flag becomes true only when a current item exists and the update
				// carries a different value; a zero ID in the update counts as no value and leaves
				// the flag null.
				if (IsInEditMode)
				{
					// Make it impossible to revert back to global basePlate (necessary to avoid crashes in global editors)
					if (BasePlate.CurrentItem != null && BasePlate.CurrentItem.ItemInfo.m_ePlateType != updateInfo.m_basePlate.m_ePlateType)
					{
						isBasePlateAvailableBasedOnRestorationType = true;
					}

					if (ScanbodyType.CurrentItem != null)
					{
						// Make it impossible to delete the scanbody (always needed and handled by the service)
						if (updateInfo.m_scanbodyType.eMsgAction == SiEMessageAction.Delete || (updateInfo.m_scanbodyType.m_eScanbodyType != EScanbodyType.Undefined && ScanbodyType.CurrentItem.ItemInfo.m_eScanbodyType != updateInfo.m_scanbodyType.m_eScanbodyType))
						{
							isScanbodyTypeAvailableBasedOnRestorationType = true;
						}
					}

					// Make it impossible to restore back to global tiBase
					if (TiBaseCompany.CurrentItem != null &&
						updateInfo.m_tiBaseCompany.m_uiID != 0 &&
						TiBaseCompany.CurrentItem.ItemInfo.m_uiID != updateInfo.m_tiBaseCompany.m_uiID)
						isTiBaseCompanyAvailableBasedOnRestorationType = true;

					// Make it impossible to restore back to global tiScan
					if (TiScanCompany.CurrentItem != null &&
						updateInfo.m_tiScanCompany.m_uiID != 0 &&
						TiScanCompany.CurrentItem.ItemInfo.m_uiID != updateInfo.m_tiScanCompany.m_uiID)
						isTiScanCompanyAvailableBasedOnRestorationType = true;

					// Make it impossible to restore back to global tiScan
					if (TiScan.CurrentItem != null &&
						updateInfo.m_tiScan.m_uiTiScanID != 0 &&
						TiScan.CurrentItem.ItemInfo.m_uiTiScanID != updateInfo.m_tiScan.m_uiTiScanID)
						isTiScanAvailableBasedOnRestorationType = true;

					// Make it impossible to restore back to global tiBase
					if (TiBase.CurrentItem != null &&
						updateInfo.m_tiBase.m_uiTiBaseID != 0 &&
						TiBase.CurrentItem.ItemInfo.m_uiTiBaseID != updateInfo.m_tiBase.m_uiTiBaseID)
						isTiBaseAvailableBasedOnRestorationType = true;
				}
				else
				{
					// Outside edit mode all six flags are false.
					isBasePlateAvailableBasedOnRestorationType = false;
					isScanbodyTypeAvailableBasedOnRestorationType = false;
					isTiBaseCompanyAvailableBasedOnRestorationType = false;
					isTiScanCompanyAvailableBasedOnRestorationType = false;
					isTiScanAvailableBasedOnRestorationType = false;
					isTiBaseAvailableBasedOnRestorationType = false;
				}

				// The side-panel configuration picks one of two availability schemes. With the
				// setting on, availability flows down a chain in which later steps read the
				// CurrentItem left by earlier Update calls. With it off, availability comes
				// straight from the visible and enabled flags in the update.
				if (SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.AreAbutmentsAndImplantsAllBasedOnTiBase)
				{
					// Base plate availability depends only on whether the element is a model jaw,
					// in both branches.
					BasePlate.Update(updateInfo.m_basePlate, updateInfo.m_aAvailableBasePlates,
															 IsModelJaw, isBasePlateAvailableBasedOnRestorationType);

					TiBaseCompany.Update(updateInfo.m_tiBaseCompany, updateInfo.m_aAvailableTiBaseCompanies,
																	 isAbutment, isTiBaseCompanyAvailableBasedOnRestorationType);
					// TiBase depends on TiBaseCompany
					TiBase.Update(updateInfo.m_tiBase, updateInfo.m_aAvailableTiBases,
													   isAbutment, isTiBaseAvailableBasedOnRestorationType);

					// Scanbody and TiScan are offered only when TiBase has a current item whose ID
					// is not uint.MaxValue; this reads TiBase after its Update, which is why
					// TiBase is updated before this line.
					bool isScanBodyAndTiAvailableBasedOnTiBase = (TiBase.CurrentItem != null) && (TiBase.CurrentItem.ItemInfo.m_uiTiBaseID != uint.MaxValue);

					ScanbodyType.Update(updateInfo.m_scanbodyType, updateInfo.m_aAvailableScanbodyTypes,
																   isAbutment && isScanBodyAndTiAvailableBasedOnTiBase, isScanbodyTypeAvailableBasedOnRestorationType);

					// TiScanCompany and TiScan depend on ScanbodyType
					bool isTiScanAvailableBasedOnScanbodyType = isAbutment && isScanBodyAndTiAvailableBasedOnTiBase && ScanbodyType.CurrentItem != null && ScanbodyType.CurrentItem.ItemInfo.m_eScanbodyType != EScanbodyType.Undefined && ScanbodyType.CurrentItem.ItemInfo.m_eScanbodyType != EScanbodyType.SC0025;
					TiScanCompany.Update(updateInfo.m_tiScanCompany, updateInfo.m_aAvailableTiScanCompanies,
																	 isTiScanAvailableBasedOnScanbodyType, isTiScanCompanyAvailableBasedOnRestorationType);
					TiScan.Update(updateInfo.m_tiScan, updateInfo.m_aAvailableTiScans,
													   isTiScanAvailableBasedOnScanbodyType, isTiScanAvailableBasedOnRestorationType);
				}
				else
				{
					// Setting isn't enabled => only on original Cerec

					bool isScanbodyAvailable = isAbutment && updateInfo.m_scanbodyType != null  && updateInfo.m_scanbodyType.isVisible.Value &&
															 updateInfo.m_scanbodyType.isEnabled.Value &&
															 updateInfo.m_scanbodyType.m_eScanbodyType != EScanbodyType.Undefined &&
															 updateInfo.m_scanbodyType.m_eScanbodyType != EScanbodyType.None;
					// Here TiBase availability ignores the abutment state and rests only on the
					// update's own TiBase entry.
					bool isTiBaseAvailable = updateInfo.m_tiBase != null  &&  updateInfo.m_tiBase.isVisible.Value &&
															  updateInfo.m_tiBase.isEnabled.Value &&
															  updateInfo.m_tiBase.m_uiTiBaseID != uint.MaxValue;

					// TiScan requires the scanbody to be available, so it is always false for a
					// non-abutment.
					bool isTiScanAvailable = isScanbodyAvailable && updateInfo.m_scanbodyType.m_eScanbodyType != EScanbodyType.SC0025 && updateInfo.m_tiScan != null && updateInfo.m_tiScan.isVisible.Value &&
															updateInfo.m_tiScan.isEnabled.Value &&
															updateInfo.m_tiScan.m_uiTiScanID != uint.MaxValue;


					// The update order matches the configured branch, though here no flag reads an
					// earlier CurrentItem.
					BasePlate.Update(updateInfo.m_basePlate, updateInfo.m_aAvailableBasePlates,
															 IsModelJaw, isBasePlateAvailableBasedOnRestorationType);

					TiBaseCompany.Update(updateInfo.m_tiBaseCompany, updateInfo.m_aAvailableTiBaseCompanies,
																	 isTiBaseAvailable, isTiBaseCompanyAvailableBasedOnRestorationType);

					TiBase.Update(updateInfo.m_tiBase, updateInfo.m_aAvailableTiBases,
													   isTiBaseAvailable, isTiBaseAvailableBasedOnRestorationType);

					ScanbodyType.Update(updateInfo.m_scanbodyType, updateInfo.m_aAvailableScanbodyTypes,
															  isScanbodyAvailable, isScanbodyTypeAvailableBasedOnRestorationType);

					TiScanCompany.Update(updateInfo.m_tiScanCompany, updateInfo.m_aAvailableTiScanCompanies,
																 isTiScanAvailable, isTiScanCompanyAvailableBasedOnRestorationType);
					TiScan.Update(updateInfo.m_tiScan, updateInfo.m_aAvailableTiScans,
													   isTiScanAvailable, isTiScanAvailableBasedOnRestorationType);
				}

				// Raised again after TiScanCompany and TiScan are updated, because the header
				// reads their IsVisible; the earlier notice came before those values changed.
				OnPropertyChanged("IsTiScanHeaderVisible");
			}
			finally
			{
				_isUpdateRunning = false;
			}
		}

		/// <summary>
		/// A null or empty list keeps the previous choices. A filled list replaces them with new
		/// view models, and since the setter does not notify, the notice is raised by hand.
		/// </summary>
		private void UpdateAvailableRestorationTypes(IList<EInterfaceRestorationType> restorationTypes)
		{
			if ((restorationTypes != null) && (restorationTypes.Count > 0))
			{
				AvailableRestorationTypes = new List<SiCRestorationTypeViewModel>();

				foreach (EInterfaceRestorationType value in restorationTypes)
				{
					AvailableRestorationTypes.Add(new SiCRestorationTypeViewModel(value));
				}

				OnPropertyChanged("AvailableRestorationTypes");
			}
		}

		/// <summary>
		/// Matches by enum value because the type view models are new instances on every update; if
		/// the reported type is not in the list, the selection becomes null. The setter's
		/// OnChangesOccurred is silenced while Update runs.
		/// </summary>
		private void UpdateSelectedRestorationType()
		{
			if (RestorationType != null)
				SelectedRestorationType = AvailableRestorationTypes.Where(restType => Equals(restType.Value, RestorationType.Value)).FirstOrDefault();
			else
				SelectedRestorationType = null;
		}

		/// <summary>
		/// Same replacement rule as the restoration types. The new items are then told the
		/// currently selected restoration type, which Update has refreshed just before.
		/// </summary>
		private void UpdateAvailableDesignModes(IList<EInterfaceRestorationDesignMode> designModes)
		{
			if ((designModes != null) && (designModes.Count > 0))
			{
				AvailableDesignModes = new List<SiCDesignModeViewModel>();

				foreach (EInterfaceRestorationDesignMode designMode in designModes)
				{
					AvailableDesignModes.Add(new SiCDesignModeViewModel(designMode));
				}

				UpdateSelectedRestorationTypeInDesignModeViewModels();

				OnPropertyChanged("AvailableDesignModes");
			}
		}

		/// <summary>
		/// Matches by value like the restoration type; a mode missing from the list leaves no
		/// selection.
		/// </summary>
		private void UpdateSelectedDesignMode()
		{
			if (DesignMode != null)
				SelectedDesignMode = AvailableDesignModes.Where(designMode => Equals(designMode.Value, DesignMode.Value)).FirstOrDefault();
			else
				SelectedDesignMode = null;
		}

		/// <summary>
		/// Nothing happens when no type is selected, so design mode items keep the type they were
		/// last given.
		/// </summary>
		private void UpdateSelectedRestorationTypeInDesignModeViewModels()
		{
			if (SelectedRestorationType != null)
			{
				foreach (SiCDesignModeViewModel designModeViewModel in AvailableDesignModes)
				{
					designModeViewModel.SetSelectedRestorationType(SelectedRestorationType.Value);
				}
			}
		}

		/// <summary>
		/// Shared handler for all six property view models; it is subject to the same update
		/// suppression as any other change.
		/// </summary>
		private void HandleAnySelectedItemChanged(object sender, EventArgs args)
		{
			OnChangesOccurred();
		}

		#endregion // Methods

		#region Methods (from viewmodel interfaces)

		/// <summary>
		/// Builds a sparse response containing the ID, the action, the selection request and only
		/// the fields the manipulation mode needs. Example: in PatchCaseRestoration with Copy
		/// reported and Implant selected, m_eRestorationType is set to Implant; with Copy selected,
		/// it is left unset.
		/// </summary>
		public SiSCaseDetailsRestorationElementInfo GetItemForResponse(SiEManipulationMode manipulationMode)
		{
			SiSCaseDetailsRestorationElementInfo responseInfo = new SiSCaseDetailsRestorationElementInfo();
			responseInfo.m_sRestorationElementID = RestorationElementID;

			// A pending delete request turns the whole response into a Delete; otherwise it is an
			// Edit.
			if (_isDeleteRequested)
				responseInfo.eMsgAction = SiEMessageAction.Delete;
			else
				responseInfo.eMsgAction = SiEMessageAction.Edit;

			// This only ever sets true; without a pending select request, isSelected is left unset
			// here.
			if (_isSelectRequested)
				responseInfo.isSelected = true;

			if (manipulationMode == SiEManipulationMode.PatchCaseRestoration ||
				manipulationMode == SiEManipulationMode.PatchDentalModelDieMarginRestoration)
			{
				// A selected type also counts as changed when no type was ever reported.
				bool isRestorationTypeChanged = (_selectedRestorationType != null) && ((RestorationType == null) ||
																					   (RestorationType.Value != _selectedRestorationType.Value));
				if (isRestorationTypeChanged)
					responseInfo.m_eRestorationType = _selectedRestorationType.Value;

				bool isDesignModeChanged = (_selectedDesignMode != null) && ((DesignMode == null) ||
																			 (DesignMode.Value != _selectedDesignMode.Value));
				if (isDesignModeChanged)
					responseInfo.m_eDesignMode = _selectedDesignMode.Value;

				// Each property view model builds its own part of the response for the same mode.
				responseInfo.m_basePlate = BasePlate.GetItemForResponse(manipulationMode);
				responseInfo.m_scanbodyType = ScanbodyType.GetItemForResponse(manipulationMode);
				responseInfo.m_tiBaseCompany = TiBaseCompany.GetItemForResponse(manipulationMode);
				responseInfo.m_tiScanCompany = TiScanCompany.GetItemForResponse(manipulationMode);
				responseInfo.m_tiScan = TiScan.GetItemForResponse(manipulationMode);
				responseInfo.m_tiBase = TiBase.GetItemForResponse(manipulationMode);
			}
			else if (manipulationMode == SiEManipulationMode.PatchMultipleRestorationSelection)
			{
				// Overwrites any select request with the pending multi-selection value, which is
				// null when none is pending.
				responseInfo.isSelected = _requestedMultiSelectionValue;
			}

			// Cleared after every call, whatever the mode, so each request is sent only once; a
			// second call with no new command yields an Edit with no selection request.
			_isDeleteRequested = false;
			_isSelectRequested = false;
			_requestedMultiSelectionValue = null;

			return responseInfo;
		}

		#endregion // Methods (from viewmodel interfaces)

		#region Methods (from interface IComparable)

		/// <summary>
		/// A null other sorts before this item; otherwise the order follows SortIndex, and equal
		/// indexes compare as 0.
		/// </summary>
		public int CompareTo(SiCCaseDetailsRestorationElementViewModel other)
		{	
			return (other == null) ? 1 : SortIndex.CompareTo(other.SortIndex);
		}

		#endregion // Methods (from interface IComparable)

		#region Methods (cleanup)

		/// <summary>
		/// This method removes all event handlers (must affect every time you got the viewmodel, because
		/// you could get it again if it was cached).
		/// </summary>
		public void Cleanup()
		{
			BasePlate.Cleanup(true);
			ScanbodyType.Cleanup(true);
			TiBaseCompany.Cleanup(true);
			TiScanCompany.Cleanup(true);
			TiScan.Cleanup(true);
			TiBase.Cleanup(true);
		}

		#endregion // Methods (cleanup)

		#region EventHandlers

		public event EventHandler ChangesOccurred;

		#endregion // EventHandlers

		#region Helper Methods for Events

		/// <summary>
		/// Copies the delegate to a local before the null check, so a handler removed between the
		/// check and the call cannot lead to calling null.
		/// </summary>
		protected virtual void OnChangesOccurred()
		{
			if (_isUpdateRunning)
				return;

			EventHandler handler = ChangesOccurred;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		#endregion // Helper Methods for Events

		#region Methods (private)

		/// <summary>
		/// Builds the key only from the tooth number, restoration type and design mode, with fixed
		/// non-provisional Layer1 bitmap settings and 0 as the second argument; a missing type or
		/// mode falls back to Undefined. ToothNumber is never negative here, since Update stores
		/// only positive numbers, so Convert.ToUInt32 does not overflow.
		/// </summary>
		private string GetResourceKey()
		{
			UInt32 toothNumber = Convert.ToUInt32(ToothNumber);
			EInterfaceRestorationType restorationType = (RestorationType != null) ? RestorationType.Value : EInterfaceRestorationType.Undefined;
			EInterfaceRestorationDesignMode designMode = (DesignMode != null) ? DesignMode.Value : EInterfaceRestorationDesignMode.Undefined;
			bool isProvisional = false;
			SiERestorationElementLayer layer = SiERestorationElementLayer.Layer1;

			string applicationResourceKey = SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource(toothNumber,
																													0,
																													restorationType,
																													designMode,
																													isProvisional,
																													layer,
																													SiEImageType.BitmapImage);
			return applicationResourceKey;
		}

		#endregion // Methods (private)

		#region SiIMultiSelectableItem

		/// <summary>
		/// Explicit accessors route subscriptions to the private delegate field, which
		/// OnSelectionRequested raises when the select command runs.
		/// </summary>
		event EventHandler<SiCHandledEventArgs> SiIMultiSelectableItem.SelectionRequested
		{
			add { _selectionRequestedEvent += value; }
			remove { _selectionRequestedEvent -= value; }
		}
		private EventHandler<SiCHandledEventArgs> _selectionRequestedEvent;
		protected virtual void OnSelectionRequested(SiCHandledEventArgs args)
		{
		    EventHandler<SiCHandledEventArgs> selectionRequested = _selectionRequestedEvent;
			if (selectionRequested != null)
				selectionRequested(this, args);
		}

		bool SiIMultiSelectableItem.IsSelected { get { return IsSelected; } }
		/// <summary>
		/// Connectors ignore multi-selection. Other items store the requested value for the next
		/// GetItemForResponse and raise ChangesOccurred.
		/// </summary>
		void SiIMultiSelectableItem.SetMultiSelected(bool isSelected)
		{
			if (IsConnector == false)
			{
				_requestedMultiSelectionValue = isSelected;
				OnChangesOccurred();
			}
		}

		/// <summary>
		/// Reports no sub-items by returning null, not an empty sequence.
		/// </summary>
		System.Collections.IEnumerable SiIMultiSelectableItem.GetSubItems()
		{
			return null;
		}

		void SiIMultiSelectableItem.HandleMultiSelectionStarted()
		{	}

		void SiIMultiSelectableItem.HandleMultiSelectionFinished()
		{	}

		#endregion

		#region Properties

		/// <summary>
		///  PLEASE DO NOT USE TO COMPARE WITH OTHER ID's. It won't work cause it is a C-string that needs to
		///  extracted into managed c#-string first, which is not done in this wrapper class. 
		/// </summary>
		public string RestorationElementID { get { return _restorationElementID; } }
		/// <summary>
		/// Only Update changes the tooth number, through the private setter.
		/// </summary>
		public int ToothNumber
		{
			get { return _toothNumber; }
			private set { SetField(ref _toothNumber, value); }
		}

		/// <summary>
		/// True only for numbers above 10, so model jaw elements, which ModelJaw reads as 0 or 1,
		/// report false.
		/// </summary>
		public bool HasToothNumber
		{
			get { return (ToothNumber > 10); }
		}

		/// <summary>
		/// Prefixes the resource key with IDI_ and falls back to the dummy icon when the helper
		/// returns null; the key is recomputed on every read.
		/// </summary>
		public Object Icon
		{
			get
			{
				string key = GetResourceKey();

				return (SiCRestorationElementsResourceNamesHelper.LoadResource(string.Format("IDI_{0}", key)) ??
						Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45"));
			}
		}

		/// <summary>
		/// Same key as Icon with the FLAT_ prefix, falling back to the FLAT_Dummy geometry.
		/// </summary>
		public Geometry IconGeometry
		{
			get
			{
				string key = GetResourceKey();

				return (SiCSidePanelHelper.GetApplicationGeometryResource(string.Format("FLAT_{0}", key)) ??
						SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_Dummy"));
			}
		}

		public bool IsInEditMode
		{
			get { return _isInEditMode; }
			private set { SetField(ref _isInEditMode, value); }
		}

		public bool IsReducedView
		{
			get { return _isReducedView; }
			private set { SetField(ref _isReducedView, value); }
		}

		public bool IsDeleteVisible
		{
			get { return _isDeleteVisible; }
			private set { SetField(ref _isDeleteVisible, value); }
		}

		/// <summary>
		/// Type and design mode count as changed only when both the selection and the reported
		/// value exist. A pending select, delete or multi-selection request also counts until
		/// GetItemForResponse clears it.
		/// </summary>
		public bool HasChanges
		{
			get
			{
				return ((SelectedRestorationType != null && RestorationType != null && SelectedRestorationType.Value != RestorationType.Value) ||
						(SelectedDesignMode != null && DesignMode != null && SelectedDesignMode.Value != DesignMode.Value) ||
						BasePlate.HasChanges || ScanbodyType.HasChanges ||
						TiBaseCompany.HasChanges || TiScanCompany.HasChanges ||
						TiBase.HasChanges || TiScan.HasChanges ||
						_isSelectRequested || _isDeleteRequested ||
						_requestedMultiSelectionValue != null);
			}
		}

		public SiCRestorationTypeViewModel RestorationType
		{
			get { return _restorationType; }
			private set { SetField(ref _restorationType, value); }
		}

		public List<SiCRestorationTypeViewModel> AvailableRestorationTypes
		{
			get { return _availableRestorationTypes; }
			private set { _availableRestorationTypes = value; }
		}

		/// <summary>
		/// The setter raises ChangesOccurred even when the value is unchanged, unless Update is
		/// running. The design mode items are told the new type immediately.
		/// </summary>
		public SiCRestorationTypeViewModel SelectedRestorationType
		{
			get { return _selectedRestorationType; }
			set
			{
				SetField(ref _selectedRestorationType, value);
				UpdateSelectedRestorationTypeInDesignModeViewModels();
				OnChangesOccurred();
			}
		}

		/// <summary>
		/// Set by Update when an edit-mode update reports a different type; the change event it
		/// raises there is silenced by _isUpdateRunning.
		/// </summary>
		public bool IsRestorationTypeChanged
		{
			get { return _isRestorationTypeChanged; }
            set
            {
                SetField(ref _isRestorationTypeChanged, value);
                OnChangesOccurred();
		}
        }

		public bool IsDesignModeChanged
		{
			get { return _isDesignModeChanged; }
            set
            {
                SetField(ref _isDesignModeChanged, value);
                OnChangesOccurred();
            }
		}

		public SiCDesignModeViewModel DesignMode
		{
			get { return _designMode; }
			private set { SetField(ref _designMode, value); }
		}

		public SiCCombinedRestorationTypeDesignModeViewModel CombinedDesignMode
        {
			get { return _combinedDesignMode; }
			private set { SetField(ref _combinedDesignMode, value); }
		}

		public List<SiCDesignModeViewModel> AvailableDesignModes
		{
			get { return _availableDesignModes; }
			private set { _availableDesignModes = value; }
		}

		public SiCDesignModeViewModel SelectedDesignMode
		{
			get { return _selectedDesignMode; }
			set
			{
				SetField(ref _selectedDesignMode, value);
				OnChangesOccurred();
			}
		}

		public SiCCaseDetailsRestorationPropertyViewModel<SiSModelGenBasePlateInfo, SiCModelGenBasePlateInfoAdapterViewModel> BasePlate
		{
			get { return _basePlate; }
		}

		/// <summary>
		/// Applies only to model jaw elements: tooth number 1 gives the lower jaw text and 0 the
		/// upper jaw text, each with a placeholder default; every other case yields an empty
		/// string.
		/// </summary>
		public string ModelJaw
		{
			get
			{
				string modelJawText = string.Empty;
				if (IsModelJaw)
				{
					if (ToothNumber == 1)
						modelJawText = SiCSidePanelHelper.GetApplicationStringResource("IDS_LowerJaw", strDefault: "[...]");
					else if (ToothNumber == 0)
						modelJawText = SiCSidePanelHelper.GetApplicationStringResource("IDS_UpperJaw", strDefault: "[...]");
				}

				return (modelJawText);
			}
		}

		public SiCCaseDetailsRestorationPropertyViewModel<SiSScanbodyTypeInfo, SiCScanbodyTypeInfoAdapterViewModel> ScanbodyType
		{
			get { return _scanbodyType; }
		}

		public SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel> TiBaseCompany
		{
			get { return _tiBaseCompany; }
		}

		public SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel> TiScanCompany
		{
			get { return _tiScanCompany; }
		}

		public SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseInfo, SiCTiBaseInfoAdapterViewModel> TiBase
		{
			get { return _tiBase; }
		}

		public SiCCaseDetailsRestorationPropertyViewModel<SiSTiScanInfo, SiCTiScanInfoAdapterViewModel> TiScan
		{
			get { return _tiScan; }
		}

		/// <summary>
		/// Decides which property combo boxes Update may offer: the TiBase chain in the configured
		/// branch and the scanbody in both branches.
		/// </summary>
		public bool IsAbutment
		{
			get {
                return RestorationType != null && (RestorationType.Value == EInterfaceRestorationType.Copy ||
                                                   RestorationType.Value == EInterfaceRestorationType.CopyBridge ||
                                                   RestorationType.Value == EInterfaceRestorationType.Ti_Base ||
                                                   RestorationType.Value == EInterfaceRestorationType.Ti_Base_Copy ||
                                                   RestorationType.Value == EInterfaceRestorationType.Implant); } }

        public bool ShowDetailsEditModeComboBoxHeaders
		{
			get { return (RestorationType != null &&
						  (RestorationType.Value == EInterfaceRestorationType.Implant ||
						   RestorationType.Value == EInterfaceRestorationType.Ti_Implant_Copy)); }
		}

		public bool IsDesignModeImplicit
		{
			get { return (RestorationType != null &&
						  (RestorationType.Value == EInterfaceRestorationType.Vco ||
						   RestorationType.Value == EInterfaceRestorationType.Telescope ||
						   RestorationType.Value == EInterfaceRestorationType.Bonder ||
						   RestorationType.Value == EInterfaceRestorationType.Ti_Base_Copy)); }
		}

		/// <summary>
		/// Combines the header condition with the visibility of the two TiScan property view
		/// models, which Update recomputes, hence its renewed notice at the end.
		/// </summary>
		public bool IsTiScanHeaderVisible
		{
			get { return (ShowDetailsEditModeComboBoxHeaders &&
						  (TiScanCompany.IsVisible  || TiScan.IsVisible)); }
		}

		/// <summary>
		/// Connectors can be neither selected through SelectCommand nor multi-selected.
		/// </summary>
		public bool IsConnector
		{
			get { return (RestorationType != null &&
						  (RestorationType.Value == EInterfaceRestorationType.SplintConnector ||
						   RestorationType.Value == EInterfaceRestorationType.ImplantConnector ||
						   RestorationType.Value == EInterfaceRestorationType.DieConnector)); }
		}

		public bool IsModelJaw
		{
			get { return (RestorationType != null && RestorationType.Value == EInterfaceRestorationType.ModelJaw); }
		}

		public bool IsGingiva
		{
			get { return (RestorationType != null && (RestorationType.Value == EInterfaceRestorationType.ModelGingiva ||
													  RestorationType.Value == EInterfaceRestorationType.Py_Gingiva)); }
		}

		public bool IsAtlantisRestoration
		{
			get
			{
				return (CombinedDesignMode?.Value == SiERestorationTypeDesignModeCombination.ScrewRetainedCrownAtlantis ||
						CombinedDesignMode?.Value == SiERestorationTypeDesignModeCombination.SleeveScrewRetainedCrownAtlantis);
			}
		}

		/// <summary>
		/// Collapsed when the combined mode has a non-empty description, for gingiva, or for either
		/// combination checked by IsAtlantisRestoration.
		/// </summary>
		public Visibility DesignModeVisibility
		{
			get
			{
				// Abutments are not designed on ATLANTIS
				if (!string.IsNullOrEmpty(CombinedDesignMode?.Description) || IsGingiva || IsAtlantisRestoration)
					return Visibility.Collapsed;
				
                return Visibility.Visible;
			}
		}

        /// <summary>
        /// False when no combined design mode has been received.
        /// </summary>
        public bool IsScrewRetainedCrown
        {
            get
            {
                return CombinedDesignMode?.IsScrewRetainedCrown ?? false;
            }
        }

		#endregion // Properties (binding methods)

		#region Properties - SelectCommand (for binding with ICommand)

		/// <summary>
		/// Created on first access and then reused, so bindings always get the same command
		/// instance.
		/// </summary>
		public ICommand SelectCommand
		{
			get
			{
				if (_selectCommand == null)
					_selectCommand = new SiCRelayCommand(ExecuteSelectCommand);
				return _selectCommand;
			}
		}

		/// <summary>
		/// Selection is requested only for unselected non-connector items. SelectionRequested
		/// subscribers get the first chance, and only if none marks the args handled is the request
		/// stored for the next response.
		/// </summary>
		private void ExecuteSelectCommand(object obj)
		{
			if ((IsSelected == false) && (IsConnector == false))
			{
				SiCHandledEventArgs args = new SiCHandledEventArgs();
				OnSelectionRequested(args);
				if (args.Handled == false)
				{
					_isSelectRequested = true;
					OnChangesOccurred();
				}
			}
		}

		#endregion // Properties - SelectCommand (for binding with ICommand)

		#region Properties - DeleteCommand (for binding with ICommand)

		public ICommand DeleteCommand
		{
			get
			{
				if (_deleteCommand == null)
					_deleteCommand = new SiCRelayCommand(ExecuteDeleteCommand);
				return _deleteCommand;
			}
		}

		/// <summary>
		/// Deletion is not carried out here; it is only recorded and sent as a Delete action by the
		/// next GetItemForResponse.
		/// </summary>
		private void ExecuteDeleteCommand(object obj)
		{
			_isDeleteRequested = true;
			OnChangesOccurred();
		}

		#endregion // Properties - DeleteCommand (for binding with ICommand)
	} // SiCCaseDetailsRestorationElementViewModel
} // ElteLix.ViewModel.SidePanel.Items
