namespace FenraNo.ContextFx
{
    public interface SiIContextAnchor
    {
    }
}
