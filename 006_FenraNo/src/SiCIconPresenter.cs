namespace FenraNo
{
    public class SiCIconPresenter
    {
    }
}
