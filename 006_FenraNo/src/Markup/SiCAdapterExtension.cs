namespace FenraNo.Markup
{
    public abstract class SiCAdapterExtension<TTarget, TValue>
    {
    }
}
