using VelleVan.Consts;
using FenraNo.Manager;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Model
{
    /// <summary>
    /// Legend control whose items are view models of type TViewModel, matched to the infos by the
    /// typed comparer of the subclass.
    /// </summary>
    public abstract class SiCLegendControl<T, TData, TViewModel> : SiCommonGUI.Controls.SelectionList.SiCLegendControl<T, TData>
        where T : SiSListItemInfoBase
        where TViewModel : class, SiISelectionListItem, new()
    {
        protected abstract bool CompareInfoAndModel(T info, TViewModel viewModel);

        /// <summary>
        /// The typed comparer, for an info of type T and an item of type TViewModel.
        /// </summary>
        protected sealed override bool CompareInfoAndModel(SiSListItemInfoBase info, SiCSelectionListItemAutoModel autoModel)
        {
            return info is T && autoModel is TViewModel && CompareInfoAndModel((T)info, autoModel as TViewModel);
        }

        protected override SiCommonGUI.Controls.SelectionList.SiCLegendModel<T> CreateLegendModel()
        {
            return new SiCLegendModel<T, TViewModel>(this.CompareInfoAndModel);
        }

        /// <summary>
        /// Liefert den Text für den angegebenen Bearbeitungsmodus (lokalisiert).
        /// </summary>
        protected string GetProcessingModeTypeText(SiCAMManagedStructures.SiEProcessingMode mode)
        {
            // The resource key is "IDS_" plus the enum member name, as in GetStateText.
            return SiCLanguageManager.TranslateString(string.Format("{0}{1}", "IDS_", mode), "");
        }
    }
}
