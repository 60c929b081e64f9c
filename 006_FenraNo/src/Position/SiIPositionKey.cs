namespace FenraNo.Position
{
    public interface SiIPositionKey
    {
    }
}
