namespace VelleVan.Consts
{
    /// <summary>
    /// Count is the number of families and stays last.
    /// </summary>
    public enum SiEDeviceFamily
    {
        Evvovik_Connect_Mill,
        Evvovik_Connect_Acquire,
        Evvovik_Connect_Furnace,
        Unknown,
        Mill,
        TiSpray,
        FurnaceDental,
        Robot,
        MC,
        CCS,
        TC,
        NONE,
        PrimusRR,
        Milling,
        Acquisition,
        Furnace,
        Acquire,
        _undefined,
        Ignore,
        Count
    }
}
