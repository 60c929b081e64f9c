/*
 * Declares an abstract view-model base adding only a protected empty constructor.
 */
using System.Runtime.CompilerServices;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel
{
    public abstract class SiCViewModelBase : SiCNotificationBase
    {
        protected SiCViewModelBase()
        {
        }
    }
}
