namespace FenraNo.Helper
{
    public class SiCAbortableWorker
    {
    }
}
