namespace FenraNo.Markup
{
    public abstract class SiCValueChangedExpression<TTarget, TValue>
    {
    }
}
