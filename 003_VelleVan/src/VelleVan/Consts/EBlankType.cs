namespace VelleVan.Consts
{
    /// <summary>
    /// The kind of a blank. The code names each kind twice (the resource helpers give both names
    /// the same icon); the second name has the number of the first. The code writes -1 for an
    /// element without a blank type.
    /// </summary>
    public enum EBlankType
    {
        Kidney,
        Octagon,
        CAD,
        DEFAULT = CAD,
        GrindingTool,
        GRINDING = GrindingTool,
        Temp,
        NESTING = Temp,
        ModelGeneration,
        MODELGEN = ModelGeneration,
        RondEntry,
        ROUND = RondEntry,
        BlockEntry,
        BLOCK = BlockEntry,
        MicrodentPreformVerification,
        PREFORM = MicrodentPreformVerification,
        PRINT3D,
        Invalid,
        INVALID = Invalid,
        eIBT_Mock,
        Unknown = -1,
        NONE = Unknown
    }
}
