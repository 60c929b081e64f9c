/*
 * Supplies the two sort strings for a grid column whose cells hold a list, so the alphanumeric
 * Compare of the base class can order rows. Both rows must be SiCStackBlockInfoViewModel; the list
 * is read by reflection from the property named by SortMemberPath, and its element type picks the
 * text used: material name, block name, company name, or the translated processing mode. A
 * one-element list uses its only entry; a longer list uses the first selected entry. Any
 * unsupported case returns two nulls, which Compare treats as equal.
 */
using VelleVan.Consts;
using VelleVan.Helper;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Collection;
using FenraNo.Manager;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace SiCommonGUI.Helpers
{
    public class SiCStackBlockListComboboxColumnComparator : SiCCustomColumnAlphanumComparator
    {
        protected override string[] GetSourceStrings(object x, object y)
        {
            // Initialize all the members to avoid NullPointerExceptions
            if (x == null |
                y == null)
            {
                // Two null entries make Compare return 0, so such a row keeps its place relative
                // to the other.
                return new string[2];
            }

            // Both have to be SiCStackBlockInfoViewModel
            SiCStackBlockInfoViewModel objX = x as SiCStackBlockInfoViewModel;
            SiCStackBlockInfoViewModel objY = y as SiCStackBlockInfoViewModel;

            if (objX == null |
                objY == null)
            {
                return new string[2];
            }

            // Initialize all the members to avoid NullPointerExceptions
            IList xBlockList = null;
            IList yBlockList = null;

            // SortMemberPath must name a public instance property whose value implements IList;
            // otherwise the lists stay null and the rows compare equal.
            PropertyInfo xInfo = x.GetType().GetProperty(SortMemberPath);
            if (xInfo != null)
            {
                xBlockList = xInfo.GetValue(x, null) as IList;
            }

            // The PropertyInfo comes from x's type and is then read from y, so y must be of a type
            // that declares that same property.
            xInfo = x.GetType().GetProperty(SortMemberPath);
            if (xInfo != null)
            {
                yBlockList = xInfo.GetValue(y, null) as IList;
            }

            if (xBlockList == null | yBlockList == null)
            {
                return new string[2];
            }

            // Create two empty strings
            string stringX = string.Empty;
            string stringY = string.Empty;


            // Only x's list decides the branch; y's list is then cast to the same collection type,
            // so both rows must hold lists of the same element type.
            if(xBlockList is SiCObservableCollection<SiCMaterialViewModel>)
            {
                // With exactly one entry that entry is used whether or not it is selected; with
                // zero or several entries the first selected one is used, and if none is selected
                // FirstOrDefault yields null and Compare treats the pair as equal.
                if (xBlockList.Count == 1)
                {
                    stringX = ((SiCMaterialViewModel)xBlockList[0]).MaterialName;
                }
                else
                {
                    // Fill both strings with the material strings which are selected
                    stringX = ((SiCObservableCollection<SiCMaterialViewModel>)xBlockList).Where(c => c.IsSelected == true).Select(c => c.MaterialName).FirstOrDefault();
                }
                if (yBlockList.Count == 1)
                {
                    stringY = ((SiCMaterialViewModel)yBlockList[0]).MaterialName;
                }
                else
                {
                    stringY = ((SiCObservableCollection<SiCMaterialViewModel>)yBlockList).Where(c => c.IsSelected == true).Select(c => c.MaterialName).FirstOrDefault();
                }
            }
            else if(xBlockList is SiCObservableCollection<SiCBlockInfoViewModel>)
            {
                if (xBlockList.Count == 1)
                {
                    stringX = ((SiCBlockInfoViewModel)xBlockList[0]).Name;
                }
                else
                {
                    // Fill both strings with the block strings which are selected
                    stringX = ((SiCObservableCollection<SiCBlockInfoViewModel>)xBlockList).Where(c => c.IsSelected == true).Select(c => c.Name).FirstOrDefault();
                }
                if (yBlockList.Count == 1)
                {
                    stringY = ((SiCBlockInfoViewModel)yBlockList[0]).Name;
                }
                else
                {
                    stringY = ((SiCObservableCollection<SiCBlockInfoViewModel>)yBlockList).Where(c => c.IsSelected == true).Select(c => c.Name).FirstOrDefault();
                }
            }
            else if(xBlockList is SiCObservableCollection<SiCBlockCompanyInfoViewModel>)
            {
                if (xBlockList.Count == 1)
                {
                    stringX = ((SiCBlockCompanyInfoViewModel)xBlockList[0]).Name;
                }
                else
                {
                    // Fill both strings with the company strings which are selected
                    stringX = ((SiCObservableCollection<SiCBlockCompanyInfoViewModel>)xBlockList).Where(c => c.IsSelected == true).Select(c => c.Name).FirstOrDefault();
                }
                if (yBlockList.Count == 1)
                {
                    stringY = ((SiCBlockCompanyInfoViewModel)yBlockList[0]).Name;
                }
                else
                {
                    stringY = ((SiCObservableCollection<SiCBlockCompanyInfoViewModel>)yBlockList).Where(c => c.IsSelected == true).Select(c => c.Name).FirstOrDefault();
                }
            }
            else if(xBlockList is SiCObservableCollection<SiCMaterialProcessingViewModel>)
            {
                // For the processing mode, FirstOrDefault on an enum never gives null; with no
                // selected entry it yields the enum's default value, so the row still sorts by
                // that mode's text.
                EProcessingMode xMode;
                EProcessingMode yMode;

                if (xBlockList.Count == 1)
                {
                    xMode = ((SiCMaterialProcessingViewModel)xBlockList[0]).ProcessingMode;
                }
                else
                {
                    // Fill both modes with the processing modes which are selected
                    xMode = ((SiCObservableCollection<SiCMaterialProcessingViewModel>)xBlockList).Where(c => c.IsSelected == true).Select(c => c.ProcessingMode).FirstOrDefault();
                }
                if (yBlockList.Count == 1)
                {
                    yMode = ((SiCMaterialProcessingViewModel)yBlockList[0]).ProcessingMode;
                }
                else
                {
                    yMode = ((SiCObservableCollection<SiCMaterialProcessingViewModel>)yBlockList).Where(c => c.IsSelected == true).Select(c => c.ProcessingMode).FirstOrDefault();
                }

                // The mode name, prefixed with IDS_, forms the key passed to
                // SiCLanguageManager.TranslateString, so rows sort by the translated text rather
                // than by the enum order.
                stringX = SiCLanguageManager.TranslateString("IDS_" + xMode, "");
                stringY = SiCLanguageManager.TranslateString("IDS_" + yMode, "");
            }
            else
            {
                // Any other collection type gives two nulls, so such rows compare equal.
                return new string[2];
            }
        
            // Return the strings
            return new string[] { stringX, stringY };
        }
    }
}
