/*
 * Holds one case's details for a selection list and turns the case's restoration data into
 * per-tooth rows for display. Scalar case data is kept in fields and exposed as properties that
 * raise change notifications through the base-class helpers. The constructor wraps the restoration
 * rows in a ListCollectionView grouped by layer. UpdateRestorationList merges each restoration
 * element into the row for its tooth and layer, or adds a new row. It builds the material, type
 * and design-mode text, following different rules when the running product is Admin. The private
 * helpers turn tooth numbers, bur status and design modes into display text or images.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Collection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using FenraNo.Manager;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.Controls.SelectionList
{
    public partial class SiCCaseViewModel : SiCViewModelBase
    {
        /// <summary>
        /// Starts empty rather than null, so a binding shows no error text before any is set.
        /// </summary>
        private string _casenameError = string.Empty;
        private bool _isAutoEdit;
        private string _caseID;
        private string _guid_LowerJaw;
        private string _guid_UpperJaw;
        private string _scanDate;
        private string _videoLength;
        private string _videoSize;
        private string _pictureSize;
        private string _mediaResolution;
        private string _mediaType;
        private SiECaseInfoType _caseInfoType;
        /// <summary>
        /// Backing list for the restoration rows; UpdateRestorationList is its only writer here,
        /// and _restorationDet is the grouped view over it.
        /// </summary>
        private SiCObservableCollection<SiCRestorationDetailsViewModel> _restorationDetailsCollection;
        private ListCollectionView _restorationDet;
        private string _toolTip;
        private SiEExtendedLicense _extendedLicense;

        public string CasenameError
        {
            get { return _casenameError; }
            // The private setter limits writes to this class; a value that
            // SiSStringTemplates.IsIgnore flags is dropped, so the old text stays.
            private set { UpdateStringProperty(nameof(CasenameError), (newValue) => { _casenameError = newValue; }, value); }
        }

        public bool HasError
        {
            get { return _hasError; }
            private set { UpdateBoolProperty(nameof(HasError), (newValue) => { _hasError = newValue; }, value); }
        }

        public bool IsAutoEdit
        {
            get { return _isAutoEdit; }
            set { UpdateBoolProperty(nameof(IsAutoEdit), (newValue) => { _isAutoEdit = newValue; }, value); }
        }

        public string GUID_LowerJaw
        {
            get { return _guid_LowerJaw; }
            // Settable only inside this class; like every string setter here it goes through
            // UpdateStringProperty.
            private set { UpdateStringProperty(nameof(GUID_LowerJaw), (newValue) => { _guid_LowerJaw = newValue; }, value); }
        }

        public string GUID_UpperJaw
        {
            get { return _guid_UpperJaw; }
            private set { UpdateStringProperty(nameof(GUID_UpperJaw), (newValue) => { _guid_UpperJaw = newValue; }, value); }
        }

        public string ScanDate
        {
            get { return _scanDate; }
            set { UpdateStringProperty(nameof(ScanDate), (newValue) => { _scanDate = newValue; }, value); }
        }

        public string VideoLength
        {
            get { return _videoLength; }
            set { UpdateStringProperty(nameof(VideoLength), (newValue) => { _videoLength = newValue; }, value); }
        }

        public string VideoSize
        {
            get { return _videoSize; }
            set { UpdateStringProperty(nameof(VideoSize), (newValue) => { _videoSize = newValue; }, value); }
        }

        public string PictureSize
        {
            get { return _pictureSize; }
            set { UpdateStringProperty(nameof(PictureSize), (newValue) => { _pictureSize = newValue; }, value); }
        }

        public string MediaResolution
        {
            get { return _mediaResolution; }
            set { UpdateStringProperty(nameof(MediaResolution), (newValue) => { _mediaResolution = newValue; }, value); }
        }

        public string MediaType
        {
            get { return _mediaType; }
            set { UpdateStringProperty(nameof(MediaType), (newValue) => { _mediaType = newValue; }, value); }
        }

        public SiECaseInfoType CaseInfoType
        {
            // Has no setter in this file, so the value can only change through the field.
            get { return _caseInfoType; }
        }

        public bool IsLocked
        {
            get { return _isLocked; }
            set { UpdateBoolProperty(nameof(IsLocked), (newValue) => { _isLocked = newValue; }, value); }
        }

        public bool IsUnlocking
        {
            get { return _isUnlocking; }
            set { UpdateBoolProperty(nameof(IsUnlocking), (newValue) => { _isUnlocking = newValue; }, value); }
        }

        public bool HasAdditionalInfo
        {
            get { return _hasAdditionalInfo; }
            set { UpdateBoolProperty(nameof(HasAdditionalInfo), (newValue) => { _hasAdditionalInfo = newValue; }, value); }
        }

        public bool IsUnseen
        {
            get { return _isUnseen; }
            set { UpdateBoolProperty(nameof(IsUnseen), (newValue) => { _isUnseen = newValue; }, value); }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { UpdateStringProperty(nameof(ToolTip), (newValue) => { _toolTip = newValue; }, value); }
        }

        public SiEExtendedLicense ExtendedLicense
        {
            // Read-only like CaseInfoType; only the field can change it.
            get { return _extendedLicense; }
        }

        public SiCCaseViewModel()
        {
            _restorationDetailsCollection = new SiCObservableCollection<SiCRestorationDetailsViewModel>();
            _restorationDet = new ListCollectionView(_restorationDetailsCollection);
            _restorationDet.GroupDescriptions.Add(new PropertyGroupDescription(nameof(SiCRestorationDetailsViewModel.CurrentLayer)));

            // Live grouping regroups a row when its CurrentLayer changes. This matters because
            // UpdateRestorationList adds a new row before it assigns the row's layer.
            _restorationDet.IsLiveGrouping = true;

            // CompareTo in the base class uses this comparer, so cases sort by Casename.
            _defaultComparer = new SiCommonGUI.Helpers.SiCAlphanumComparatorFast() { PropertyName = nameof(Casename) };
        }

        /// <summary>
        /// Merges restoration data into the existing rows and never removes a row, so rows from
        /// earlier calls stay. Each element is keyed by its tooth text and layer. A later element
        /// for the same tooth and layer updates that row, and the last write wins for the bur
        /// image, type and layer.
        /// </summary>
        private void UpdateRestorationList(IList restorationList)
        {
            // Read once per call; it chooses between the Admin and non-Admin branches for type and
            // design-mode text below.
            bool isAdminProduct = SiCApplicationInformationManager.Instance.Product == EProduct.Admin;

            foreach (VelleVan.Consts.SiSCaseRestorationInfo restorationInfo in restorationList)
            {
                foreach (VelleVan.Consts.SiSRestorationElement actRestoration in restorationInfo.m_aRestorationElementList)
                {
                    SiCRestorationDetailsViewModel viewModel = null;

                    // A linear search for a row with the same tooth text and layer, so one tooth
                    // on two layers gets two separate rows.
                    foreach (var item in _restorationDetailsCollection)
                    {
                        if (GetToothText(actRestoration.m_uiToothNumber, actRestoration.m_eJaw) == item.ToothNumber && actRestoration.m_iCurrentLayer == item.CurrentLayer)
                        {
                            viewModel = item;
                            break;
                        }
                    }

                    if (viewModel == null)
                    {
                        viewModel = new SiCRestorationDetailsViewModel();
                        // Only the tooth text is set here; the layer is assigned at the end of the
                        // loop body.
                        viewModel.ToothNumber = GetToothText(actRestoration.m_uiToothNumber, actRestoration.m_eJaw);
                        _restorationDetailsCollection.Add(viewModel);
                    }

                    viewModel.ToothBurStatus = GetImageSource(actRestoration.m_eToothBurStatus);

                    if (!SiSStringTemplates.IsIgnore(restorationInfo.m_sMaterialName))
                    {
                        // Only the DontCut and NotYet design modes fill a bottom or top material;
                        // other modes leave both unchanged.
                        if (actRestoration.m_eDesignMode.Equals(EInterfaceRestorationDesignMode.DontCut))
                        {
                            viewModel.BottomMaterial = restorationInfo.m_sMaterialName;
                        }
                        else if (actRestoration.m_eDesignMode.Equals(EInterfaceRestorationDesignMode.NotYet))
                        {
                            viewModel.TopMaterial = restorationInfo.m_sMaterialName;
                        }

                        // The first material name seen is stored as is. After that, Material
                        // becomes a "bottom/top" pair with "-" for a missing side. This happens
                        // when both sides are set, or when one side is set and the new name
                        // differs. For example, a DontCut element with "A" and then a NotYet
                        // element with "B" give "A" and then "A/B". If only Bottom "A" is set and
                        // another element brings "C", the result is "A/-".
                        if (string.IsNullOrEmpty(viewModel.Material))
                        {
                            viewModel.Material = restorationInfo.m_sMaterialName;
                        }
                        else if ((!string.IsNullOrEmpty(viewModel.BottomMaterial) && !string.IsNullOrEmpty(viewModel.TopMaterial)) || ((!string.IsNullOrEmpty(viewModel.BottomMaterial) || !string.IsNullOrEmpty(viewModel.TopMaterial)) && !viewModel.Material.Equals(restorationInfo.m_sMaterialName)))
                        {
                            viewModel.Material = string.Format("{0}{1}{2}", string.IsNullOrEmpty(viewModel.BottomMaterial) ? "-": viewModel.BottomMaterial, "/", string.IsNullOrEmpty(viewModel.TopMaterial) ? "-" : viewModel.TopMaterial);
                        }
                        else
                        {
                            // Material is set and no combined form applies; this only
                            // traces when a second, different name arrives, and Material keeps the
                            // first one.
                            Trace.WriteIf(!viewModel.Material.Equals(restorationInfo.m_sMaterialName), string.Format("Data inconsistency: Restoration on pos {0} encountered 2 different main materials {1} and {2} but no bottom or top material.\n", actRestoration.m_uiToothNumber, viewModel.Material, restorationInfo.m_sMaterialName));
                        }
                    }

                    if (!isAdminProduct)
                    {
                        // Elements of type NoRestoration, or in NotYet mode, leave the type text
                        // as it was.
                        if (!actRestoration.m_eType.Equals(EInterfaceRestorationType.NoRestoration) && !actRestoration.m_eDesignMode.Equals(EInterfaceRestorationDesignMode.NotYet))
                        {
                            viewModel.RestorationType = actRestoration.m_eType;
                            viewModel.Type = GetTypeText(actRestoration.m_eType);
                        }

                        if (!actRestoration.m_eDesignMode.Equals(EInterfaceRestorationDesignMode.NoRestoration))
                        {
                            // This passes the row's stored RestorationType, which can come from an
                            // earlier element when the current one was skipped above.
                            viewModel.DesignMode = GetDesignModeText(actRestoration.m_eDesignMode, viewModel.RestorationType);
                        }
                    }
                    else
                    {
                        // A HashSet, so each type is stored once per row however many elements
                        // bring it.
                        viewModel.EncounteredRestorationTypes.Add(actRestoration.m_eType);

                        Tuple<string, string> converted = SiCAdminDesignModeAndRestorationTypeHelper.ConvertRestorationTypeAndDesignMode(actRestoration.m_eType, actRestoration.m_eDesignMode);

                        // By operator precedence this reads as: Type is null, or the element is a
                        // real restoration that is neither NotYet nor DontCut. So the first
                        // element for a row always enters this branch.
                        if (viewModel.Type == null || !actRestoration.m_eType.Equals(EInterfaceRestorationType.NoRestoration) && !actRestoration.m_eDesignMode.Equals(EInterfaceRestorationDesignMode.NotYet) && !actRestoration.m_eDesignMode.Equals(EInterfaceRestorationDesignMode.DontCut))
                        {
                            // NoRestorationIX and ContourlessDesign elements enter this branch,
                            // but they never overwrite the type or design text.
                            if (!actRestoration.m_eType.Equals(EInterfaceRestorationType.NoRestorationIX) && !actRestoration.m_eType.Equals(EInterfaceRestorationType.ContourlessDesign))
                            {
                                viewModel.RestorationType = actRestoration.m_eType;
                                viewModel.Type = converted.Item1;

                                if (!actRestoration.m_eDesignMode.Equals(EInterfaceRestorationDesignMode.NoRestoration))
                                {
                                    viewModel.DesignMode = converted.Item2;
                                }
                            }

                            // Appends the translated gingiva marker once the row has seen
                            // ContourlessDesign or NoRestorationIX. The Contains check keeps
                            // repeated elements from adding the marker twice.
                            if (!string.IsNullOrEmpty(viewModel.DesignMode) && (viewModel.EncounteredRestorationTypes.Contains(EInterfaceRestorationType.ContourlessDesign) || viewModel.EncounteredRestorationTypes.Contains(EInterfaceRestorationType.NoRestorationIX)) && !viewModel.DesignMode.Contains(SiCLanguageManager.TranslateString("IDS_CD_Gingiva", "")))
                            {
                                viewModel.DesignMode = viewModel.DesignMode + " (" + SiCLanguageManager.TranslateString("IDS_CD_Gingiva", "") + ")";
                            }
                        }
                        else if (viewModel.RestorationType == EInterfaceRestorationType.Inlay && viewModel.EncounteredRestorationTypes.Contains(EInterfaceRestorationType.Veneer))
                        {
                            viewModel.RestorationType = EInterfaceRestorationType.Veneer;
                            viewModel.Type = SiCAdminDesignModeAndRestorationTypeHelper.ConvertRestorationTypeAndDesignMode(viewModel.RestorationType, EInterfaceRestorationDesignMode.Default).Item1;
                        }
                    }

                    // A row with both bottom and top material replaces its design text with the
                    // BridgeParts text, but only outside Admin.
                    if (viewModel.IsMultiLayer)
                    {
                        if (!isAdminProduct)
                        {
                            viewModel.DesignMode = GetDesignModeText(EInterfaceRestorationDesignMode.BridgeParts);
                        }
                    }

                    // Elements of a multi-element restoration get that restoration's position in
                    // restorationList; single-element ones get -1. For example, with [single
                    // crown, three-unit bridge], the bridge rows get 1 and the crown row gets -1.
                    viewModel.BridgeIndex = restorationInfo.m_aRestorationElementList.Count > 1 ? restorationList.IndexOf(restorationInfo) : -1;
                    viewModel.CurrentLayer = actRestoration.m_iCurrentLayer;


                }
            }
        }

        private ImageSource GetImageSource(SiEToothBurStatus mode)
        {
            // Builds the resource key from "IDI_" and the enum value's name, so each status needs
            // an image resource under that key.
            return SiCResourceHelper.FindImageSource(string.Format("{0}{1}", "IDI_", mode));
        }

        /// <summary>
        /// Returns empty text for tooth number 0 when the jaw is neither upper nor lower. Every
        /// such element with the same layer then matches the same row in UpdateRestorationList.
        /// </summary>
        private string GetToothText(uint uiToothNumber, EInterfaceJaw eJaw)
        {
            string newToothText = string.Empty;

            if (uiToothNumber != 0)
            {
                // Tooth numbers other than 0 are mapped through the odontogram manager before they
                // become text.
                newToothText = Convert.ToString(SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(uiToothNumber));
            }
            else
            {
                if (eJaw == EInterfaceJaw.JawUpper)
                {
                    newToothText = SiCLanguageManager.TranslateString("IDS_UpperJaw", "");
                }
                else if (eJaw == EInterfaceJaw.JawLower)
                {
                    newToothText = SiCLanguageManager.TranslateString("IDS_LowerJaw", "");
                }
                
            }

            return newToothText;
        }

        /// <summary>
        /// Returns empty text for NoRestoration and Undefined; any other mode gets the adapter's
        /// description for the given type, which defaults to NoRestoration.
        /// </summary>
        private string GetDesignModeText(EInterfaceRestorationDesignMode mode, EInterfaceRestorationType restorationType = EInterfaceRestorationType.NoRestoration)
        {
            string newDesignModeText = string.Empty;

            if (!mode.Equals(EInterfaceRestorationDesignMode.NoRestoration) && !mode.Equals(EInterfaceRestorationDesignMode.Undefined))
            {
                newDesignModeText = SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(mode, restorationType);
            }

            return newDesignModeText;
        }
    }
}
