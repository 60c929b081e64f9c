namespace VelleVan.Consts
{
    public enum SiEEvaluationState
    {
        eDeselectionNotAllowed,
        eUnsuitable,
        eIndicationUnsuitable,
        eOtherMachineRequired,
        eAlignmentOnOtherMachineRequired,
        eUnavailableInRegion,
        eOk,
        eNotActiveDC
    }
}
