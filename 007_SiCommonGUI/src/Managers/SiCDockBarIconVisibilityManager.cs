/*
 * Holds one bindable flag that says whether the patient icons in the dock bar are shown, driven by
 * step-menu level-2 messages. The shared instance, created when the class is first used,
 * subscribes to the static StepMenuLevel2 event in its constructor. Messages targeting the patient
 * sidebar either clear the flag on RESET or set it from their visibility value.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.MessageHandler;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// This class is responsible for managing the visibility of the dock bar icons of the various patients
    /// </summary>
    public class SiCDockBarIconVisibilityManager : DependencyObject
    {
        /// <summary>
        /// Defaults to false, so patient icons stay hidden until a message sets the flag.
        /// </summary>
        public static readonly DependencyProperty DockBarPatientVisibilityProperty =
            DependencyProperty.Register("DockBarPatientVisibility", typeof (bool),
                                        typeof (SiCDockBarIconVisibilityManager),
                                        new FrameworkPropertyMetadata(false));

        private static readonly SiCDockBarIconVisibilityManager _instance = new SiCDockBarIconVisibilityManager();

        public bool DockBarPatientVisibility
        {
            get { return (bool) GetValue(DockBarPatientVisibilityProperty); }
            set { SetValue(DockBarPatientVisibilityProperty, value); }
        }

        public static SiCDockBarIconVisibilityManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// This CTOR hooks up the necessary events
        /// </summary>
        public SiCDockBarIconVisibilityManager()
        {
            // Every constructed instance subscribes, including any created outside Instance, and
            // none unsubscribes.
            MessageDelegatesHandler.StepMenuLevel2 += MessageDelegatesHandler_StepMenuLevel2;
        }

        /// <summary>
        /// Handles incoming messages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageDelegatesHandler_StepMenuLevel2(object sender,
                                                            MessageHandler.StepMenuLevel2EventArgs e)
        {
            SiEMessageAction eMsgAction = e.Data.eMsgAction;
            SiEMenuTarget target = e.Data.menuKey.GetTarget();

            if (target == SiEMenuTarget.Sidebar_Patient)
            {
                if (eMsgAction == SiEMessageAction.RESET)
                {
                    DockBarPatientVisibility = false;
                }
                else if (e.Data.isVisible != null)
                {
                    DockBarPatientVisibility = (bool) e.Data.isVisible;
                }
            }
        }
    }
}
