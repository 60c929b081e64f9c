namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of SiSCAIValueData.uiDataTypes (see ECAIValueDataTypeFlags); none set is unknown.
    /// </summary>
    public enum EDataType
    {
        eDataUnknown = 0,
        eString = 0x2
    }
}
