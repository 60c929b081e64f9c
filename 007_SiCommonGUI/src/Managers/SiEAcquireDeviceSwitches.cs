namespace SiCommonGUI.Managers
{
    /// <summary>
    /// CommandLine override and registry keys
    /// </summary>
    public enum SiEAcquireDeviceSwitches
    {
        /// <summary>
        /// Nothing selected, use default
        /// </summary>
        Default,
        /// <summary>
        /// Blue Cam On
        /// </summary>
        BlueCamOn,
        /// <summary>
        /// Blue Cam Off (default is device not "On", don't check for registry key
        /// </summary>
        BlueCamOff,
        /// <summary>
        /// InEos Blue On
        /// </summary>
        InEosBlueOn,
        /// <summary>
        /// InEos Blue Off (default is device not "On", don't check for registry key
        /// </summary>
        InEosBlueOff,
        /// <summary>
        /// CCT Cam On
        /// </summary>
        CCTCamOn,
        /// <summary>
        /// CCT Cam Off (default is device not "On", don't check for registry key
        /// </summary>
        CCTCamOff,
        /// <summary>
        /// InEos 2 On
        /// </summary>
        InEos2On,
        /// <summary>
        /// InEos 2 Off (default is device not "On", don't check for registry key
        /// </summary>
        InEos2Off,
        /// <summary>
        /// InEos 2 Model Only Off (default is device not "On", don't check for registry key
        /// </summary>
        InEos2MOff,
        /// <summary>
        /// InEos 2 Model Only On
        /// </summary>
        InEos2MOn,
        /// <summary>
        /// ApolloDI Off
        /// </summary>
        ApolloDIOff,
        /// <summary>
        /// ApolloDI On
        /// </summary>
        ApolloDIOn,

        /// <summary>
        /// Values are implicit: FileOn is 13, FileOff 14 and NoDevice 15.
        /// </summary>
        FileOn,

        FileOff,
        NoDevice,

        // Apollo DI2
        ApolloDI2Off,
        /// <summary>
        /// Off comes before On for ApolloDI2 (16, 17), InEos2M and ApolloDI, but On comes before
        /// Off for QCC (18, 19). An Off value therefore cannot be computed by adding one to its On
        /// value.
        /// </summary>
        ApolloDI2On,

        // Quick Cam Connect
        QCCOn,
        /// <summary>
        /// Append new switches after QCCOff, because inserting earlier renumbers all later ones.
        /// </summary>
        QCCOff,
        CadOn,
        CadOff,
        CapOn,
        CapOff,
        CrystalOn,
        CrystalOff,
        PreScanOn,
        PreScanOff,
        EquiaOn,
        EquiaOff,
        ICamOn,
        ICamOff,
        CecAcqOn,
        CecAcqOff,
        InLab_UsbCamOn,
        InLab_UsbCamOff,
        ICamFhdOn,
        ICamFhdOff,
    }
}
