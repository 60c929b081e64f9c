/*
 * Builds a mill configuration view whose chamber icon depends on the device type. The constructor
 * turns the control key's target ID into a serial number and asks the mill status manager for that
 * device's type. It then fills the chamber icon with an application brush chosen for that type.
 * Device types without a brush make construction fail. The message register and unregister hooks
 * do nothing here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.Mill.Extensions;
using SiCommonGUI.Controls.Mill.Status;
using WPFLocalizeExtension.Extensions;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// Interaction logic for SiCMillConfigurationControl.xaml
    /// </summary>
    public partial class SiCMillConfigurationControl
    {
        public SiCMillConfigurationControl(SiCControlKey key)
        {
            RegisterMessages();
            // Must run before setupImage, which writes to ChamberIcon, an element created here.
            InitializeComponent();

            // Convert.ToUInt32 throws when the target ID is not numeric or lies outside the
            // unsigned 32-bit range.
            var uiSerialNumber = Convert.ToUInt32(key.GetTargetID());
            setupImage(getDeviceTypeFromSerialNumber(uiSerialNumber));

        }

        private SiEDeviceType getDeviceTypeFromSerialNumber(uint uiSerialNumber)
        {
            var eDeviceType = SiCMillStatusManager.Instance.GetDeviceType(uiSerialNumber);

            return eDeviceType;
        }

        /// <summary>
        /// Each supported type sets ChamberIcon.Fill and returns early. Every case that breaks, and
        /// every value not listed at all, reaches the throw at the end. For example,
        /// SI_EDT_eMCM1_BurChange breaks and throws, while SI_EDT_eMC5X returns with the
        /// IDI_MCXLBURCHANGECS brush.
        /// </summary>
        private void setupImage(SiEDeviceType type)
        {
            Brush resource;

            switch (type)
            {
                case SiEDeviceType.SI_EDT_eMCL_BurChange:
                    // TryFindResource returns null when the key is not found, and the as-cast
                    // gives null for a resource that is not a Brush. Fill may therefore end up
                    // null without any exception.
                    resource = Application.Current.TryFindResource("IDI_MCLBURCHANGECS") as Brush;
                    ChamberIcon.Fill = resource;
                    return;
                case SiEDeviceType.SI_EDT_eMCXL_BurChange:
                    resource = Application.Current.TryFindResource("IDI_MCLBURCHANGELS") as Brush;
                    ChamberIcon.Fill = resource;
                    return;
                case SiEDeviceType.SI_EDT_eMC3DAX12_BurChange:
                    resource = Application.Current.TryFindResource("IDI_MCXLBURCHANGECS") as Brush;
                    ChamberIcon.Fill = resource;
                    return;
                // Both labels share the IDI_MCXLBURCHANGELS brush.
                case SiEDeviceType.SI_EDT_eMC3DAX12S_BurChange:
                case SiEDeviceType.SI_EDT_eMCXL_3_Axis:
                    resource = Application.Current.TryFindResource("IDI_MCXLBURCHANGELS") as Brush;
                    ChamberIcon.Fill = resource;
                    return;
                case SiEDeviceType.SI_EDT_eMCM1_BurChange:
                    break;
                case SiEDeviceType.SI_EDT_eMCL_BurChangep2:
                    break;
                case SiEDeviceType.SI_EDT_eMC5XBear:
                    break;
                case SiEDeviceType.SI_EDT_eMC5XBearpb:
                    break;
                case SiEDeviceType.SI_EDT_eMC5XBearp2:
                    break;
                // These four labels reuse the brush used for SI_EDT_eMC3DAX12_BurChange.
                case SiEDeviceType.SI_EDT_eMCma_BurChange:
                case SiEDeviceType.SI_EDT_eMCm1_BurChange_p2:
                case SiEDeviceType.SI_EDT_eMCXL_4_Axis:
                case SiEDeviceType.SI_EDT_eMC5X:
                    resource = Application.Current.TryFindResource("IDI_MCXLBURCHANGECS") as Brush;
                    ChamberIcon.Fill = resource;
                    return;
                case SiEDeviceType.SI_EDT_eMCm1_BurChange_p3:
                    break;
                case SiEDeviceType.SI_EDT_eMC5XP:
                    break;
                case SiEDeviceType.SI_EDT_eMC5XS:
                    break;
                case SiEDeviceType.SI_EDT_eMC5XMjrDrg:
                    break;
                case SiEDeviceType.SI_EDT_eMCLP3_BurChange:
                    break;
                case SiEDeviceType.SI_EDT_eMC6:
                    break;
                case SiEDeviceType.SI_EDT_eMC58X:
                    break;
                case SiEDeviceType.SI_EDT_eMC5XP2A:
                    break;
                case SiEDeviceType.SI_EDT_eMC5XP2B:
                    break;
                case SiEDeviceType.SI_EDT_eMCXL3_BurChange:
                    break;
                case SiEDeviceType.SI_EDT_eMCSOL20:
                    break;
            }

            // Propagates out of the constructor, so the control cannot be created for these device
            // types.
            throw new NotImplementedException($"SiEDeviceType not supported");
        }

        private void OnUnloaded(object sender, RoutedEventArgs args)
        {
            UnregisterMessages();
        }

        protected void RegisterMessages()
        {
        }

        public void UnregisterMessages()
        {
        }
    }
}
