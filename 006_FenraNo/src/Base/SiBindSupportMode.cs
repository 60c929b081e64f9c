namespace FenraNo.Base
{
    public enum SiBindSupportMode
    {
    }
}
