/*
 * Provides a base view model for a dialog window. Init stores the window, registers command
 * bindings and hooks the window's Unloaded event, which unregisters them. Update stores the dialog
 * info, lets subclasses react through UpdateItemInfo, then forwards the info to the dialog content
 * when that content's data context is a SiIMessageDataContainer<SiSDialogInfo>.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel;
using FenraNo.Collection;
using FenraNo.CustomControls;
using FenraNo.Manager;
using System.Windows;
namespace SiCommonGUI.Controls
{
    public class SiCDialogConfiguration : SiICommandViewModel
    {
        public SiSDialogInfo ItemInfo { get; private set; }

        public SiCDialogWindow Parent { get; private set; }

        public virtual void Init(SiCDialogWindow parent)
        {
            Parent = parent;
            RegisterCommandBindings(parent);
            Parent.Unloaded += OnParentUnloaded;
        }

        private void OnParentUnloaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself first, so the unregistering runs once per subscription.
            Parent.Unloaded -= OnParentUnloaded;
            UnregisterCommandBindings(Parent);
        }

        private void OnParentLoaded(object sender, RoutedEventArgs e)
        {
            Parent.Loaded -= OnParentLoaded;
            Parent.Unloaded += OnParentUnloaded;
            RegisterCommandBindings(Parent);
        }

        public virtual void RegisterCommandBindings(UIElement sender)
        {
        }

        public virtual void UnregisterCommandBindings(UIElement sender)
        {
        }

        /// <summary>
        /// Parent must already be set by Init; otherwise reading Parent.Dialog throws
        /// NullReferenceException.
        /// </summary>
        public virtual void Update(SiSDialogInfo info)
        {
            ItemInfo = info;
            UpdateItemInfo();
            SiCDialogContent dialogContent = Parent.Dialog;
            if (dialogContent != null)
            {
                SiIMessageDataContainer<SiSDialogInfo> dialogData = dialogContent.DataContext as SiIMessageDataContainer<SiSDialogInfo>;
                if (dialogData != null)
                {
                    dialogData.Update(info);
                }
            }
        }

        public virtual void UpdateItemInfo()
        {
        }
    }
}
