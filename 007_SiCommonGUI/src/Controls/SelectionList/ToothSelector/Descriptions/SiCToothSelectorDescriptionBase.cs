/*
 * Common data for a tooth selector description: restoration id, enabled flag and selection state,
 * plus a sort priority that every subclass must supply.
 */
using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Descriptions
{
    public abstract class SiCToothSelectorDescriptionBase
    {
        public string RestorationId
        {
            get;
            set;
        }

        public bool IsEnabled
        {
            get;
            set;
        }

        public SiEToothSelectionState ToothSelectionState
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("[ SiCToothSelectorDescriptionBase: RestorationId: {0}, IsEnabled: {1} ]", RestorationId, IsEnabled);
        }

        /// <summary>
        /// Each subclass shown returns a fixed number: 5 for a single tooth and 8 for a span.
        /// </summary>
        public abstract int SortPriority {get;}
    }
}
