using System;
using System.Windows.Controls;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.StepMenu
{
    /// <summary>
    /// Step menu that asks the user to pick one of its confirm buttons. A pick closes the menu
    /// and is reported with the ID of the picked button.
    /// </summary>
    public class SiCUserRequestStepMenuAdapter : SiCDynamicConfirmStepMenuAdapter
    {
        private readonly SiCMenuKey _menuKey;
        private readonly EventHandler<SiCUserRequestConfirmedEventArgs> _confirmed;

        private SiCUserRequestStepMenuAdapter(SiCMenuKey menuKey, EventHandler<SiCUserRequestConfirmedEventArgs> confirmed, string requestText)
        {
            _menuKey = menuKey;
            _confirmed = confirmed;
            RequestText = requestText;
        }

        /// <summary>
        /// The text of the request.
        /// </summary>
        public string RequestText { get; private set; }

        /// <summary>
        /// Shows a menu of the key with the given buttons, placed by the orientation and offset;
        /// confirmed is called with the button the user picks.
        /// </summary>
        public static SiCUserRequestStepMenuAdapter Show(SiCMenuKey menuKey, EventHandler<SiCUserRequestConfirmedEventArgs> confirmed, string requestText, Orientation orientation, double yOffset, params SiCDynamicConfirmButtonInformation[] buttons)
        {
            SiCUserRequestStepMenuAdapter adapter = new SiCUserRequestStepMenuAdapter(menuKey, confirmed, requestText);
            adapter.ConfirmOrientation = orientation;
            adapter.YOffset = yOffset;
            foreach (SiCDynamicConfirmButtonInformation button in buttons)
            {
                adapter.AddConfirmItem(button);
            }
            adapter.IsVisible = true;
            return adapter;
        }

        protected override SiCMenuKey CreateMenuKey()
        {
            return _menuKey;
        }

        protected override void OnExecute(SiCDynamicConfirmButtonInformation currentDynamicConfirmButtonInformation)
        {
            IsVisible = false;
            _confirmed?.Invoke(this, new SiCUserRequestConfirmedEventArgs(currentDynamicConfirmButtonInformation.ID));
        }
    }
}
