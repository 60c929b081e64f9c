namespace VelleVan.Consts
{
    /// <summary>
    /// Type tag in SiSCAIValueData.uiDataTypes: a boolean value travels with tag 4 (the GUI writes 4
    /// with bVal and reads bVal under 4 elsewhere).
    /// </summary>
    public enum SiEValueDataObjectType
    {
        eSTEVDOT_Boolean = 4,
    }
}
