namespace VelleVan.Consts
{
    /// <summary>
    /// Type of a Lua value; it names the field of SiSLuaValue that holds the value.
    /// </summary>
    public enum SiELuaValueType
    {
        Nil,
        Boolean,
        Integer,
        Number,
        String
    }
}
