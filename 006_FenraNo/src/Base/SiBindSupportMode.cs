namespace FenraNo.Base
{
    /// <summary>
    /// How a generated class supports binding.
    /// </summary>
    public enum SiBindSupportMode
    {
        RootElement
    }
}
