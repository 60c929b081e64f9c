/*
 * Describes an attachment between a start and a stop tooth number; ApplyDescriptions sorts by
 * SortPriority, putting this kind (10) after connectors (9) and before bars (11).
 */
using System;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Descriptions
{
    public class SiCToothSelectorAttachmentDescription : SiCToothSelectorDescriptionBase
    {
        public int Start { get; set; }
        public int Stop { get; set; }

        public override string ToString()
        {
            return string.Format("[ {2}{3}[ SiCToothSelectorAttachmentDescription: Start: {0}, Stop: {1} ] ]", 
                Start, Stop, base.ToString(), Environment.NewLine);
        }

        public override int SortPriority
        {
            get
            {
                return 10;
            }
        }
    }
}
