/*
 * Supplies sort strings for a material column by joining each row's MaterialCompany and
 * MaterialName with no separator, for either SiCStackJobInfoViewModel or
 * SiCStackOrderInfoViewModel rows.
 */
using SiCommonGUI.ViewModel.Data;
using System.Text;

namespace SiCommonGUI.Helpers
{
    public class SiCStackListMaterialColumnComparator : SiCCustomColumnAlphanumComparator
    {
        protected override string[] GetSourceStrings(object x, object y)
        {
            string[] returnData = new string[2];

            // Initialize all the members to avoid NullPointerExceptions
            if (x == null | y == null)
            {
                return returnData;
            }

            // Only x's type picks the branch; y must be the same type or the pair gets two nulls
            // and compares equal, and an x of any other type also gives two nulls.
            if (x is SiCStackJobInfoViewModel)
            {
                SiCStackJobInfoViewModel objX = x as SiCStackJobInfoViewModel;
                SiCStackJobInfoViewModel objY = y as SiCStackJobInfoViewModel;
                if (objX == null | objY == null)
                {
                    return returnData;
                }

                StringBuilder sb = new StringBuilder();
                // The company comes first, so it decides the order before the name does; for
                // company Ab and name C1 the text is AbC1.
                sb.Append(objX.MaterialCompany);
                sb.Append(objX.MaterialName);
                returnData[0] = sb.ToString();

                // Clear lets the builder be reused for y; without it y's text would start with
                // x's.
                sb.Clear();
                sb.Append(objY.MaterialCompany);
                sb.Append(objY.MaterialName);
                returnData[1] = sb.ToString();
            }
            // This implements the material sorting function for the stackOrder converter.
            else if (x is SiCStackOrderInfoViewModel)
            {
                SiCStackOrderInfoViewModel objX = x as SiCStackOrderInfoViewModel;
                SiCStackOrderInfoViewModel objY = y as SiCStackOrderInfoViewModel;
                if (objX == null | objY == null)
                {
                    return returnData;
                }

                StringBuilder sb = new StringBuilder();
                sb.Append(objX.MaterialCompany);
                sb.Append(objX.MaterialName);
                returnData[0] = sb.ToString();

                sb.Clear();
                sb.Append(objY.MaterialCompany);
                sb.Append(objY.MaterialName);
                returnData[1] = sb.ToString();

            }
            return returnData;
        }
    }
}
