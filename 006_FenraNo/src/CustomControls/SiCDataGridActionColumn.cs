using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// A column of a data grid whose cells hold the actions of their row, e.g. buttons; a click in
    /// it acts on the row rather than selecting a cell.
    /// </summary>
    public class SiCDataGridActionColumn : DataGridTemplateColumn
    {
    }
}
