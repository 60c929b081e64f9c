/*
 * Supplies the pair of strings that the base alphanumeric comparer compares when sorting block
 * color columns. For each stack-block view model, the block color mode decides the source. In
 * shade-color mode, the collection named by SortMemberPath is read by reflection, and its single
 * entry, or else its first selected entry, gives the name. In text mode, BlockColor is used. Other
 * modes leave an empty string, and null or foreign arguments produce a two-element array of nulls.
 */
using System;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Collection;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Sorter used for sorting of block color columns. 
    /// </summary>
    public class SiCStackBlockListBlockColorComparator : SiCCustomColumnAlphanumComparator
    {
        /// <summary>
        /// Retrieve the two source strings to be compared.
        /// </summary>
        /// <param name="x">first object</param>
        /// <param name="y">second object</param>
        /// <returns>String pair to compare</returns>
        protected override String[] GetSourceStrings(object x, object y)
        {
            // The non-short-circuit | evaluates both null checks. The returned array holds two
            // null strings.
            if (x == null | y == null)
            {
                return new String[2];
            }

            SiCStackBlockInfoViewModel xStackBlockInfoVM = x as SiCStackBlockInfoViewModel;
            SiCStackBlockInfoViewModel yStackBlockInfoVM = y as SiCStackBlockInfoViewModel;
            if (xStackBlockInfoVM == null | yStackBlockInfoVM == null)
            {
                return new String[2];
            }

            IList xColors = null;
            IList yColors = null;
            String xColor = String.Empty;
            String yColor = String.Empty;

            // Modes other than ShadeColors and Text leave xColor as an empty string.
            if(xStackBlockInfoVM.BlockColorDataMode == EBlockColorDataMode.ShadeColors)
            {
                // The property is looked up by name on the runtime type of x. If no such property
                // exists, xColor stays empty.
                PropertyInfo xColorsProp = x.GetType().GetProperty(this.SortMemberPath);

                if (xColorsProp != null)
                {
                    xColors = xColorsProp.GetValue(x, null) as IList;

                    // Only this collection type is read, and any other list leaves xColor empty.
                    if (xColors is SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)
                    {
                        // A single entry is used whether or not it is selected. With zero or
                        // several entries the first selected name is taken, and FirstOrDefault
                        // gives null when none is selected.
                        if (xColors.Count == 1)
                        {
                            xColor = (xColors[0] as SiCBlockShadeColorInfoViewModel).ShadeColorName;
                        }
                        else
                        {
                            xColor = (xColors as SiCObservableCollection<SiCBlockShadeColorInfoViewModel>).Where(c => c.IsSelected).Select(c => c.ShadeColorName).FirstOrDefault();
                        }
                    }
                }
            }
            else if(xStackBlockInfoVM.BlockColorDataMode == EBlockColorDataMode.Text)
            {
                xColor = xStackBlockInfoVM.BlockColor;
            }

            // The same rules apply to y, independently of the mode chosen for x.
            if (yStackBlockInfoVM.BlockColorDataMode == EBlockColorDataMode.ShadeColors)
            {
                PropertyInfo yColorsProp = y.GetType().GetProperty(this.SortMemberPath);

                if (yColorsProp != null)
                {
                    yColors = yColorsProp.GetValue(y, null) as IList;

                    if (yColors is SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)
                    {
                        if (yColors.Count == 1)
                        {
                            yColor = (yColors[0] as SiCBlockShadeColorInfoViewModel).ShadeColorName;
                        }
                        else
                        {
                            yColor = (yColors as SiCObservableCollection<SiCBlockShadeColorInfoViewModel>).Where(c => c.IsSelected).Select(c => c.ShadeColorName).FirstOrDefault();
                        }
                    }
                }
            }
            else if (yStackBlockInfoVM.BlockColorDataMode == EBlockColorDataMode.Text)
            {
                yColor = yStackBlockInfoVM.BlockColor;
            }

            return new String[] { xColor, yColor };
        }
    }
}
