namespace VelleVan.Consts
{
    /// <summary>
    /// The acquire device. The code names the devices in two ways (eBlueCam, BlueCam, ...); both
    /// names of a device have one number, and an undefined device is no device.
    /// </summary>
    public enum EGUIAcquireDevice
    {
        eNoDevice,
        eBlueCam,
        eInEosBlue,
        eApolloDI,
        eCCTCam,
        eInEos2,
        eInEos2M,
        eFile,
        eApolloDI2,
        eQCC,
        eUndefined = eNoDevice,
        undefined = eNoDevice,
        NoDevice = eNoDevice,
        BlueCam = eBlueCam,
        InEosBLUE = eInEosBlue,
        ApolloDI = eApolloDI,
        InEosBLUE2 = eInEos2,
        CCTCam = eCCTCam,
        File = eFile,
        InEosBLUE2M = eInEos2M,
        ApolloDI2 = eApolloDI2,
        QCC = eQCC,
        EGUIAcqDevice_ConnectionError,
        EGUIAcqDevice_Unknown,
        NoChange,
        CAD,
        CAP,
        Crystal,
        PreScan,
        EQUIA,
        ICam,
        CEREC_Guide,
        InLab_UsbCam,
        ICamFhd
    }
}
