namespace FenraNo.StepMenu
{
    public class SiCStepMenuProxy<T>
    {
    }
}
