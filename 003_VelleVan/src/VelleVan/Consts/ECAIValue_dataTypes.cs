namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of SiSCAIValueData.uiDataTypes (see ECAIValueDataTypeFlags).
    /// </summary>
    public enum ECAIValue_dataTypes
    {
        CAIVALUE_DATATYPE_CHAR = 0x2
    }
}
