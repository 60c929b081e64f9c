/*
 * Holds the single shared list of face feature points for the smile design view and turns it into
 * a flat set of bindable flags, one per feature point type. It also holds the header, help text
 * and slider values of the selected point. Every add, update and remove from the base selection
 * list is forwarded to ChangedItem after the base handler runs; clearing the list goes to
 * ResetItems instead. For create and update messages ChangedItem recomputes every flag from all
 * items, while a delete only switches off the deleted point's flag. Every setter raises
 * PropertyChanged even when the value is unchanged.
 */
using VelleVan.Consts;
using FenraNo.Base;
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList.SmileDesign {
    public class SiCFeaturePointModel : SiCSelectionListModel<SiSFeaturePointInfo> {
        #region CollectionView

        /// <summary>
        /// Created in the constructor over Items; the setter lets a caller swap in another view,
        /// and raising the change notice makes bindings pick it up.
        /// </summary>
        private ListCollectionView collectionView;

        public ListCollectionView CollectionView {
            get {
                return collectionView;
            }
            set {
                collectionView = value;
                OnPropertyChanged("CollectionView");
            }
        }

        #endregion CollectionView

        #region Singleton

        /// <summary>
        /// Created eagerly with the type; the constructor is private, so this is the only instance,
        /// and ChangedItem relies on Instance.Items being this object's own Items.
        /// </summary>
        static readonly SiCFeaturePointModel _instance = new SiCFeaturePointModel();

        public static SiCFeaturePointModel Instance {
            get {
                return _instance;
            }
        }

        /// <summary>
        /// Returns an empty view model; info is not read here.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSFeaturePointInfo info) {
            SiCFeaturePointInfoViewModel itemModel = new SiCFeaturePointInfoViewModel();
            return itemModel;
        }

        /// <summary>
        /// Linear search matching on FeaturePoint; returns null when none matches. Every entry in
        /// Items must be a SiCFeaturePointInfoViewModel, because the foreach casts each one.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSFeaturePointInfo info) {
            foreach (SiCFeaturePointInfoViewModel fPVM in Items) {
                if (info.m_eFeaturePoint == fPVM.FeaturePoint) {
                    return fPVM;
                }
            }
            return null;
        }

        /// <summary>
        /// ChangedItem reads Items and the item view models, so it runs after the base handler has
        /// done its part; the message action carried by info decides what it recomputes.
        /// </summary>
        protected override void OnItemAdded(SiSFeaturePointInfo info, SiISelectionListItem itemModel) {
            base.OnItemAdded(info, itemModel);
            ChangedItem(info);
        }

        protected override void OnItemUpdated(SiSFeaturePointInfo info, SiISelectionListItem itemModel) {
            base.OnItemUpdated(info, itemModel);
            ChangedItem(info);
        }

        /// <summary>
        /// If this removal left Items empty, ChangedItem only hides the model and returns, so the
        /// Show flags keep their last values until the list is cleared.
        /// </summary>
        protected override void OnItemRemoved(SiSFeaturePointInfo info, SiISelectionListItem itemModel) {
            base.OnItemRemoved(info, itemModel);
            ChangedItem(info);
        }

        /// <summary>
        /// A clear bypasses ChangedItem and resets every flag at once.
        /// </summary>
        protected override void OnItemsCleared() {
            base.OnItemsCleared();
            ResetItems();
        }

        #endregion Singleton

        #region Properties

        /// <summary>
        /// Header and help text come from the last item that is both visible and selected; if no
        /// item matches, the previous texts stay.
        /// </summary>
        private string _featurePointHeader;

        public string FeaturePointHeader {
            get { return _featurePointHeader; }
            set {
                _featurePointHeader = value;
                OnPropertyChanged("FeaturePointHeader");
            }
        }

        private string _featurePointHelpText;

        public string FeaturePointHelpText {
            get { return _featurePointHelpText; }
            set {
                _featurePointHelpText = value;
                OnPropertyChanged("FeaturePointHelpText");
            }
        }

        /// <summary>
        /// One flag per SiEFeaturePoint type, from here through ShowChin and
        /// ShowInterocularDistance. Create and update messages set each flag to its item's
        /// IsVisible, and a delete sets only the deleted type's flag to false.
        /// </summary>
        private bool _showLeftCornerOfEye;

        public bool ShowLeftCornerOfEye {
            get { return _showLeftCornerOfEye; }
            set {
                _showLeftCornerOfEye = value;
                OnPropertyChanged("ShowLeftCornerOfEye");
            }
        }

        private bool _showRightCornerOfEye;

        public bool ShowRightCornerOfEye {
            get { return _showRightCornerOfEye; }
            set {
                _showRightCornerOfEye = value;
                OnPropertyChanged("ShowRightCornerOfEye");
            }
        }

        private bool _showTipOfNose;

        public bool ShowTipOfNose {
            get { return _showTipOfNose; }
            set {
                _showTipOfNose = value;
                OnPropertyChanged("ShowTipOfNose");
            }
        }

        private bool _showLeftEarlobe;

        public bool ShowLeftEarlobe {
            get { return _showLeftEarlobe; }
            set {
                _showLeftEarlobe = value;
                OnPropertyChanged("ShowLeftEarlobe");
            }
        }

        private bool _showRightEarlobe;

        public bool ShowRightEarlobe {
            get { return _showRightEarlobe; }
            set {
                _showRightEarlobe = value;
                OnPropertyChanged("ShowRightEarlobe");
            }
        }

        private bool _showLeftCornerOfMouth;

        public bool ShowLeftCornerOfMouth {
            get { return _showLeftCornerOfMouth; }
            set {
                _showLeftCornerOfMouth = value;
                OnPropertyChanged("ShowLeftCornerOfMouth");
            }
        }

        private bool _showRightCornerOfMouth;

        public bool ShowRightCornerOfMouth {
            get { return _showRightCornerOfMouth; }
            set {
                _showRightCornerOfMouth = value;
                OnPropertyChanged("ShowRightCornerOfMouth");
            }
        }

        private bool _showUpperLipHalf;

        public bool ShowUpperLipHalf {
            get { return _showUpperLipHalf; }
            set {
                _showUpperLipHalf = value;
                OnPropertyChanged("ShowUpperLipHalf");
            }
        }

        private bool _showLowerLipHalf;

        public bool ShowLowerLipHalf {
            get { return _showLowerLipHalf; }
            set {
                _showLowerLipHalf = value;
                OnPropertyChanged("ShowLowerLipHalf");
            }
        }

        private bool _showUpperLipQuarter;

        public bool ShowUpperLipQuarter {
            get { return _showUpperLipQuarter; }
            set {
                _showUpperLipQuarter = value;
                OnPropertyChanged("ShowUpperLipQuarter");
            }
        }

        private bool _showLowerLipQuarter;

        public bool ShowLowerLipQuarter {
            get { return _showLowerLipQuarter; }
            set {
                _showLowerLipQuarter = value;
                OnPropertyChanged("ShowLowerLipQuarter");
            }
        }

        private bool _showUpperLipThreeQuarter;

        public bool ShowUpperLipThreeQuarter {
            get { return _showUpperLipThreeQuarter; }
            set {
                _showUpperLipThreeQuarter = value;
                OnPropertyChanged("ShowUpperLipThreeQuarter");
            }
        }

        private bool _showLowerLipThreeQuarter;

        public bool ShowLowerLipThreeQuarter {
            get { return _showLowerLipThreeQuarter; }
            set {
                _showLowerLipThreeQuarter = value;
                OnPropertyChanged("ShowLowerLipThreeQuarter");
            }
        }

        private bool _showLeftSideOfFace;

        public bool ShowLeftSideOfFace {
            get { return _showLeftSideOfFace; }
            set {
                _showLeftSideOfFace = value;
                OnPropertyChanged("ShowLeftSideOfFace");
            }
        }

        private bool _showRightSideOfFace;

        public bool ShowRightSideOfFace {
            get { return _showRightSideOfFace; }
            set {
                _showRightSideOfFace = value;
                OnPropertyChanged("ShowRightSideOfFace");
            }
        }

        private bool _showChin;

        public bool ShowChin {
            get { return _showChin; }
            set {
                _showChin = value;
                OnPropertyChanged("ShowChin");
            }
        }

        /// <summary>
        /// Follows the visibility of the interocular distance item itself, while
        /// ShowInterocularDistanceSlider follows the ShowInterocularDistance value of whichever
        /// item is selected.
        /// </summary>
        private bool _showinterocularDistance;
        public bool ShowInterocularDistance {
            get { return _showinterocularDistance; }
            set {
                _showinterocularDistance = value;
                OnPropertyChanged(nameof(ShowInterocularDistance));
            }
        }

        /// <summary>
        /// Starts as a default SiSRangeInfo and is replaced by the whole range object of a visible,
        /// selected incoming point.
        /// </summary>
        private SiSRangeInfo _rangeInfoInterocularDistance = new SiSRangeInfo();
        public SiSRangeInfo RangeInfoInterocularDistance {
            get { return _rangeInfoInterocularDistance; }
            set {
                _rangeInfoInterocularDistance = value;
                OnPropertyChanged(nameof(RangeInfoInterocularDistance));
            }
        }

        /// <summary>
        /// Empty when the range unit is the ignore marker tested by SiSStringTemplates.IsIgnore.
        /// </summary>
        private string unit = string.Empty;
        public string Unit {
            get { return unit; }
            set {
                unit = value;
                OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Starts at 0 and changes only when the incoming range's precision is not marked ignore,
        /// so an ignored precision keeps the previous value.
        /// </summary>
        private int precisionValue = 0;
        public int PrecisionValue {
            get { return precisionValue; }
            set {
                precisionValue = value;
                OnPropertyChanged("PrecisionValue");
            }
        }


        /// <summary>
        /// Copied from the visible, selected item in ChangedItem; ResetItems does not clear it.
        /// </summary>
        private bool _showInterocularDistanceSlider;
        public bool ShowInterocularDistanceSlider {
            get { return _showInterocularDistanceSlider; }
            set {
                _showInterocularDistanceSlider = value;
                OnPropertyChanged(nameof(ShowInterocularDistanceSlider));
            }
        }

        /// <summary>
        /// Minimum, Maximum and CurrentValue are copied from m_InterocularDistance of a visible,
        /// selected incoming point and otherwise keep their last values.
        /// </summary>
        private double _minimum;
        public double Minimum {
            get { return _minimum; }
            set {
                _minimum = value;
                OnPropertyChanged(nameof(Minimum));
            }
        }

        private double _maximum;
        public double Maximum {
            get { return _maximum; }
            set {
                _maximum = value;
                OnPropertyChanged(nameof(Maximum));
            }
        }

        private double _currentValue;
        public double CurrentValue {
            get { return _currentValue; }
            set {
                _currentValue = value;
                OnPropertyChanged(nameof(CurrentValue));
            }
        }

        private string _currentText;
        public string CurrentText {
            get { return _currentText; }
            set {
                _currentText = value;
                OnPropertyChanged(nameof(CurrentText));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so only the static instance exists. The model starts hidden, and this class
        /// only ever assigns false to IsVisible.
        /// </summary>
        SiCFeaturePointModel() {
            collectionView = new ListCollectionView(this.Items);
            IsVisible = false;
        }

        #endregion

        #region Method

        /// <summary>
        /// Recomputes the bindable state after one list change. point supplies the message action
        /// and, for deletes, the type whose flag is cleared.
        /// </summary>
        void ChangedItem(SiSFeaturePointInfo point) {
            // With no items left only IsVisible is cleared; the flags, texts and slider values are
            // left as they were.
            if (Instance.Items.Count == 0) {
                IsVisible = false;
                return;
            }
            // CREATE and UPDATE rebuild every flag from all items, DELETE touches just one flag,
            // and any other action changes nothing.
            switch (point.eMsgAction) {
                case SiEMessageAction.UPDATE:
                case SiEMessageAction.CREATE:
                    // Scans every item, not just the changed one, so after any create or update
                    // each flag matches its item.
                    foreach (SiCFeaturePointInfoViewModel fpVM in Instance.Items) {
                        if (fpVM == null) {
                            continue;
                        }
                        // Only an item with both isVisible and show true feeds the texts and
                        // slider flag; isVisible alone drives its type flag below.
                        bool isVisible = fpVM.IsVisible;
                        bool show = fpVM.IsSelected;
                        SiEFeaturePoint type = fpVM.FeaturePoint;
                        // Several items can be visible and selected, and each overwrites the
                        // texts, so the last in list order wins. For items A and B both visible
                        // and selected, in that order, the header becomes B's FeaturePointName.
                        if (isVisible && show) {
                            this.FeaturePointHeader = fpVM.FeaturePointName;
                            this.FeaturePointHelpText = fpVM.HelpText;
                            this.ShowInterocularDistanceSlider = fpVM.ShowInterocularDistance;
                        }
                        // A hidden item sets its flag to false; a type not listed here changes no
                        // flag.
                        switch (type) {
                            case SiEFeaturePoint.LEFT_CORNER_OF_EYE:
                                this.ShowLeftCornerOfEye = isVisible;
                                break;
                            case SiEFeaturePoint.RIGHT_CORNER_OF_EYE:
                                this.ShowRightCornerOfEye = isVisible;
                                break;
                            case SiEFeaturePoint.TIP_OF_NOSE:
                                this.ShowTipOfNose = isVisible;
                                break;
                            case SiEFeaturePoint.LEFT_EARLOBE:
                                this.ShowLeftEarlobe = isVisible;
                                break;
                            case SiEFeaturePoint.RIGHT_EARLOBE:
                                this.ShowRightEarlobe = isVisible;
                                break;
                            case SiEFeaturePoint.LEFT_CORNER_OF_MOUTH:
                                this.ShowLeftCornerOfMouth = isVisible;
                                break;
                            case SiEFeaturePoint.RIGHT_CORNER_OF_MOUTH:
                                this.ShowRightCornerOfMouth = isVisible;
                                break;
                            case SiEFeaturePoint.UPPER_LIP_HALF:
                                this.ShowUpperLipHalf = isVisible;
                                break;
                            case SiEFeaturePoint.LOWER_LIP_HALF:
                                this.ShowLowerLipHalf = isVisible;
                                break;
                            case SiEFeaturePoint.UPPER_LIP_QUARTER:
                                this.ShowUpperLipQuarter = isVisible;
                                break;
                            case SiEFeaturePoint.LOWER_LIP_QUARTER:
                                this.ShowLowerLipQuarter = isVisible;
                                break;
                            case SiEFeaturePoint.UPPER_LIP_THREE_QUARTER:
                                this.ShowUpperLipThreeQuarter = isVisible;
                                break;
                            case SiEFeaturePoint.LOWER_LIP_THREE_QUARTER:
                                this.ShowLowerLipThreeQuarter = isVisible;
                                break;
                            case SiEFeaturePoint.LEFT_SIDE_OF_FACE:
                                this.ShowLeftSideOfFace = isVisible;
                                break;
                            case SiEFeaturePoint.RIGHT_SIDE_OF_FACE:
                                this.ShowRightSideOfFace = isVisible;
                                break;
                            case SiEFeaturePoint.CHIN:
                                this.ShowChin = isVisible;
                                break;
                            case SiEFeaturePoint.INTEROCULAR_DISTANCE:
                                this.ShowInterocularDistance = isVisible;
                                break;
                            default:
                                break;
                        }                        
                    }
                    // The slider range comes from the incoming point, not the list, and only when
                    // that point is visible and selected; otherwise the old range stays. An unset
                    // isVisible or isSelected counts as false.
                    if (point != null && point.isVisible == true && point.isSelected == true) {
                        // The whole range object is kept, then its value, minimum and maximum are
                        // copied into the separate slider properties.
                        RangeInfoInterocularDistance = point.m_InterocularDistance;
                        CurrentValue = point.m_InterocularDistance.m_dValue;
                        Minimum = point.m_InterocularDistance.m_dMinimum;
                        Maximum = point.m_InterocularDistance.m_dMaximum;
                        if (!SiSStringTemplates.IsIgnore(RangeInfoInterocularDistance.m_sUnit)) {
                            Unit = RangeInfoInterocularDistance.m_sUnit;
                        } else {
                            Unit = string.Empty;
                        }
                        if (!RangeInfoInterocularDistance.IsPrecisionIgnore()) {
                            PrecisionValue = RangeInfoInterocularDistance.m_iPrecision;
                        }
                    }
                break;
                case SiEMessageAction.DELETE:
                    // Only the deleted point's flag is cleared; texts, slider values and the other
                    // flags stay as they are, and the list is not rescanned.
                    switch (point.m_eFeaturePoint) {
                        case SiEFeaturePoint.LEFT_CORNER_OF_EYE:
                            this.ShowLeftCornerOfEye = false;
                            break;
                        case SiEFeaturePoint.RIGHT_CORNER_OF_EYE:
                            this.ShowRightCornerOfEye = false;
                            break;
                        case SiEFeaturePoint.TIP_OF_NOSE:
                            this.ShowTipOfNose = false;
                            break;
                        case SiEFeaturePoint.LEFT_EARLOBE:
                            this.ShowLeftEarlobe = false;
                            break;
                        case SiEFeaturePoint.RIGHT_EARLOBE:
                            this.ShowRightEarlobe = false;
                            break;
                        case SiEFeaturePoint.LEFT_CORNER_OF_MOUTH:
                            this.ShowLeftCornerOfMouth = false;
                            break;
                        case SiEFeaturePoint.RIGHT_CORNER_OF_MOUTH:
                            this.ShowRightCornerOfMouth = false;
                            break;
                        case SiEFeaturePoint.UPPER_LIP_HALF:
                            this.ShowUpperLipHalf = false;
                            break;
                        case SiEFeaturePoint.LOWER_LIP_HALF:
                            this.ShowLowerLipHalf = false;
                            break;
                        case SiEFeaturePoint.UPPER_LIP_QUARTER:
                            this.ShowUpperLipQuarter = false;
                            break;
                        case SiEFeaturePoint.LOWER_LIP_QUARTER:
                            this.ShowLowerLipQuarter = false;
                            break;
                        case SiEFeaturePoint.UPPER_LIP_THREE_QUARTER:
                            this.ShowUpperLipThreeQuarter = false;
                            break;
                        case SiEFeaturePoint.LOWER_LIP_THREE_QUARTER:
                            this.ShowLowerLipThreeQuarter = false;
                            break;
                        case SiEFeaturePoint.LEFT_SIDE_OF_FACE:
                            this.ShowLeftSideOfFace = false;
                            break;
                        case SiEFeaturePoint.RIGHT_SIDE_OF_FACE:
                            this.ShowRightSideOfFace = false;
                            break;
                        case SiEFeaturePoint.CHIN:
                            this.ShowChin = false;
                            break;
                        case SiEFeaturePoint.INTEROCULAR_DISTANCE:
                            this.ShowInterocularDistance = false;
                            break;
                        default:
                            break;
                    }
                break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clears all 17 feature point flags and hides the model. Header, help text,
        /// ShowInterocularDistanceSlider, range, unit, precision and slider values are not reset.
        /// </summary>
        void ResetItems() {
            this.ShowLeftCornerOfEye = false;
            this.ShowRightCornerOfEye = false;
            this.ShowTipOfNose = false;
            this.ShowLeftEarlobe = false;
            this.ShowRightEarlobe = false;
            this.ShowLeftCornerOfMouth = false;
            this.ShowRightCornerOfMouth = false;
            this.ShowUpperLipHalf = false;
            this.ShowLowerLipHalf = false;
            this.ShowUpperLipQuarter = false;
            this.ShowLowerLipQuarter = false;
            this.ShowUpperLipThreeQuarter = false;
            this.ShowLowerLipThreeQuarter = false;
            this.ShowLeftSideOfFace = false;
            this.ShowRightSideOfFace = false;
            this.ShowChin = false;
            this.ShowInterocularDistance = false;
            this.IsVisible = false;
        }

        #endregion
    }
}
