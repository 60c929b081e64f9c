namespace VelleVan.Consts
{
    /// <summary>
    /// Type of a system value: the odontogram type comes as an integer (the iVal bit of uiDataTypes).
    /// </summary>
    public enum ESystemDataType
    {
        eSYSTEMDATATYPE_ODONTOGRAM_TYPE = 0x1
    }
}
