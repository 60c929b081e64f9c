namespace FenraNo.SelectionList
{
    public class SiCConfigParameterDetails
    {
    }
}
