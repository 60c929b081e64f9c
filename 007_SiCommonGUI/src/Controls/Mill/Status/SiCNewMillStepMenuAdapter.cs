using System;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Helpers;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.Mill.Status
{
    /// <summary>
    /// Base for the step menus of mill dialogs. The dialog's buttons are bits of GetUiButtons, one
    /// bit per ENewMillButtonType value; each becomes a captioned button item, and a click on it
    /// is answered through SendRespond.
    /// </summary>
    internal abstract class SiCNewMillStepMenuAdapter : SiCStepMenuAdapter
    {
        protected SiCNewMillStepMenuAdapter(bool isPrimaryVisibility)
            : base(isPrimaryVisibility)
        {
        }

        protected abstract uint GetUiButtons();

        protected abstract void SendRespond(ENewMillButtonType eNewMillButtonType);

        protected override void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction)
        {
            uint buttons = GetUiButtons();
            foreach (ENewMillButtonType buttonType in Enum.GetValues(typeof(ENewMillButtonType)))
            {
                if ((buttons & (1u << (int)buttonType)) != 0)
                {
                    menu.items.Add(new SiSMenuItem
                    {
                        eMsgAction = itemAction,
                        eMenuItemFunction = SiEMenuItemFunction.ButtonCaption,
                        m_sGroupID = buttonType.ToString(),
                        sData = SiCMillHelper.GetButtonText(buttonType)
                    });
                }
            }
        }

        protected override ICommand CreateCommandOverride(SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand command)
        {
            return new SiCStepMenuCommand(item, command, ExecuteButton);
        }

        /// <summary>
        /// The button is found by the group of its item; other items go to the confirm buttons.
        /// </summary>
        private void ExecuteButton(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction)
        {
            ENewMillButtonType buttonType;
            if (itemFunction == SiEMenuItemFunction.ButtonCaption && Enum.TryParse(item.Group, out buttonType))
            {
                SendRespond(buttonType);
            }
            else
            {
                OnExecute(key, item, itemCommand, itemFunction);
            }
        }
    }
}
