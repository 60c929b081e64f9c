namespace VelleVan.Consts
{
    public enum ECAIValueDataTypeFlags
    {
        BooleanVal,
        DoubleVal,
        IntegerVal,
        StringVal,
        TristateVal,
        None
    }
}
