namespace FenraNo.Base
{
    public class SiCDynamicObject
    {
    }
}
