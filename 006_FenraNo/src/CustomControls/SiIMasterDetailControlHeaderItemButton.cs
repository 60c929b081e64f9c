/*
 * An empty interface with no members, so implementing it requires nothing.
 */
namespace FenraNo.CustomControls
{
    public interface SiIMasterDetailControlHeaderItemButton
    {
    }
}
