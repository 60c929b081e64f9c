namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of SiSCAIValueData.uiDataTypes (see ECAIValueDataTypeFlags).
    /// </summary>
    public enum ECAIValueType
    {
        ValueInteger = 0x1,
        ValueTristateBool = 0x10
    }
}
