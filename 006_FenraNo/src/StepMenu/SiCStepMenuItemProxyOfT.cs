/*
 * Holds the state of one step menu item, keyed by its function value of type T, as bindable
 * properties. Each settable state property goes through the base class's Set, which compares old
 * and new value with EqualityComparer<TValue>.Default and raises the change only when they differ,
 * so writing the same value again notifies nobody. Sub steps are items of this same type kept in
 * SubStepsList, and GetSubItem finds one of them by function. The properties are independent:
 * setting one never changes another, so keeping related flags in step is left to the caller.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using FenraNo.Base;

namespace FenraNo.StepMenu
{
    /// <summary>
    /// View model of one step menu item, identified by its function T. It holds the item's state
    /// that the host sends and the commands behind it, and raises a change for each state change.
    /// </summary>
    public class SiCStepMenuItemProxy<T> : SiCStepMenuItemProxy
    {
        /// <summary>
        /// The label is a second T value that the item never compares; only MenuItemFunction is
        /// matched, by GetSubItem here and by SiCStepMenuProxy&lt;T&gt;.GetItem.
        /// </summary>
        public SiCStepMenuItemProxy(T menuItemFunction, T menuItemLabel, SiEStatebarStates statebarState)
        {
            MenuItemFunction = menuItemFunction;
            MenuItemLabel = menuItemLabel;
            // The state bar state goes straight into the field instead of through StatebarState,
            // so construction raises no property change for it.
            _statebarState = statebarState;
            // Every item starts with its own empty sub step list, and since the setter is private
            // and only this constructor assigns it, the list object is never replaced.
            SubStepsList = new ObservableCollection<SiCStepMenuItemProxy<T>>();
        }

        public T MenuItemFunction { get; private set; }

        public T MenuItemLabel { get; private set; }

        /// <summary>
        /// Adding an item to this list does not set that item's ParentStepMenuItem or IsSubStep;
        /// this class keeps no link between the list and those properties.
        /// </summary>
        public ObservableCollection<SiCStepMenuItemProxy<T>> SubStepsList { get; private set; }

        private bool _isOptional;

        public bool IsOptional
        {
            get { return _isOptional; }
            set { Set(ref _isOptional, value, nameof(IsOptional)); }
        }

        private bool _isSubStep;

        public bool IsSubStep
        {
            get { return _isSubStep; }
            set { Set(ref _isSubStep, value, nameof(IsSubStep)); }
        }

        private bool _showSubItemsList;

        public bool ShowSubItemsList
        {
            get { return _showSubItemsList; }
            set { Set(ref _showSubItemsList, value, nameof(ShowSubItemsList)); }
        }

        private bool _isConfirmVisible;

        public bool IsConfirmVisible
        {
            get { return _isConfirmVisible; }
            set { Set(ref _isConfirmVisible, value, nameof(IsConfirmVisible)); }
        }

        /// <summary>
        /// ConfirmType is the only field with an explicit start value; the other fields start at
        /// their type's default (false, 0 or null), apart from the state bar state set by the
        /// constructor.
        /// </summary>
        private SiEConfirmType _confirmType = SiEConfirmType.Default;

        public SiEConfirmType ConfirmType
        {
            get { return _confirmType; }
            set { Set(ref _confirmType, value, nameof(ConfirmType)); }
        }

        private bool _isConfirmOkEnabled;

        public bool IsConfirmOkEnabled
        {
            get { return _isConfirmOkEnabled; }
            set { Set(ref _isConfirmOkEnabled, value, nameof(IsConfirmOkEnabled)); }
        }

        private bool _isConfirmCancelEnabled;

        public bool IsConfirmCancelEnabled
        {
            get { return _isConfirmCancelEnabled; }
            set { Set(ref _isConfirmCancelEnabled, value, nameof(IsConfirmCancelEnabled)); }
        }

        private bool _isTextCollapsed;

        public bool IsTextCollapsed
        {
            get { return _isTextCollapsed; }
            set { Set(ref _isTextCollapsed, value, nameof(IsTextCollapsed)); }
        }

        private bool _isSelectionRequested;

        public bool IsSelectionRequested
        {
            get { return _isSelectionRequested; }
            set { Set(ref _isSelectionRequested, value, nameof(IsSelectionRequested)); }
        }

        /// <summary>
        /// IsConfirmedOK and IsConfirmedCancel are separate flags; setting one does not clear the
        /// other, so both can be true at once.
        /// </summary>
        private bool _isConfirmedOK;

        public bool IsConfirmedOK
        {
            get { return _isConfirmedOK; }
            set { Set(ref _isConfirmedOK, value, nameof(IsConfirmedOK)); }
        }

        private bool _isConfirmedCancel;

        public bool IsConfirmedCancel
        {
            get { return _isConfirmedCancel; }
            set { Set(ref _isConfirmedCancel, value, nameof(IsConfirmedCancel)); }
        }

        private bool _isSelectionSuppressed;

        public bool IsSelectionSuppressed
        {
            get { return _isSelectionSuppressed; }
            set { Set(ref _isSelectionSuppressed, value, nameof(IsSelectionSuppressed)); }
        }

        private bool _isDone;

        public bool IsDone
        {
            get { return _isDone; }
            set { Set(ref _isDone, value, nameof(IsDone)); }
        }

        /// <summary>
        /// StatebarComplete is stored as given; no range is applied here.
        /// </summary>
        private int _statebarComplete;

        public int StatebarComplete
        {
            get { return _statebarComplete; }
            set { Set(ref _statebarComplete, value, nameof(StatebarComplete)); }
        }

        private SiEStatebarStates _statebarState;

        public SiEStatebarStates StatebarState
        {
            get { return _statebarState; }
            set { Set(ref _statebarState, value, nameof(StatebarState)); }
        }

        private bool _isStatebarVisible;

        public bool IsStatebarVisible
        {
            get { return _isStatebarVisible; }
            set { Set(ref _isStatebarVisible, value, nameof(IsStatebarVisible)); }
        }

        /// <summary>
        /// NumData is compared with double.Equals, which treats NaN as equal to NaN, so setting NaN
        /// twice in a row raises only one change.
        /// </summary>
        private double _numData;

        public double NumData
        {
            get { return _numData; }
            set { Set(ref _numData, value, nameof(NumData)); }
        }

        private bool _isControlledFeatureHintEnabled;

        public bool IsControlledFeatureHintEnabled
        {
            get { return _isControlledFeatureHintEnabled; }
            set { Set(ref _isControlledFeatureHintEnabled, value, nameof(IsControlledFeatureHintEnabled)); }
        }

        private bool _isNarrow;

        /// <summary>
        /// Whether the item is shown in its narrow form.
        /// </summary>
        public bool IsNarrow
        {
            get { return _isNarrow; }
            set { Set(ref _isNarrow, value, nameof(IsNarrow)); }
        }

        private bool _isHeating;

        public bool IsHeating
        {
            get { return _isHeating; }
            set { Set(ref _isHeating, value, nameof(IsHeating)); }
        }

        /// <summary>
        /// Min and Sec are two independent ints with no carry or bound between them; a value such
        /// as Sec = 75 is stored as is.
        /// </summary>
        private int _min;

        public int Min
        {
            get { return _min; }
            set { Set(ref _min, value, nameof(Min)); }
        }

        private int _sec;

        public int Sec
        {
            get { return _sec; }
            set { Set(ref _sec, value, nameof(Sec)); }
        }

        private bool _hasExternalInfos;

        public bool HasExternalInfos
        {
            get { return _hasExternalInfos; }
            set { Set(ref _hasExternalInfos, value, nameof(HasExternalInfos)); }
        }

        private bool _showDisabledToolTips;

        public bool ShowDisabledToolTips
        {
            get { return _showDisabledToolTips; }
            set { Set(ref _showDisabledToolTips, value, nameof(ShowDisabledToolTips)); }
        }

        private string _confirmOkText;

        public string ConfirmOkText
        {
            get { return _confirmOkText; }
            set { Set(ref _confirmOkText, value, nameof(ConfirmOkText)); }
        }

        private string _confirmCancelText;

        public string ConfirmCancelText
        {
            get { return _confirmCancelText; }
            set { Set(ref _confirmCancelText, value, nameof(ConfirmCancelText)); }
        }

        private object _imageOrBrush;

        public object ImageOrBrush
        {
            get { return _imageOrBrush; }
            set { Set(ref _imageOrBrush, value, nameof(ImageOrBrush)); }
        }

        /// <summary>
        /// Commands are compared by reference unless the command type overrides Equals, so
        /// assigning the same instance again raises nothing, while a new instance raises a change
        /// even if it behaves the same.
        /// </summary>
        private ICommand _selectedCommand;

        public ICommand SelectedCommand
        {
            get { return _selectedCommand; }
            set { Set(ref _selectedCommand, value, nameof(SelectedCommand)); }
        }

        private ICommand _okCommand;

        public ICommand OkCommand
        {
            get { return _okCommand; }
            set { Set(ref _okCommand, value, nameof(OkCommand)); }
        }

        private ICommand _cancelCommand;

        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
            set { Set(ref _cancelCommand, value, nameof(CancelCommand)); }
        }

        /// <summary>
        /// The parent is an ordinary settable reference; setting it does not add this item to the
        /// parent's SubStepsList.
        /// </summary>
        private SiCStepMenuItemProxy<T> _parentStepMenuItem;

        public SiCStepMenuItemProxy<T> ParentStepMenuItem
        {
            get { return _parentStepMenuItem; }
            set { Set(ref _parentStepMenuItem, value, nameof(ParentStepMenuItem)); }
        }

        /// <summary>
        /// Returns the sub step with the given function, or null.
        /// </summary>
        public SiCStepMenuItemProxy<T> GetSubItem(T menuItemFunction)
        {
            // Only direct sub steps are searched, not their own SubStepsList; with two sub steps
            // of equal function the first in list order wins, and no match gives null.
            return SubStepsList.FirstOrDefault(item => EqualityComparer<T>.Default.Equals(item.MenuItemFunction, menuItemFunction));
        }
    }
}
