/*
 * Gives restoration-element view models an ordering and groups them for WPF list views. The
 * comparable view model rewrites an undefined restoration type before handing an update to its
 * base. It orders items by a key built from the last bridge tooth number and the tooth number, and
 * breaks ties by element layer. The two group descriptions build a group name as text from the
 * same two numbers, so items that share both numbers land in one group. Any other item gets an
 * empty name.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.CustomControls.ToothSelector.Comparer;
using System;
using System.ComponentModel;
using System.Windows;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Model
{
    internal class SiCRestorationElementSelectorInfoComparableViewModel :
        SiCRestorationElementSelectorInfoViewModel, IComparable
    {
        /// <summary>
        /// Decides the order only when the two sort keys differ; equal keys are settled by layer.
        /// </summary>
        private readonly SiCSmartiesComparer comparer = new SiCSmartiesComparer();

        protected override void OnUpdate(SiSRestorationElementSelectorInfo updateInfo)
        {
            // The rewrite applies only when the incoming type is undefined and the blank type is
            // not -1. It changes the passed object itself, so the base update and the caller both
            // see the new type.
            if (updateInfo != null && updateInfo.m_eType == EInterfaceRestorationType.ERT_UNDEFINED &&
                updateInfo.m_eBlankType != (EBlankType) (-1))
            {
                updateInfo.m_eType = (EInterfaceRestorationType) (-2);
            }
            
            base.OnUpdate(updateInfo);
        }

        public SiCRestorationElementSelectorInfoComparableViewModel()
        {
            RestorationTypeDesignModeCombination = (SiERestorationTypeDesignModeCombination)(-1);
        }
        
        public int CompareTo(object obj)
        {
            
            var compareToData = obj as SiCRestorationElementSelectorInfoViewModel;
            // A null argument or one of another type makes this item sort after it.
            if (compareToData == null)
            {
                return 1;
            }

            // A negative tooth number on either side makes the pair compare equal, so such items
            // get no defined place among the others.
            if (ToothNumber < 0 || compareToData.ToothNumber < 0)
            {
                return 0;
            }
            
            // Example: last bridge tooth 14 and tooth 12 give 1412, and a single tooth 12 with
            // last bridge 0 gives 12. Keys stay distinct only while tooth numbers are below 100.
            var sortKey = LastBridgeToothNumber * 100 + ToothNumber;
            var otherSortKey = compareToData.LastBridgeToothNumber * 100 +
                         compareToData.ToothNumber;

            // On the same key, the lower layer sorts first. Two equal layers compare as equal.
            if (sortKey == otherSortKey)
            {
                // The layers are cast to int, so the order follows the enum's numeric values.
                var restLayer1 = (int) ElementLayer;
                var restLayer2 = (int) compareToData.ElementLayer;
                // see which is greater
                return restLayer1.CompareTo(restLayer2);
            }

            return comparer.Compare(sortKey, otherSortKey);
        }
    }
    
    internal class SiCMultiLayerDefinitionGroupDescription : GroupDescription
    {
        public override object GroupNameFromItem(object item, int level,
            System.Globalization.CultureInfo culture)
        {
            // if its not item which has to be grouped just do not show it
            if (!(item is SiCRestorationElementSelectorInfoViewModel))
            {
                return string.Empty;
            }
            
            var restInfo = item as SiCRestorationElementSelectorInfoViewModel;
            if (restInfo != null)
            {
                // Tooth numbers of zero or below give the tooth number alone. Otherwise both
                // numbers are joined as text, so tooth 12 with last bridge 14 gives "1214".
                return restInfo.ToothNumber <= 0 ? 
                    $"{restInfo.ToothNumber}" : 
                    $"{restInfo.ToothNumber}{restInfo.LastBridgeToothNumber}";
            }

            return string.Empty;
        }
    }
    
    internal class SiCExtendedRestorationSelectorGroupDescription : GroupDescription
    {
        public override object GroupNameFromItem(object item, int level,
            System.Globalization.CultureInfo culture)
        {
            // if its not item which has to be grouped just do not show it
            if (!(item is SiCRestorationElementSelectorInfoComparableViewModel))
            {
                return string.Empty;
            }

            var restInfo = (SiCRestorationElementSelectorInfoComparableViewModel) item;
            if (restInfo == null)
            {
                return string.Empty;
            }
            
            // Here the test is on the last bridge tooth: tooth 12 with last bridge 0 gives "12",
            // and with last bridge 14 gives "1214".
            if (restInfo.LastBridgeToothNumber <= 0)
            {
                return $"{restInfo.ToothNumber}";
            }

            return $"{restInfo.ToothNumber}{restInfo.LastBridgeToothNumber}";
        }
    }
}
