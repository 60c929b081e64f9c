using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.Acquire;
using System.Collections.Generic;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// This class handles countdown command messages, coming from the core.
    /// </summary>
    public class SiCCountdownManager
    {
        /// <summary>
        /// Single instance, built lazily by InitInstance. Unregister leaves it set, so a later
        /// Instance access will not subscribe it to the core message again.
        /// </summary>
        private static SiCCountdownManager instance;
        private List<SiICountdownControl> registeredCountdownControls;

        private SiCCountdownManager()
        {
            registeredCountdownControls = new List<SiICountdownControl>();
        }

        /// <summary>
        /// Public access function.
        /// </summary>
        public static SiCCountdownManager Instance
        {
            get
            {
                // just in case someone calls the singleton after our GUI process terminated (COM connection close)
                InitInstance();
                return instance;
            }
        }

        /// <summary>
        /// Creating instance
        /// </summary>
        public static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCCountdownManager();
                // Registration runs only when the instance is first created, so the handler is
                // attached at most once.
                instance.Register();
            }
        }

        #region message handler

        /// <summary>
        /// Register this object to our API message.
        /// </summary>
        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICountdown)).Register(OnMessageGuiCountdown);
        }

        /// <summary>
        /// Unregister this object from our API message.
        /// </summary>
        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICountdown)).Unregister(OnMessageGuiCountdown);
        }

        /// <summary>
        /// Registers a GUI countdown control.
        /// </summary>
        public void RegisterCountdownControl(SiICountdownControl countdownControl)
        {
            // The list keeps duplicates. A control added twice is stored twice, and each
            // Unregister call removes only one occurrence.
            registeredCountdownControls.Add(countdownControl);
        }

        /// <summary>
        /// Unregisters a GUI countdown.
        /// </summary>
        public void UnregisterCountdownControl(SiICountdownControl countdownControl)
        {
            registeredCountdownControls.Remove(countdownControl);
        }

        /// <summary>
        /// We recieve a Countdown GUI Message.
        /// </summary>
        private void OnMessageGuiCountdown(SiSMessageGUICountdownData data)
        {
            // find countdown controls that are registered and are of the target SiEGUICountdownTarget
            List<SiICountdownControl> controlsOfSpeicifiedCountdownTarget = registeredCountdownControls.FindAll(countdownControl => countdownControl.CurrentGUICountdownTarget == data.m_eCountdownTarget.ConvertToSiECountdownTarget());
            // Stays null when no registered control has the message's target, and then the message
            // is ignored.
            SiICountdownControl matchedCountdownControl = null;

            // specific control filter is in place
            if (controlsOfSpeicifiedCountdownTarget != null && controlsOfSpeicifiedCountdownTarget.Count > 0)
            {
                // special case: if the "add" messages contains no speicifc id, then take the one countdown control that has no id
                // => this is done because we know that we only can have one countdown control of this type that needs no id specifically
                if (data.eMsgAction == SiEMessageAction.eMA_Create)
                {
                    // This picks the first registered control with a blank ID. That control then
                    // takes the message ID below, so the next create picks the next blank one.
                    matchedCountdownControl = controlsOfSpeicifiedCountdownTarget.Find(countdownControl => string.IsNullOrWhiteSpace(countdownControl.ID));
                }
                else
                {
                    foreach (SiICountdownControl countdownControl in controlsOfSpeicifiedCountdownTarget)
                    {
                        //check if an id is specified for the current selected countdown control and if the control id equal the specified id from the message
                        if ((!string.IsNullOrWhiteSpace(countdownControl.ID) && !string.IsNullOrWhiteSpace(data.m_sID) && countdownControl.ID == data.m_sID) || controlsOfSpeicifiedCountdownTarget.Count == 1)
                        {
                            matchedCountdownControl = countdownControl;
                        }
                    }
                }
            }

            if (matchedCountdownControl != null)
            {
                if (data.eMsgAction == SiEMessageAction.eMA_Create)
                {
                    // Binding the message ID here is what lets later update messages find this
                    // control by ID.
                    matchedCountdownControl.ID = data.m_sID;
                }
                else if (data.eMsgAction == SiEMessageAction.eMA_Delete)
                {
                    // A deleted countdown stops and gives up its ID, so the next create can take
                    // the control again.
                    matchedCountdownControl.Stop();
                    matchedCountdownControl.ID = null;
                }

                if (data.eMsgAction == SiEMessageAction.eMA_Create || data.eMsgAction == SiEMessageAction.eMA_Update)
                {
                    // Only create and update messages reach here. Countdown actions not listed are
                    // ignored.
                    switch (data.m_eAction)
                    {
                        case SiECountdownAction.eCA_Delete:
                            matchedCountdownControl.Stop();
                            break;

                        case SiECountdownAction.eCA_Inital:
                            matchedCountdownControl.ShowCountdown(data.m_iCountdownTime);
                            break;

                        case SiECountdownAction.eCA_Start:
                            matchedCountdownControl.Start();
                            break;

                        case SiECountdownAction.eCA_Restart:
                            matchedCountdownControl.Restart();
                            break;
                    }
                }
            }
        }

        #endregion message handler
    }
}
