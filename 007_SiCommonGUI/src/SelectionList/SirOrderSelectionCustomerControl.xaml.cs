/*
 * Declares a partial resource dictionary class whose constructor does nothing itself.
 */
using System.Windows;

namespace SelectionList
{
    public partial class SiCOrderSelectionCustomerModel : ResourceDictionary
    {
        public SiCOrderSelectionCustomerModel()
        {
        }
    }
}
