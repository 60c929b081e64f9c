using System.ComponentModel;
using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Model
{
    /// <summary>
    /// Legend list built from view models of type TViewModel; an existing item is matched to an
    /// info through the comparer.
    /// </summary>
    public class SiCLegendModel<T, TViewModel> : SiCommonGUI.Controls.SelectionList.SiCLegendModel<T>
        where T : SiSListItemInfoBase
        where TViewModel : class, SiISelectionListItem, new()
    {
        private readonly CompareInfoAndModel<T, TViewModel> _comparer;

        public SiCLegendModel(CompareInfoAndModel<T, TViewModel> comparer)
            : base(null)
        {
            _comparer = comparer;
        }

        /// <summary>
        /// The AutoPrint value of the first item; false without items or without such a value.
        /// </summary>
        public override bool AutoPrint
        {
            get { return Items.Count > 0 && TypeDescriptor.GetProperties(Items[0])["AutoPrint"]?.GetValue(Items[0]) as bool? == true; }
        }

        protected override SiISelectionListItem CreateItemModel(T info)
        {
            return new TViewModel();
        }

        protected override SiISelectionListItem GetItemModel(T info)
        {
            foreach (SiISelectionListItem item in Items)
            {
                TViewModel viewModel = item as TViewModel;
                if (viewModel != null && _comparer(info, viewModel))
                {
                    return viewModel;
                }
            }
            return null;
        }
    }
}
