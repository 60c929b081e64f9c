/*
 * Describes a span of teeth from Start to Stop that shares one restoration type. Its text form
 * puts the base text on its own line above the span's fields.
 */
using System;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Descriptions
{
    public class SiCToothSelectorMultiToothDescription : SiCToothSelectorDescriptionBase
    {
        public int Start
        {
            get;
            set;
        }

        public int Stop
        {
            get;
            set;
        }

        public SiEToothRestorationType ToothRestorationType
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("[ {2}{3}[ SiCToothSelectorBarDescription: Start: {0}, Stop: {1}, ToothRestorationType:{4}, ToothSelectionState{5} ] ]", Start, Stop, base.ToString(), Environment.NewLine, ToothRestorationType, ToothSelectionState);
        }

        /// <summary>
        /// Fixed at 8 for every span, compared with 5 for a single-tooth description.
        /// </summary>
        public override int SortPriority
        {
            get
            {
                return 8;
            }
        }
    }
}
