/*
 * View state of one smarty element; while the mouse is over it, the getters show the controller's
 * active smarty type and force the type visible, otherwise they return the stored values.
 */
using System.ComponentModel;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Controller;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Model
{
    public class SiCSmartyRespresentation : SiCToothSelectorElementRepresentationBase
    {
        public SiEToothOverlaySmartyType SmartyType
        {
            get
            {
                // Hover shows a preview taken from the shared controller, not the stored type.
                SiEToothOverlaySmartyType result = IsMouseOver
                    ? SiCToothSelectorController.Instance.ActiveSmartyType
                    : _smartyType;

                return result;
            }
            set
            {
                // The check is against the stored field, not the getter, so a value set while
                // hovered is still stored and shown after the mouse leaves.
                if (value == _smartyType)
                    return;

                _smartyType = value;
                OnPropertyChanged(new PropertyChangedEventArgs("SmartyType"));
            }
        }

        public bool IsTypeVisible
        {
            // Hovering always makes the type visible, even when the stored flag is false; the
            // stored flag starts as true.
            get { return IsMouseOver || _isTypeVisible; }
            set
            {
                if (value == _isTypeVisible)
                    return;

                _isTypeVisible = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsTypeVisible"));
            }
        }

        // ReSharper disable once InconsistentNaming
        private bool _isTypeVisible = true;

        public bool IsTurned
        {
            get { return _isTurned; }
            set
            {
                if (value == _isTurned)
                    return;

                _isTurned = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsTurned"));
            }
        }

        private SiEToothOverlaySmartyType _smartyType;
        private bool _isTurned;
    }
}
