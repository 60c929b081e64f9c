namespace FenraNo.StepMenu
{
    public class SiCStepMenuItemProxy<T>
    {
    }
}
