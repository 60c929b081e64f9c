/*
 * Describes a connector between two tooth numbers and its mode, which ApplyDescriptions maps to a
 * smarty type; SortPriority 9 puts connectors first among these description kinds, and ToString
 * puts the base text first.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Descriptions
{
    using System;

    public class SiCToothSelectorConnectorDescription : SiCToothSelectorDescriptionBase
    {
        // Methods
        public override string ToString()
        {
            return string.Format("[ {3}{4}[ SiCToothSelectorConnectorDescription: Start: {0}, Stop: {1}, ConnectorMode: {2} ] ]", 
                this.Start, this.Stop, this.ConnectorMode, base.ToString(), Environment.NewLine);
        }

        // Properties

        public SiEConnectorMode ConnectorMode { get; set; }

        public int Start { get; set; }

        public int Stop { get; set; }

        public override int SortPriority
        {
            get
            {
                return 9;
            }
        }
    }
}
