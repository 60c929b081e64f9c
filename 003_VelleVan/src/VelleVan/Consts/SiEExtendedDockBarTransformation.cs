namespace VelleVan.Consts
{
    /// <summary>
    /// 0 is the "no change" value of the view model updates.
    /// </summary>
    public enum SiEExtendedDockBarTransformation
    {
        SiEXTENDEDDOCKBARNONE,
        Open,
        Close,
        close,
        open,
        Nothing = SiEXTENDEDDOCKBARNONE,
        none = SiEXTENDEDDOCKBARNONE
    }
}
