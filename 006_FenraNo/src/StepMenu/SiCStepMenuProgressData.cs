namespace FenraNo.StepMenu
{
    public class SiCStepMenuProgressData
    {
    }
}
