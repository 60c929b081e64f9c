namespace FenraNo.Base
{
    public class SiGeneratedClassAttribute : System.Attribute
    {
    }
}
