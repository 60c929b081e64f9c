namespace FenraNo.Markup
{
    public class SiCCommandExpression<T>
    {
    }
}
