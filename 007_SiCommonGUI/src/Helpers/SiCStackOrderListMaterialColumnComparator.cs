using System.Collections.Generic;
using System.Text;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Diese Klasse ist das Item-Comparer für die Spalte Materialname. 
    /// Da die Materialnamen ohne Firmennamen nicht eindeutig sind, wird noch zum Firmennamen zuvor
    /// dazugenommen.
    /// </summary>
    public class SiCStackOrderListMaterialColumnComparator : SiCCustomColumnAlphanumComparator
    {
        /// <summary>
        /// Diese Methode erstellt zwei source-Strings durch Kombinieren von Hersteller- und Materialname.
        /// Diese wird von <c>Compare(object x, object y)</c> der Basis-Klasse <c>SiCCustomColumnAlphanumComparator</c>
        /// weiterverarbeitet
        /// </summary>
        protected override string[] GetSourceStrings(object x, object y)
        {
            string[] sourceStrings = new string[2];

            // With a null operand both strings stay null, so the base comparer receives two null
            // sources.
            if (x == null || y == null)
            {
                return sourceStrings;
            }

            SiCommonGUI.Controls.SelectionList.SiCSelectionListItemAutoModel ix = x as SiCommonGUI.Controls.SelectionList.SiCSelectionListItemAutoModel;
            SiCommonGUI.Controls.SelectionList.SiCSelectionListItemAutoModel iy = y as SiCommonGUI.Controls.SelectionList.SiCSelectionListItemAutoModel;

            // Items that are not selection list items also yield two null sources rather than
            // throwing.
            if (ix == null || iy == null)
            {
                return sourceStrings;
            }

            // Company comes before name so equal material names from different makers still sort
            // apart, e.g. "AcmeZr" before "BetaZr".
            StringBuilder sb = new StringBuilder();
            // Data must be a dictionary holding both keys; a missing key throws
            // KeyNotFoundException and a null Data throws NullReferenceException.
            IDictionary<string, object> dx = ix.Data;
            sb.Append(dx["MaterialCompany"]);
            sb.Append(dx["MaterialName"]);
            sourceStrings[0] = sb.ToString();
            // The builder is reused, so it must be cleared before the second item is built.
            sb.Clear();

            IDictionary<string, object> dy = iy.Data;
            sb.Append(dy["MaterialCompany"]);
            sb.Append(dy["MaterialName"]);
            sourceStrings[1] = sb.ToString();

            return sourceStrings;
        }
    }
}
