namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of SiSCAIValueData.uiDataTypes (see ECAIValueDataTypeFlags).
    /// </summary>
    public enum EDataTypes
    {
        ds_bVal = 0x4,
        ds_TS = 0x10
    }
}
