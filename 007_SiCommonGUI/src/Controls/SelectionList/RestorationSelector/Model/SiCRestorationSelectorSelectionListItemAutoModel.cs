/*
 * Selection-list item model for restoration elements. It orders items by their tooth and bridge
 * data and element layer, and it adjusts incoming selector info before handing it to the base
 * Update.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;
using System;
using System.Collections.Generic;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Model
{
    class SiCRestorationSelectorSelectionListItemAutoModel : SiCSelectionListItemAutoModel, IComparable
    {
        private readonly SiCSmartiesComparer comparer = new SiCSmartiesComparer();

        public SiCRestorationSelectorSelectionListItemAutoModel()
            : base(null)
        {
        }

        /// <summary>
        /// Orders two models by a combined key, LastBridgeToothNumber times 100 plus ToothNumber,
        /// and then by ElementLayer; differing keys go to SiCSmartiesComparer. For a bridge end of
        /// 15 and a tooth of 14 the key is 1514. The argument must be a
        /// SiCSelectionListItemAutoModel whose Data holds these int entries, or the casts throw.
        /// </summary>
        public int CompareTo(object obj)
        {
            // A negative ToothNumber on either side makes the pair compare equal, whatever the
            // other keys hold.
            if ((int)Data["ToothNumber"] < 0 || (int)((SiCSelectionListItemAutoModel)obj).Data["ToothNumber"] < 0)
            {
                // Donor is being inspected, return 0
                return 0;
            }

            int leftBridgeToothNumber = (int)Data["LastBridgeToothNumber"] * 100 + (int)Data["ToothNumber"];
            int rightBridgeToothNumber = (int)((SiCSelectionListItemAutoModel)obj).Data["LastBridgeToothNumber"] * 100 + (int)((SiCSelectionListItemAutoModel)obj).Data["ToothNumber"];

            if (leftBridgeToothNumber == rightBridgeToothNumber)
            {
                int leftLayer = (int)Data["ElementLayer"];
                int rightLayer = (int)((SiCSelectionListItemAutoModel)obj).Data["ElementLayer"];

                // When the keys are equal, the lower layer sorts first. Equal layers return 0.
                if (leftLayer == rightLayer)
                {
                    return 0;
                }
                else if (leftLayer < rightLayer)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            return comparer.Compare(leftBridgeToothNumber, rightBridgeToothNumber);
        }

        protected override void Update(object info)
        {
            VelleVan.Consts.SiSRestorationElementSelectorInfo newInfo = info as VelleVan.Consts.SiSRestorationElementSelectorInfo;
            if (newInfo != null)
            {
                // An unknown restoration type with a known blank type is set to AutoDetect. This
                // changes the passed info object itself, because newInfo is the same reference.
                if (newInfo.m_eType == EInterfaceRestorationType.Unknown && newInfo.m_eBlankType != EBlankType.Unknown)
                {
                    newInfo.m_eType = EInterfaceRestorationType.AutoDetect;
                }
            }
            // Info of any other type reaches the base as null because of the as cast.
            base.Update(newInfo);
        }
    }
}
