/*
 * Builds legend item models from list infos and looks up the existing model for an info with a
 * comparer given at construction. Each item is initialized from the info's runtime type, and a
 * print flag is read from the first item's data.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;
using FenraNo.SelectionList;
using System.Collections.Generic;


namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCLegendModel<T> : SiCSelectionListModel<T> where T : SiSListItemInfoBase
    {
        public CompareInfoAndModel CurrentComparer
        {
            get;
            private set;
        }

        public virtual bool AutoPrint
        {
            get
            {
                bool result = false;

                // False unless items exist, the first item's Data is not null and it holds an
                // "AutoPrint" entry; later items are never looked at.
                if (Items != null && Items.Count > 0)
                {
                    IDictionary<string, object> data = (Items[0] as SiCSelectionListItemAutoModel).Data;

                    if (data != null && data.ContainsKey("AutoPrint"))
                    {
                        result = (bool)data["AutoPrint"];
                    }
                } 

                return result;
            }
        }


        public SiCLegendModel(CompareInfoAndModel currentComparer)
        {
            CurrentComparer = currentComparer;
        }

        protected override SiISelectionListItem CreateItemModel(T info)
        {
            SiCSelectionListItemAutoModel result = new SiCSelectionListItemAutoModel(null);
            result.Initialize(info.GetType());
            return result;
        }

        protected override SiISelectionListItem GetItemModel(T info)
        {
            SiISelectionListItem item = null;

            if (CurrentComparer != null)
            {
                // There is no break, so when several models match, the last one in Items wins; a
                // null comparer yields null.
                foreach (SiCSelectionListItemAutoModel itemModel in Items)
                {
                    if (CurrentComparer(info, itemModel))
                    {
                        item = itemModel;
                    }
                }
            }

            return item;
        }
    }
}
