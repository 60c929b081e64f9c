using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of SiSCAIValueData.uiDataTypes: which of its value fields are set (iVal 1, sVal 2,
    /// bVal 4, dVal 8, tsVal 16): the code tags a bool with 4 and a string with 2. The other value type enums use the same bits.
    /// </summary>
    [Flags]
    public enum ECAIValueDataTypeFlags
    {
        None = 0,
        IntegerVal = 0x1,
        StringVal = 0x2,
        BooleanVal = 0x4,
        DoubleVal = 0x8,
        TristateVal = 0x10
    }
}
