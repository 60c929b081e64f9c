namespace FenraNo.ContextFx
{
    public abstract class SiCContextGroupBase
    {
    }
}
