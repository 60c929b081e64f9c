/*
 * Declares no members, so implementing this interface adds nothing to a type.
 */
namespace FenraNo.CustomControls
{
    public interface SiIMasterDetailControlHeaderItemToggleButton
    {
    }
}
