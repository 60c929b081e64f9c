namespace VelleVan.Consts
{
    /// <summary>
    /// 0 is the "no change" value of the view model updates.
    /// </summary>
    public enum SiERestorationMode
    {
        SiERESTORATIONMODENONE,
        Bridge,
        SurgicalTemplateForDentalModel,
        SurgicalTemplateForSurgicalGuide,
        Tooth,
        ModelGeneratorFullElementMode,
        ModelGeneratorBlankMode,
        Crown,
        Single,
        RestorationSelector,
        TOOTH,
        SPLINT
    }
}
