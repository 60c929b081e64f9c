/*
 * An empty interface; a type implementing it gains no members.
 */
namespace FenraNo.CustomControls
{
    public interface SiIMasterDetailControlHeaderItemTextBox
    {
    }
}
