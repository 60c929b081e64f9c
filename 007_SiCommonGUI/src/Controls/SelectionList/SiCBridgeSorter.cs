using System.Collections.Generic;
using FenraNo.CustomControls.ToothSelector.Comparer;
using SiCommonGUI.Controls.SelectionList.ToothSelector;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Orders the elements of a bridge by tooth in the order of SiCToothSorter; a connector comes
    /// right after the tooth it belongs to.
    /// </summary>
    public class SiCBridgeSorter : IComparer<SiCToothSelectorController.SiCRestorationElementInfo>
    {
        private readonly SiCToothSorter _toothSorter = new SiCToothSorter();

        public bool IsMultiQuadrant
        {
            get { return _toothSorter.IsMultiQuadrant; }
            set { _toothSorter.IsMultiQuadrant = value; }
        }

        public int Compare(SiCToothSelectorController.SiCRestorationElementInfo x, SiCToothSelectorController.SiCRestorationElementInfo y)
        {
            int result = _toothSorter.Compare(x.ToothNumber, y.ToothNumber);
            if (result != 0)
            {
                return result;
            }
            return x.IsConnector.CompareTo(y.IsConnector);
        }
    }
}
