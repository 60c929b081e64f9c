namespace FenraNo.ContextFx
{
    public abstract class SiCContextNode
    {
    }
}
