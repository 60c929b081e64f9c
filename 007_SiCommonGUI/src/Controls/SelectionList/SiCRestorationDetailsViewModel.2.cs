/*
 * Holds the display values of a single restoration for a selection list row. Most string setters
 * go through UpdateStringProperty, which ignores the ignore marker, while the int setters always
 * store the value and notify. RestorationType and ToothBurStatus set their fields directly. The
 * constructor keys the inherited comparer on ToothNumber, so CompareTo orders rows by tooth
 * number.
 */
using System;
using System.Windows.Media;
using SiCommonGUI.Helpers;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCRestorationDetailsViewModel : SiCViewModelBase
    {
        #region member

        private string _designMode;
        private string _type;
        private EInterfaceRestorationType _restorationType;
        private string _toothNumber;
        private string _material;
        private string _restorationID;
        private string _topMaterial;
        private string _bottomMaterial;
        /// <summary>
        /// Backing fields for the bridge index and current layer; their setters store and notify
        /// even when the value is unchanged.
        /// </summary>
        private int _bridgeIndex;
        private int _currentLayer;
        private ImageSource _toothBurStatus;


        #endregion

        #region properties

        public string DesignMode { 
            get { return _designMode; }
            set
            {
                UpdateStringProperty("DesignMode", (string newValue) => { this._designMode = newValue; }, value);
            }
        }
        
        public string Type { 
            get { return _type; }
            set
            {
                UpdateStringProperty("Type", (string newValue) => { this._type = newValue; }, value);
            }
        }

        public EInterfaceRestorationType RestorationType {
            get { return _restorationType; }
            set
            {
                // No change notification is raised, so bindings on RestorationType keep showing
                // the old value until something else refreshes them.
                this._restorationType = value;
            }
        }

        public string ToothNumber { 
            get { return _toothNumber; }
            set
            {
                UpdateStringProperty("ToothNumber", (string newValue) => { this._toothNumber = newValue; }, value);
            }
        }
        
        public string Material { 
            get { return _material; }
            set
            {
                UpdateStringProperty("Material", (string newValue) => { this._material = newValue; }, value);
            }
        }

        public string RestorationID { 
            get { return _restorationID; }
            set
            {
                UpdateStringProperty("RestorationID", (string newValue) => { this._restorationID = newValue; }, value);
            }
        }

        public string TopMaterial { 
            get { return _topMaterial; }
            set
            {
                UpdateStringProperty("TopMaterial", (string newValue) => { this._topMaterial = newValue; }, value);
            }
        }

        public string BottomMaterial { 
            get { return _bottomMaterial; }
            set
            {
                UpdateStringProperty("BottomMaterial", (string newValue) => { this._bottomMaterial = newValue; }, value);
            }
        }

        public int BridgeIndex { 
            get { return _bridgeIndex; }
            set
            {
                UpdateIntProperty("BridgeIndex", (int newValue) => { this._bridgeIndex = newValue; }, value);
            }
        }

        public int CurrentLayer {
            get { return _currentLayer; }
            set
            {
                UpdateIntProperty("CurrentLayer", (int newValue) => { this._currentLayer = newValue; }, value);
            }
        }

        public ImageSource ToothBurStatus { 
            get { return _toothBurStatus; }
            // Stores any value, null included, and notifies without the ignore-marker check used
            // by the string properties.
            set { _toothBurStatus = value; OnPropertyChanged("ToothBurStatus"); }
        }

        #endregion

        public SiCRestorationDetailsViewModel()
        {
            // CompareTo in the base class delegates to this comparer; without it the comparison
            // would have no comparer to call.
            _defaultComparer = new SiCAlphanumComparatorFast();
            _defaultComparer.PropertyName = "ToothNumber";
        }

        public bool IsMultiLayer {
            get
            {
                // True only when both materials are non-empty; for example, Top "A" with an empty
                // Bottom gives false. Nothing is notified when the materials change, so bindings
                // to IsMultiLayer are not refreshed then.
                return !String.IsNullOrEmpty(BottomMaterial) && !String.IsNullOrEmpty(TopMaterial);
            }
        }
    }
}
