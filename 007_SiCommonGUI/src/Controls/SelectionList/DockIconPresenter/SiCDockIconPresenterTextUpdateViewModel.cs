/*
 * Raises a change notification for Description before passing each dock-icon update on to the base
 * view model's own update handling.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter
{
    public class SiCDockIconPresenterTextUpdateViewModel : SiCDockIconPresenterViewModel
    {
        protected override void OnUpdate(SiSDockIconPresenter updateInfo)
        {
            OnPropertyChanged("Description");
            base.OnUpdate(updateInfo);
        }
    }
}
