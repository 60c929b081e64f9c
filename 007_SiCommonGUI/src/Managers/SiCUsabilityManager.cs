/*
 * Keeps a process-wide color-blind mode flag as a WPF dependency property so views can bind to it,
 * and updates it from set-UI-value messages. The single instance is created on first use of
 * Instance or InitInstance, which registers the message handler at the same moment. The handler
 * then copies the message's boolean into the property.
 */
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Logger;

namespace SiCommonGUI.Managers
{
    internal class SiCUsabilityManager : DependencyObject
    {
        #region Data members
        private static SiCUsabilityManager instance;
        /// <summary>
        /// Defaults to false until a matching message arrives.
        /// </summary>
        public static readonly DependencyProperty IsColorBlindModeProperty = DependencyProperty.Register("IsColorBlindMode", typeof(bool), typeof(SiCUsabilityManager), new FrameworkPropertyMetadata(false));
        #endregion Data members


        #region Properties
        public static SiCUsabilityManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt an, ob der Farbblindenmodus aktiv ist oder nicht")]
        public bool IsColorBlindMode
        {
            get
            {
                return (bool)GetValue(IsColorBlindModeProperty);
            }
            private set
            {
                SetValue(IsColorBlindModeProperty, value);
            }
        }
        #endregion Properties


        #region Methods

        /// <summary>
        /// Creation and handler registration happen together only while no instance exists, so the
        /// handler is registered once per instance. Like any DependencyObject, the instance belongs
        /// to the thread that creates it.
        /// </summary>
        internal static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCUsabilityManager();
                instance.RegisterMessages();
            }
        }

        private void RegisterMessages()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUISetUIValueLevel3)).Register(new SiCAPIMessageHandler<SiSSetUIValueMsgData>.MsgDelegate(HandleSetUIValueMessage));
        }

        private void HandleSetUIValueMessage(SiSSetUIValueMsgData data)
        {
            if (data.eDataObject == eUIValue.ColorBlindMode)
            {
                // SetCurrentValue changes the value without replacing a binding or style that sets
                // the property; messages for any other UI value are ignored.
                SetCurrentValue(IsColorBlindModeProperty, data.ValueData.bVal);
            }
        }

        #endregion Methods
    }
}
