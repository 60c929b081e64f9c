using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Collection;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Custom BlockColor comparator for the stack block list.
    /// </summary>
    public class SiCStackBlockListBlockColorComparator : SiCCustomColumnAlphanumComparator
    {
        #region Protected methods

        /// <summary>
        /// Get the source strings to compare. Use the block color name to compare the block.
        /// If the supported block shade color is marked, it is used to compare.
        /// Otherwise the first name in the block color list is used to compare.
        /// </summary>
        /// <param name="x">First object.</param>
        /// <param name="y">Second object.</param>
        /// <returns>Source string array based on the selected supported block shade color in the supported block list.</returns>
        protected override string[] GetSourceStrings(object x, object y)
        {
            // Null rows, or rows that are not stack blocks, return two nulls, which the base
            // Compare treats as equal.
            if (x == null || y == null)
            {
                return new string[2];
            }
            SiCStackBlockInfoViewModel xAsBilvm = x as SiCStackBlockInfoViewModel;
            SiCStackBlockInfoViewModel yAsBilvm = y as SiCStackBlockInfoViewModel;
            if (xAsBilvm == null || yAsBilvm == null)
            {
                return new string[2];
            }

            IList xObjectCollection = null;
            IList yObjectCollection = null;
            // A row in any other mode, or whose SortMemberPath property is missing or not a shade
            // collection, compares as an empty string. In ascending order that sorts before any
            // non-empty value.
            string xValue= string.Empty;
            string yValue = string.Empty;

            // Each row picks its source by its own BlockColorDataMode. Two rows may therefore be
            // compared through different sources: one through the shade list named by
            // SortMemberPath, the other through BlockColor.
            if (xAsBilvm.BlockColorDataMode == EBlockColorDataMode.SupportedBlockShades)
            {
                PropertyInfo propertyInfoX = x.GetType().GetProperty(SortMemberPath);
                if (propertyInfoX != null)
                {
                    xObjectCollection = propertyInfoX.GetValue(x, null) as IList;
                    if (xObjectCollection is SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)
                    {
                        // A lone shade counts even if it is not selected. With several shades only
                        // the first selected name counts, and if none is selected the value is
                        // null, which makes the whole comparison return 0.
                        if (xObjectCollection.Count == 1)
                        {
                            xValue = ((SiCBlockShadeColorInfoViewModel)xObjectCollection[0]).ShadeColorName;
                        }
                        else
                        {
                            xValue = ((SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)xObjectCollection)
                                .Where(c => c.IsSelected == true)
                                .Select(c => c.ShadeColorName).FirstOrDefault();
                        }
                    }
                }
            }
            else if(xAsBilvm.BlockColorDataMode == EBlockColorDataMode.BlockColor)
            {
                xValue = xAsBilvm.BlockColor;
            }
            if (yAsBilvm.BlockColorDataMode == EBlockColorDataMode.SupportedBlockShades)
            {
                PropertyInfo propertyInfoY = y.GetType().GetProperty(SortMemberPath);
                if (propertyInfoY != null)
                {
                    yObjectCollection = propertyInfoY.GetValue(y, null) as IList;
                    if (yObjectCollection is SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)
                    {
                        if (yObjectCollection.Count == 1)
                        {
                            yValue = ((SiCBlockShadeColorInfoViewModel)yObjectCollection[0]).ShadeColorName;
                        }
                        else
                        {
                            yValue = ((SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)yObjectCollection)
                                .Where(c => c.IsSelected == true)
                                .Select(c => c.ShadeColorName).FirstOrDefault();
                        }
                    }
                }
            }
            else if(yAsBilvm.BlockColorDataMode == EBlockColorDataMode.BlockColor)
            {
                yValue = yAsBilvm.BlockColor;
            }
            return new string[] { xValue, yValue };
        }

        #endregion Protected methods
    }
}
