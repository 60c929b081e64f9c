using System.Windows;

namespace SiCommonGUI.Managers
{
    #region Enums

    /// <summary>
    /// Values are implicit. The On/Off order differs between devices, so never derive one state
    /// from its partner by adding or subtracting 1.
    /// </summary>
    public enum SiEAcquireDeviceSwitches
    {
        Default,  // This means Cam is switched off but can be activated. The next initiated action wil activate the cam.
        BlueCamOn,
        BlueCamOff,
        InEosBlueOn,
        InEosBlueOff,
        CCTCamOn,
        CCTCamOff,
        InEos2On,
        InEos2Off,
        InEos2MOff,
        InEos2MOn,
        ApolloDIOff,
        ApolloDIOn,
        FileOn,
        FileOff,
        /// <summary>
        /// NoDevice sits between device pairs, so its value does not mark the end of the list.
        /// </summary>
        NoDevice,
        ApolloDI2Off,
        ApolloDI2On,
        QCCOn,
        QCCOff,
    }

    #endregion Enums
}
