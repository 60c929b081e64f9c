/*
 * Specializes the icon presenter bar's lower scroll bar so that it always reports showing on the
 * crystal layer.
 */
using System.Windows;
using System.Windows.Controls;

using FenraNo.Base;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterBarBridgeElement : SiCIconPresenterBarLowerScrollBar
    {
        public override bool ShowOnCrystalLayer()
        {
            return true;
        }
    }
}
