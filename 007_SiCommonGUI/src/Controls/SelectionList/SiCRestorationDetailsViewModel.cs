/*
 * Represents one restoration row for a tooth and layer, with display strings for type, design mode
 * and materials plus a bur-status image. Its string setters go through the base helper, so values
 * flagged as ignore are dropped. RestorationType and EncounteredRestorationTypes hold raw values
 * that the case view model uses to pick the display text. Rows sort by ToothNumber.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCRestorationDetailsViewModel : SiCViewModelBase
    {
        private string _designMode;
        private string _type;
        private EInterfaceRestorationType _restorationType;
        private HashSet<EInterfaceRestorationType> _encounteredRestorationTypes;
        private string _toothNumber;
        private string _material;
        private string _restorationID;
        private string _topMaterial;
        private string _bottomMaterial;
        private int _bridgeIndex;
        private int _currentLayer;
        private ImageSource _toothBurStatus;

        public string DesignMode
        {
            get { return _designMode; }
            set { UpdateStringProperty(nameof(DesignMode), (newValue) => { _designMode = newValue; }, value); }
        }

        public string Type
        {
            get { return _type; }
            set { UpdateStringProperty(nameof(Type), (newValue) => { _type = newValue; }, value); }
        }

        public EInterfaceRestorationType RestorationType
        {
            get { return _restorationType; }
            // Sets the field with no change notification; it stores the type behind the Type text.
            set { _restorationType = value; }
        }

        /// <summary>
        /// For Admin:
        /// Stores the restoration types encountered in the same bridge (EInterfaceRestorationType.Inlay and EInterfaceRestorationType.Veneer may be part of the same bridge)
        /// </summary>
        public HashSet<EInterfaceRestorationType> EncounteredRestorationTypes
        {
            get
            {
                // Created lazily, so the getter never returns null, even after null is assigned.
                if (_encounteredRestorationTypes == null)
                {
                    _encounteredRestorationTypes = new HashSet<EInterfaceRestorationType>();
                }
                
                return _encounteredRestorationTypes;
            }
            set
            {
                _encounteredRestorationTypes = value;
            }
        }

        public string ToothNumber
        {
            get { return _toothNumber; }
            set { UpdateStringProperty(nameof(ToothNumber), (newValue) => { _toothNumber = newValue; }, value); }
        }

        public string Material
        {
            get { return _material; }
            set { UpdateStringProperty(nameof(Material), (newValue) => { _material = newValue; }, value); }
        }

        public string RestorationID
        {
            get { return _restorationID; }
            set { UpdateStringProperty(nameof(RestorationID), (newValue) => { _restorationID = newValue; }, value); }
        }

        public string TopMaterial
        {
            get { return _topMaterial; }
            set { UpdateStringProperty(nameof(TopMaterial), (newValue) => { _topMaterial = newValue; }, value); }
        }

        public string BottomMaterial
        {
            get { return _bottomMaterial; }
            set { UpdateStringProperty(nameof(BottomMaterial), (newValue) => { _bottomMaterial = newValue; }, value); }
        }
        
        public int BridgeIndex
        {
            get { return _bridgeIndex; }
            // UpdateIntProperty notifies on every set; the value is -1 for rows that are not part
            // of a multi-element restoration.
            set { UpdateIntProperty(nameof(BridgeIndex), (newValue) => { _bridgeIndex = newValue; }, value); }
        }

        public int CurrentLayer
        {
            get { return _currentLayer; }
            set { UpdateIntProperty(nameof(CurrentLayer), (newValue) => { _currentLayer = newValue; }, value); }
        }

        public ImageSource ToothBurStatus
        {
            get { return _toothBurStatus; }
            // Bypasses the helpers, so a null image is stored and notified too.
            set { _toothBurStatus = value; OnPropertyChanged(nameof(ToothBurStatus)); }
        }

        public SiCRestorationDetailsViewModel()
        {
            // CompareTo in the base class uses this comparer, so rows sort by ToothNumber.
            _defaultComparer = new SiCAlphanumComparatorFast() { PropertyName = nameof(ToothNumber) };
        }

        /// <summary>
        /// Computed on read; setting a material raises no change notification for this property.
        /// </summary>
        public bool IsMultiLayer
        {
            get { return (!string.IsNullOrEmpty(BottomMaterial) && !string.IsNullOrEmpty(TopMaterial)); }
        }
    }
}
