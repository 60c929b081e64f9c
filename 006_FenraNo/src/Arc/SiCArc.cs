namespace FenraNo.Arc
{
    public class SiCArc
    {
    }
}
