/*
 * Declares a class that has no members.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Model
{
    public class SiCRestorationElementWorkindicatorModel
    {
    }
}
