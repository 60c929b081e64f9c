namespace VelleVan
{
    public class SiCAPID3DImageScene
    {
    }
}
