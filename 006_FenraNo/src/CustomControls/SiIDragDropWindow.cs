/*
 * An empty interface; implementing it adds no members to a type.
 */
namespace FenraNo.CustomControls
{
    public interface SiIDragDropWindow
    {
    }
}
