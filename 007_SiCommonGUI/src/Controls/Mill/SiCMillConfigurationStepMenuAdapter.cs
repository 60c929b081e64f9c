/*
 * Translates between the mill selection-list button types and the generic step menu buttons and
 * functions. GetButton maps a mill button type onto the base adapter's EButton and returns that
 * button. OnExecute maps an executed menu function back to a mill button type and passes it to
 * SendRespond, which concrete subclasses implement to deliver the response. Values with no mapping
 * yield null from GetButton and no SendRespond call from OnExecute.
 */
using SiCommonGUI.Controls.StepMenu;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill
{    
    internal abstract class SiCMillConfigurationStepMenuAdapter : SiCStepMenuAdapter
    {
        public SiCMillConfigurationStepMenuAdapter()
            : base()
        {
        }
              
        /// <summary>
        /// Returns null for any type without a case, such as INVALID, so callers must check the
        /// result before using the button.
        /// </summary>
        protected StepMenuInternalButton GetButton(SiENewMillSelectionListButtonType buttonType)
        {
            switch (buttonType)
            {
                case SiENewMillSelectionListButtonType.ABORT: return GetButton(SiCStepMenuAdapter.EButton.Abort);
                case SiENewMillSelectionListButtonType.CANCEL: return GetButton(SiCStepMenuAdapter.EButton.Cancel);
                case SiENewMillSelectionListButtonType.OK: return GetButton(SiCStepMenuAdapter.EButton.Ok);
                case SiENewMillSelectionListButtonType.CONTINUE: return GetButton(SiCStepMenuAdapter.EButton.Continue);
                case SiENewMillSelectionListButtonType.IGNORE: return GetButton(SiCStepMenuAdapter.EButton.Ignore);
                case SiENewMillSelectionListButtonType.NO: return GetButton(SiCStepMenuAdapter.EButton.No);
                case SiENewMillSelectionListButtonType.YES: return GetButton(SiCStepMenuAdapter.EButton.Yes);
                case SiENewMillSelectionListButtonType.RETRY: return GetButton(SiCStepMenuAdapter.EButton.Retry);
                case SiENewMillSelectionListButtonType.START: return GetButton(SiCStepMenuAdapter.EButton.Start);
                case SiENewMillSelectionListButtonType.STOP: return GetButton(SiCStepMenuAdapter.EButton.Stop);
                case SiENewMillSelectionListButtonType.BACK: return GetButton(SiCStepMenuAdapter.EButton.Back);
                case SiENewMillSelectionListButtonType.OPENCHUCK: return GetButton(SiCStepMenuAdapter.EButton.OpenChuck);
                case SiENewMillSelectionListButtonType.CLOSECONFIGURATION: return GetButton(SiCStepMenuAdapter.EButton.CloseConfiguration);
            }

            return null;
        }

        /// <summary>
        /// Called only from OnExecute, once for each recognized menu function, and never with
        /// INVALID.
        /// </summary>
        protected abstract void SendRespond(SiENewMillSelectionListButtonType eButtonType);

        protected override void OnExecute(SiEMenuItemFunction itemFunction)
        {            
            // Stays INVALID for any function not listed below, and that suppresses the response.
            var btnType = SiENewMillSelectionListButtonType.INVALID;

            switch (itemFunction)
            {
                case SiEMenuItemFunction.ABORT: btnType = SiENewMillSelectionListButtonType.ABORT; break;
                case SiEMenuItemFunction.CANCEL: btnType = SiENewMillSelectionListButtonType.CANCEL; break;
                case SiEMenuItemFunction.OK: btnType = SiENewMillSelectionListButtonType.OK; break;
                case SiEMenuItemFunction.CONTINUE: btnType = SiENewMillSelectionListButtonType.CONTINUE; break;
                case SiEMenuItemFunction.IGNORE: btnType = SiENewMillSelectionListButtonType.IGNORE; break;
                case SiEMenuItemFunction.NO: btnType = SiENewMillSelectionListButtonType.NO; break;
                case SiEMenuItemFunction.YES: btnType = SiENewMillSelectionListButtonType.YES; break;
                case SiEMenuItemFunction.RETRY: btnType = SiENewMillSelectionListButtonType.RETRY; break;
                case SiEMenuItemFunction.START: btnType = SiENewMillSelectionListButtonType.START; break;
                case SiEMenuItemFunction.STOP: btnType = SiENewMillSelectionListButtonType.STOP; break;
                case SiEMenuItemFunction.BACK: btnType = SiENewMillSelectionListButtonType.BACK; break;
                // Function names differ from button names here: OPEN_CHUCK maps to OPENCHUCK, and
                // MACHINING_SETUP_EXIT maps to CLOSECONFIGURATION. This mirrors the pairing used
                // in GetButton.
                case SiEMenuItemFunction.OPEN_CHUCK: btnType = SiENewMillSelectionListButtonType.OPENCHUCK; break;
                case SiEMenuItemFunction.MACHINING_SETUP_EXIT: btnType = SiENewMillSelectionListButtonType.CLOSECONFIGURATION; break;
            }

            if (btnType != SiENewMillSelectionListButtonType.INVALID)
                SendRespond(btnType);
        }
    }
}
