namespace VelleVan.Consts
{
    /// <summary>
    /// 0 is not defined: a milling job has no printer settings.
    /// </summary>
    public enum SiEPrintingMode
    {
        eNotDefined,
        eStandardStepwise,
        eFastStepwise,
        eContinuous,
        Standard = eStandardStepwise,
        Fast = eFastStepwise,
        Continuous = eContinuous
    }
}
