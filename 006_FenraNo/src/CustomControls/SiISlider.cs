/*
 * An empty interface, so any type can implement it without adding members.
 */
namespace FenraNo.CustomControls
{
    public interface SiISlider
    {
    }
}
