/*
 * An empty interface; implementing it requires no members at all.
 */
namespace FenraNo.CustomControls
{
    public interface SiIServerStatus
    {
    }
}
