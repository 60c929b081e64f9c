/*
 * Supplies the strings that the alphanumeric comparer sorts on for stack block rows whose column
 * holds a collection. It reads the collection property named by SortMemberPath from both rows
 * through reflection. The element type of x's collection then selects the text to use: a material
 * name, a block name, a company name, or the translated name of a processing mode. A collection
 * with exactly one element gives that element's text, and any other size gives the text of its
 * first selected element. Rows, properties or collection types that cannot be handled give a pair
 * of nulls, and Compare treats such a pair as equal.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Collection;
using FenraNo.Manager;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Custom comparator for sorting in ComboBox columns of block ListView.
    /// </summary>
    public class SiCStackBlockListComboboxColumnComparator : SiCCustomColumnAlphanumComparator
    {
        #region Protected methods

        /// <summary>
        /// Get the source strings to compare. Use the first name in the collection to compare.
        /// </summary>
        /// <param name="objX">First object.</param>
        /// <param name="objY">Second object.</param>
        /// <returns>Source string array based on the selected collection member.</returns>
        protected override string[] GetSourceStrings(object objX, object objY)
        {
            // A null row produces two nulls, which makes Compare return 0 for this pair.
            if (objX == null || objY == null)
            {
                return new string[2];
            }
            SiCStackBlockInfoViewModel xAsBilvm = objX as SiCStackBlockInfoViewModel;
            SiCStackBlockInfoViewModel yAsBilvm = objY as SiCStackBlockInfoViewModel;
            // Only SiCStackBlockInfoViewModel rows are handled, and any other row type is treated
            // like null.
            if (xAsBilvm == null || yAsBilvm == null)
            {
                return new string[2];
            }
            IList xObjectCollection = null;
            IList yObjectCollection = null;
            // SortMemberPath must name a public property whose value implements IList. Otherwise
            // the pair is reported as unreadable further down.
            PropertyInfo propertyInfoX = objX.GetType().GetProperty(SortMemberPath);

            if (propertyInfoX != null)
            {
                xObjectCollection = propertyInfoX.GetValue(objX, null) as IList;
            }

            propertyInfoX = objX.GetType().GetProperty(SortMemberPath);

            if (propertyInfoX != null)
            {
                yObjectCollection = propertyInfoX.GetValue(objY, null) as IList;
            }

            // Covers a missing property as well as a value that is not an IList.
            if (xObjectCollection == null || yObjectCollection == null)
            {
                return new string[2];
            }

            string valueX= string.Empty;
            string valueY = string.Empty;
            // The branch is chosen from x's collection type alone, and y's collection is cast to
            // that same type in each branch below.
            if (xObjectCollection is SiCObservableCollection<SiCMaterialViewModel>)
            {
                // With one element, that element is used whether or not it is selected.
                if (xObjectCollection.Count == 1)
                {
                    valueX = ((SiCMaterialViewModel)xObjectCollection[0]).MaterialName;
                }
                else
                {
                    // When there is no selected element, or the collection is empty,
                    // FirstOrDefault gives null and Compare treats the pair as equal.
                    valueX = ((SiCObservableCollection<SiCMaterialViewModel>)xObjectCollection)
                        .Where(c => c.IsSelected == true)
                        .Select(c => c.MaterialName).FirstOrDefault();
                }

                if (yObjectCollection.Count == 1)
                {
                    valueY = ((SiCMaterialViewModel)yObjectCollection[0]).MaterialName;
                }
                else
                {
                    valueY = ((SiCObservableCollection<SiCMaterialViewModel>)yObjectCollection)
                        .Where(c => c.IsSelected == true)
                        .Select(c => c.MaterialName).FirstOrDefault();
                }
            }
            else if (xObjectCollection is SiCObservableCollection<SiCBlockInfoViewModel>)
            {
                // Block collections use the same one-element or first-selected rule, applied to
                // Name.
                if (xObjectCollection.Count == 1)
                {
                    valueX = ((SiCBlockInfoViewModel)xObjectCollection[0]).Name;
                }
                else
                {
                    valueX = ((SiCObservableCollection<SiCBlockInfoViewModel>)xObjectCollection)
                        .Where(c => c.IsSelected == true)
                        .Select(c => c.Name).FirstOrDefault();
                }

                if (yObjectCollection.Count == 1)
                {
                    valueY = ((SiCBlockInfoViewModel)yObjectCollection[0]).Name;
                }
                else
                {
                    valueY = ((SiCObservableCollection<SiCBlockInfoViewModel>)yObjectCollection)
                        .Where(c => c.IsSelected == true)
                        .Select(c => c.Name).FirstOrDefault();
                }
            }
            else if (xObjectCollection is SiCObservableCollection<SiCBlockCompanyInfoViewModel>)
            {
                // Company collections follow the same rule, also reading Name.
                if (xObjectCollection.Count == 1)
                {
                    valueX = ((SiCBlockCompanyInfoViewModel)xObjectCollection[0]).Name;
                }
                else
                {
                    valueX = ((SiCObservableCollection<SiCBlockCompanyInfoViewModel>)xObjectCollection)
                        .Where(c => c.IsSelected == true)
                        .Select(c => c.Name).FirstOrDefault();
                }

                if (yObjectCollection.Count == 1)
                {
                    valueY = ((SiCBlockCompanyInfoViewModel)yObjectCollection[0]).Name;
                }
                else
                {
                    valueY = ((SiCObservableCollection<SiCBlockCompanyInfoViewModel>)yObjectCollection)
                        .Where(c => c.IsSelected == true)
                        .Select(c => c.Name).FirstOrDefault();
                }
            }
            else if (xObjectCollection is SiCObservableCollection<SiCMaterialProcessingViewModel>)
            {
                // Processing modes are enum values rather than strings, so an empty collection or
                // one with no selected element yields the enum's default value instead of null.
                EProcessingMode xMode;
                if (xObjectCollection.Count == 1)
                {
                    xMode = ((SiCMaterialProcessingViewModel)xObjectCollection[0]).ProcessingMode;
                }
                else
                {
                    xMode = ((SiCObservableCollection<SiCMaterialProcessingViewModel>)xObjectCollection)
                        .Where(c => c.IsSelected == true)
                        .Select(c => c.ProcessingMode).FirstOrDefault();
                }

                EProcessingMode yMode;
                if (yObjectCollection.Count == 1)
                {
                    yMode = ((SiCMaterialProcessingViewModel)yObjectCollection[0]).ProcessingMode;
                }
                else
                {
                    yMode = ((SiCObservableCollection<SiCMaterialProcessingViewModel>)yObjectCollection)
                        .Where(c => c.IsSelected == true)
                        .Select(c => c.ProcessingMode).FirstOrDefault();
                }

                // The displayed text is looked up by a key built from "IDS_" plus the enum member
                // name, so rows sort by their translated label rather than by enum value.
                valueX = SiCLanguageManager.TranslateString(@"IDS_" + xMode.ToString());
                valueY = SiCLanguageManager.TranslateString(@"IDS_" + yMode.ToString());
            }
            else
            {
                // Any other collection element type gives two nulls, which leaves the pair
                // unordered.
                return new string[2];
            }

            //Sort by selected value
            return new string[] { valueX, valueY };
        }

        #endregion Protected methods
    }
}
