namespace VelleVan
{
    public class SiCLuaGlueCollection
    {
    }
}
