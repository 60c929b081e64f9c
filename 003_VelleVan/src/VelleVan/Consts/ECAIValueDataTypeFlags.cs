using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of SiSCAIValueData.uiDataTypes: which of its value fields are set (iVal 1, dVal 2,
    /// bVal 4, sVal 8, tsVal 16). The other value type enums use the same bits.
    /// </summary>
    [Flags]
    public enum ECAIValueDataTypeFlags
    {
        None = 0,
        IntegerVal = 0x1,
        DoubleVal = 0x2,
        BooleanVal = 0x4,
        StringVal = 0x8,
        TristateVal = 0x10
    }
}
