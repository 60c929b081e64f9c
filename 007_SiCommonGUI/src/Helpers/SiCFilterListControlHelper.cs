using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SiCAMManagedApiBlankDB;
using SiCAMManagedStructures;
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Static helper that builds filter dictionaries keyed by material class group colour, with
    /// values laid out as { translated name, IsSelected, IsPrintingMaterial }.
    /// </summary>
    public class SiCFilterListControlHelper
    {
        #region private properties
        /// <summary>
        /// One wrapper instance is shared by all static members, for both the sort tables and the
        /// printing material names.
        /// </summary>
        private static SiCAMBlankDataBaseWrapper _blankDBWrapper = new SiCAMBlankDataBaseWrapper();
        /// <summary>
        /// Both sort tables stay null until the first expansion fills them, and are then reused for
        /// the rest of the process.
        /// </summary>
        private static Dictionary<uint, uint> _machiningColorToSortPriorityDictionary = null;
        private static Dictionary<uint, uint> _printingColorToSortPriorityDictionary = null;
        #endregion

        #region private methods
        private static void FillMachiningColorToSortPriorityDictionary()
        {
            _machiningColorToSortPriorityDictionary = new Dictionary<uint, uint>();
            List<SiEDeviceGroupType> machiningDeviceGroupTypes = new List<SiEDeviceGroupType>() 
            { 
                SiEDeviceGroupType.MillAndTurn,
                SiEDeviceGroupType.HybridBlock,
                SiEDeviceGroupType.Mill
            };
            // The printing flag is checked again below, so the table holds only machining classes
            // even if the query returns others.
            List<SiSCAMMaterialClass> machiningMaterialClassCollection = _blankDBWrapper.GetMaterialClassCollection(machiningDeviceGroupTypes);
            uint nextSortPriority = 0;
            foreach (SiSCAMMaterialClass machiningMaterialClass in machiningMaterialClassCollection)
            {
                if (!machiningMaterialClass.IsPrintingMaterial)
                {
                    // The priority is the position among the kept classes only. For example, with
                    // classes A, printing B and C, A gets 0 and C gets 1. Add throws if two kept
                    // classes share a colour.
                    _machiningColorToSortPriorityDictionary.Add(machiningMaterialClass.ColorRGBA, nextSortPriority++);
                }
            }
        }

        private static void FillPrintingColorToSortPriorityDictionary()
        {
            _printingColorToSortPriorityDictionary = new Dictionary<uint, uint>();
            List<SiEDeviceGroupType> printingDeviceGroupTypes = new List<SiEDeviceGroupType>()
            { 
                SiEDeviceGroupType.Additive
            };
            List<SiSCAMMaterialClass> printingMaterialClassCollection = _blankDBWrapper.GetMaterialClassCollection(printingDeviceGroupTypes);
            uint nextSortPriority = 0;
            foreach (SiSCAMMaterialClass printingMaterialClass in printingMaterialClassCollection)
            {
                if (printingMaterialClass.IsPrintingMaterial)
                {
                    _printingColorToSortPriorityDictionary.Add(printingMaterialClass.ColorRGBA, nextSortPriority++);
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Creates a new Filter dictionary containing all items of the old filter with their IsSelected bool and all given added SiIMaterialClassFilterData whose color isnt part of the filter yet.
        /// Newly added filter items will be set to selected. Undefined materials will be skipped.
        /// A new sorted dictionary will be returned.
        /// The sorting will first place all machining materials sorted in the order of the material classes of the blank database. 
        /// After that the printing materials will follow, sorted the same way. 
        /// Materials with colors unknown to the blank database will be placed at the end of their group.
        /// </summary>
        /// <param name="oldFilter">Represents the old filter containing all already contained items in the filter with its corresponding IsSelected flag.</param>
        /// <param name="addedData">Represents the data which is to be added to the filter. Data whose color is already part of the filter will be skipped.</param>
        /// <returns>A new dictionary with all contained and added materials.</returns>
        public static Dictionary<uint, ObservableCollection<object>> GetNewExpandedMaterialClassFilter(Dictionary<uint, ObservableCollection<object>> oldFilter, IEnumerable<SiIMaterialClassFilterData> addedData)
        {
            List<KeyValuePair<uint, ObservableCollection<object>>> machiningExpandedFilterList = new List<KeyValuePair<uint, ObservableCollection<object>>>();
            List<KeyValuePair<uint, ObservableCollection<object>>> printingExpandedFilterList = new List<KeyValuePair<uint, ObservableCollection<object>>>();
            if (oldFilter != null && oldFilter.Count > 0)
            {
                foreach (KeyValuePair<uint, ObservableCollection<object>> oldPair in oldFilter)
                {
                    // Index 2 holds IsPrintingMaterial and must be a boxed bool. Any other value
                    // makes the cast throw.
                    bool oldIsPrintingMaterial = (bool)oldPair.Value[2];
                    // The value collection is passed on as the same object, so its selection state
                    // at index 1 carries over and is shared with oldFilter.
                    KeyValuePair<uint, ObservableCollection<object>> newPair = new KeyValuePair<uint, ObservableCollection<object>>(oldPair.Key, oldPair.Value);
                    if (oldIsPrintingMaterial)
                    {
                        printingExpandedFilterList.Add(newPair);
                    }
                    else
                    {
                        machiningExpandedFilterList.Add(newPair);
                    }
                }
            }
            // addedData must not be null, because foreach throws on it, unlike oldFilter.
            foreach (SiIMaterialClassFilterData addedMaterialData in addedData)
            {
                if (!addedMaterialData.GetIsUndefinedMaterial())
                {
                    bool addedIsPrintingMaterial = addedMaterialData.GetIsPrintingMaterial();
                    uint addedMaterialID = addedMaterialData.GetMaterialID();
                    uint addedMaterialClassGroupMPColorRGB = addedMaterialData.GetMaterialClassGroupMPColorRGB();
                    if (addedIsPrintingMaterial)
                    {
                        // Duplicates are only checked within the printing group. A colour that is
                        // already in the machining list is still added here.
                        if (!printingExpandedFilterList.Any(pair => (pair.Key == addedMaterialClassGroupMPColorRGB)))
                        {
                            string translatedText = GetTranslatedMaterialClassFilterText(addedMaterialID, addedMaterialClassGroupMPColorRGB, addedIsPrintingMaterial);
                            uint newKey = addedMaterialClassGroupMPColorRGB;
                            // New entries start selected.
                            ObservableCollection<object> newValue = new ObservableCollection<object>() { translatedText, true, addedIsPrintingMaterial };
                            KeyValuePair<uint, ObservableCollection<object>> newPair = new KeyValuePair<uint, ObservableCollection<object>>(newKey, newValue);
                            printingExpandedFilterList.Add(newPair);
                        }
                    }
                    else
                    {
                        if (!machiningExpandedFilterList.Any(pair => (pair.Key == addedMaterialClassGroupMPColorRGB)))
                        {
                            string translatedText = GetTranslatedMaterialClassFilterText(addedMaterialID, addedMaterialClassGroupMPColorRGB, addedIsPrintingMaterial);
                            uint newKey = addedMaterialClassGroupMPColorRGB;
                            ObservableCollection<object> newValue = new ObservableCollection<object>() { translatedText, true, addedIsPrintingMaterial };
                            KeyValuePair<uint, ObservableCollection<object>> newPair = new KeyValuePair<uint, ObservableCollection<object>>(newKey, newValue);
                            machiningExpandedFilterList.Add(newPair);
                        }
                    }
                }
            }
            // The tables are built lazily on the first call rather than when the type is loaded.
            if (_machiningColorToSortPriorityDictionary == null)
            {
                FillMachiningColorToSortPriorityDictionary();
            }
            if (_printingColorToSortPriorityDictionary == null)
            {
                FillPrintingColorToSortPriorityDictionary();
            }
            uint fallBackSortPriority = uint.MaxValue;
            machiningExpandedFilterList = machiningExpandedFilterList.OrderBy(pair =>
            {
                uint color = pair.Key;
                uint sortPriority;
                bool isSortPriorityValid = _machiningColorToSortPriorityDictionary.TryGetValue(color, out sortPriority);
                if (!isSortPriorityValid)
                {
                    // Unknown colours count down from uint.MaxValue, so they sort after every
                    // known priority. Keys are taken in list order, so the first unknown gets
                    // 4294967295 and the second gets 4294967294, which puts later unknown entries
                    // ahead of earlier ones.
                    return fallBackSortPriority--;
                }
                return sortPriority;
            }).ToList();
            // The counter is reset so that the printing group's unknown colours also start at the
            // top of the range.
            fallBackSortPriority = uint.MaxValue;
            printingExpandedFilterList = printingExpandedFilterList.OrderBy(pair =>
            {
                uint color = pair.Key;
                uint sortPriority;
                bool isSortPriorityValid = _printingColorToSortPriorityDictionary.TryGetValue(color, out sortPriority);
                if (!isSortPriorityValid)
                {
                    return fallBackSortPriority--;
                }
                return sortPriority;
            }).ToList();
            // Machining entries are inserted before printing entries. ToDictionary throws if the
            // same colour appears in both groups.
            Dictionary<uint, ObservableCollection<object>> sortedFilter = machiningExpandedFilterList.Concat(printingExpandedFilterList).ToDictionary(pair => pair.Key, pair => pair.Value);
            return sortedFilter;
        }

        /// <summary>
        /// Creates a new Filter dictionary containing all items of the old filter with their IsSelected bool.
        /// All given removed SiIMaterialClassFilterData, whose color isnt used by the remainingDataCollection, will be removed from the filter. Undefined materials will be ignored.
        /// </summary>
        /// <param name="oldFilter">Represents the old filter containing all already contained items in the filter with its corresponding IsSelected flag.</param>
        /// <param name="remainingDataCollection">Represents the data which remains in the filter. Colors used by it will not be removed.</param>
        /// <param name="removedDataCollection">Represents the data which is to be removed from the filter. This data will only be removed if its color isnt part of materials of the remainingDataCollection.</param>
        /// <returns>A new dictionary with all remaining materials.</returns>
        public static Dictionary<uint, ObservableCollection<object>> GetNewReducedMaterialClassFilter(Dictionary<uint, ObservableCollection<object>> oldFilter, IEnumerable<SiIMaterialClassFilterData> remainingDataCollection, IEnumerable<SiIMaterialClassFilterData> removedDataCollection)
        {
            // A fresh dictionary is used so that removals leave oldFilter untouched, although the
            // value collections are still shared.
            Dictionary<uint, ObservableCollection<object>> reducedMaterialClassFilter = new Dictionary<uint, ObservableCollection<object>>();
            if (oldFilter != null && oldFilter.Count > 0)
            {
                foreach (KeyValuePair<uint, ObservableCollection<object>> pair in oldFilter)
                {
                    reducedMaterialClassFilter.Add(pair.Key, pair.Value);
                }
            }
            foreach (SiIMaterialClassFilterData removedData in removedDataCollection)
            {
                if (!removedData.GetIsUndefinedMaterial())
                {
                    // A colour stays in the filter as long as any remaining item, defined or not,
                    // still uses it.
                    if (!remainingDataCollection.Any(data => (data.GetMaterialClassGroupMPColorRGB() == removedData.GetMaterialClassGroupMPColorRGB())))
                    {
                        // Removing a colour that is not in the filter does nothing.
                        reducedMaterialClassFilter.Remove(removedData.GetMaterialClassGroupMPColorRGB());
                    }
                }
            }
            return reducedMaterialClassFilter;
        }

        /// <summary>
        /// Retrieves the translated filter item name from the given ID, Color and IsPrintingMaterial bool.
        /// </summary>
        /// <param name="materialID">The material ID, which determines the name of a printing material.</param>
        /// <param name="materialClassGroupMPColorRGB">The MPColorRGB, which determines the name of a machining material, returning a empty string in case the color is none of the known MPColors.</param>
        /// <param name="isPrintingMaterial">Determines if the material is a printing or machining material.</param>
        /// <returns>The translated name of the material.</returns>
        public static string GetTranslatedMaterialClassFilterText(uint materialID, uint materialClassGroupMPColorRGB, bool isPrintingMaterial)
        {
            string translatedText = string.Empty;
            if (isPrintingMaterial)
            {
                string description;
                uint colorRGBA, preferredBinderJetInteriorColorRGBA;
                string cADDescription;
                bool isStandardMaterial, bindingCompatibilityBJ;
                bool success = _blankDBWrapper.GetMaterialDescription(materialID, out description, out colorRGBA, out preferredBinderJetInteriorColorRGBA, out cADDescription, out isStandardMaterial, out bindingCompatibilityBJ);
                translatedText = description;
            }
            else
            {
                SiEMaterialClassMPGroupColor materialClassMPGroupColor;
                // Only these exact colour values map to a group. Any other colour returns an empty
                // string.
                switch (materialClassGroupMPColorRGB)
                {
                    // A colour of 0 maps to Undefined, which is still translated, unlike None.
                    case 0:
                        materialClassMPGroupColor = SiEMaterialClassMPGroupColor.Undefined;
                        break;
                    case 15380239:
                        materialClassMPGroupColor = SiEMaterialClassMPGroupColor.Machinables;
                        break;
                    case 6316123:
                        materialClassMPGroupColor = SiEMaterialClassMPGroupColor.Foams;
                        break;
                    case 10688282:
                        materialClassMPGroupColor = SiEMaterialClassMPGroupColor.Polymers;
                        break;
                    case 16777215:
                        materialClassMPGroupColor = SiEMaterialClassMPGroupColor.Metals;
                        break;
                    case 6396219:
                        materialClassMPGroupColor = SiEMaterialClassMPGroupColor.Casting;
                        break;
                    case 1316436:
                        materialClassMPGroupColor = SiEMaterialClassMPGroupColor.Wax;
                        break;
                    case 65280:
                        materialClassMPGroupColor = SiEMaterialClassMPGroupColor.Printing;
                        break;
                    default:
                        materialClassMPGroupColor = SiEMaterialClassMPGroupColor.None;
                        break;
                }
                if (materialClassMPGroupColor != SiEMaterialClassMPGroupColor.None)
                {
                    // The resource key is built from the enum name, for example Wax gives
                    // "IDS_Wax". Renaming an enum member therefore changes the key that is looked
                    // up.
                    translatedText = SiCLanguageManager.TranslateString("IDS_" + materialClassMPGroupColor.ToString(), "");
                }
            }
            return translatedText;
        }
        #endregion
    }
}
