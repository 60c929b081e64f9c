using SiCAMManagedApiBlankDB;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// View model of a printer in the printer popup. A printer is shown by its vat type, with the
    /// image and text keys of the cartridges of that type.
    /// </summary>
    public class SiCPrinterPopupViewModel
    {
        public SiEVatType VatType { get; set; }
    }
}
