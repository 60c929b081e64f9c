namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of the uiDataTypes of an interface value (see ECAIValueDataTypeFlags).
    /// </summary>
    public enum SiEInterfaceDataTypes
    {
        bVal = 0x4
    }
}
