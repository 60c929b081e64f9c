namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of SiSCAIValueData.uiDataTypes (see ECAIValueDataTypeFlags).
    /// </summary>
    public enum ECAIValueTypes
    {
        STRING = 0x2
    }
}
