namespace VelleVan
{
    public class SiCAPILuaEventArgs
    {
    }
}
