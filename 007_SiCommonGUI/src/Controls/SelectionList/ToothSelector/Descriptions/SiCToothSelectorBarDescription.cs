/*
 * Describes a bar spanning a start and a stop tooth number; its SortPriority of 11 makes
 * ApplyDescriptions handle bars after connectors and attachments, and ToString puts the base text
 * first.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Descriptions
{
    using System;

    public class SiCToothSelectorBarDescription : SiCToothSelectorDescriptionBase
    {
        public override string ToString()
        {
            return string.Format("[ {2}{3}[ SiCToothSelectorBarDescription: Start: {0}, Stop: {1} ] ]", 
                this.Start, this.Stop, base.ToString(), Environment.NewLine);
        }

        // Properties
        public int Start { get; set; }

        public int Stop { get; set; }

        public override int SortPriority
        {
            get
            {
                return 11;
            }
        }
    }
}
