/*
 * View state of one tooth, holding its selection state, restoration type and restoration
 * information; while hovered, the getters preview marking and the controller's active restoration
 * type if the controller allows it for this tooth.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Controller;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Model
{
    public class SiCToothRespresentation : SiCToothSelectorElementRepresentationBase
    {
        private bool _hasLayerWithRestoration;
        private List<SiCRestorationInformationBase> _restorationInformations;

        public List<SiCRestorationInformationBase> RestorationInformations
        {
            get { return _restorationInformations; }
            set
            {
                // No equality check here, so every set raises the change even for the same list.
                _restorationInformations = value;
                OnPropertyChanged(new PropertyChangedEventArgs("RestorationInformations"));
            }
        }

        public bool HasLayerWithRestoration
        {
            get { return _hasLayerWithRestoration; }
            set
            {
                _hasLayerWithRestoration = value;
                OnPropertyChanged(new PropertyChangedEventArgs("HasLayerWithRestoration"));
            }
        }

        public SiEToothSelectionState SelectionState
        {
            get
            {
                // Hovering shows the tooth as Marked regardless of the stored state.
                return IsMouseOver ? SiEToothSelectionState.Marked : _selectionState;
            }
            set
            {
                if (_selectionState == value)
                    return;

                _selectionState = value;
                OnPropertyChanged(new PropertyChangedEventArgs("SelectionState"));
            }
        }

        public SiEToothRestorationType ToothRestorationType
        {
            get
            {
                var result = _toothRestorationType;
                var activeRestorationType = SiCToothSelectorController.Instance.ActiveRestorationType;

                // The active type is previewed only while hovered and only when the controller has
                // one other than None.
                if (IsMouseOver && activeRestorationType != SiEToothRestorationType.None)
                {
                    // Veneer and Inlay are previewed only if the controller reports them possible
                    // for this tooth; otherwise the stored type stays shown.
                    if (activeRestorationType == SiEToothRestorationType.Veneer &&
                        !SiCToothSelectorController.Instance.IsVeneerPossibleTooth(this))
                        return result;
                    if (activeRestorationType == SiEToothRestorationType.Inlay &&
                        !SiCToothSelectorController.Instance.IsInlayPossibleTooth(this))
                        return result;
                    result = activeRestorationType;
                }
                return result;
            }
            set
            {
                if (_toothRestorationType == value)
                    return;

                _toothRestorationType = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ToothRestorationType"));
            }
        }

        private SiEToothSelectionState _selectionState = SiEToothSelectionState.Default;
        /// <summary>
        /// New teeth start as Default selection with a Preparation restoration type.
        /// </summary>
        private SiEToothRestorationType _toothRestorationType = SiEToothRestorationType.Preparation;
    }
}
