namespace FenraNo.Bindings
{
    public class SiCWeakInputBinding
    {
    }
}
