namespace VelleVan.Consts
{
    public enum EBlankType
    {
        Kidney,
        Octagon,
        CAD,
        GrindingTool,
        Temp,
        ModelGeneration,
        RondEntry,
        BlockEntry,
        MicrodentPreformVerification,
        DEFAULT,
        GRINDING,
        NESTING,
        MODELGEN,
        ROUND,
        BLOCK,
        PREFORM,
        PRINT3D,
        Invalid,
        INVALID
    }
}
