using VelleVan.Consts;
using System.Windows;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Basisobjekt zum Konfigurieren der Dialoginhalte.
    /// </summary>
    public class SiCDialogConfiguration : ViewModel.SiICommandViewModel
    {
        /// <summary>
        /// Liefert die angebundenen Optionen im Originalformat
        /// </summary>
        public SiSDialogInfo ItemInfo { get; private set; }

        /// <summary>
        /// Referenz auf das übergeordnete Element
        /// </summary>
        public SiCDialogWindow Parent { get; private set; }

        /// <summary>
        /// Initialisiert das Objekt
        /// </summary>
        /// <param name="parent">Das übergeordnete Element.</param>
        public virtual void Init(SiCDialogWindow parent)
        {
            // Update dereferences Parent, so Init must run before the first Update.
            Parent = parent;

            // Bindings go on the parent window, not on this object, and are undone on its
            // Unloaded.
            RegisterCommandBindings(parent);

            // Register eventhandler to swap loaded and unloaded event
            Parent.Unloaded += new RoutedEventHandler(OnParentUnloaded);
        }

        /// <summary>
        /// Eventhandler, der auf das Unloaded-Event gesetzt wird, sobald 'parent' geladen wurde.
        /// </summary>
        private void OnParentUnloaded(object sender, RoutedEventArgs e)
        {
            // Removing with a fresh delegate works because delegates compare by target and method.
            // The handler detaches itself, so bindings are removed once per unload.
            Parent.Unloaded -= new RoutedEventHandler(OnParentUnloaded);
            UnregisterCommandBindings(Parent);
            Parent.Loaded += new RoutedEventHandler(OnParentLoaded);
        }

        /// <summary>
        /// Eventhandler, der auf das Loaded-Event gesetzt wird, sobald 'parent' nicht geladen ist.
        /// </summary>
        private void OnParentLoaded(object sender, RoutedEventArgs e)
        {
            Parent.Loaded -= new RoutedEventHandler(OnParentLoaded);

            Parent.Unloaded += new RoutedEventHandler(OnParentUnloaded);
            RegisterCommandBindings(Parent);
        }

        /// <summary>
        /// Binden der einzelnen Commands an 'sender'.
        /// </summary>
        public virtual void RegisterCommandBindings(UIElement sender)
        {
        }

        /// <summary>
        /// Entbinden der einzelnen Commands von 'sender'.
        /// </summary>
        public virtual void UnregisterCommandBindings(UIElement sender)
        {
        }

        /// <summary>
        /// Aktualisieren des gesamten Dialog-Konfig-Objekts
        /// </summary>
        public virtual void Update(SiSDialogInfo info)
        {
            // ItemInfo is set before UpdateItemInfo so that overrides read the new info.
            ItemInfo = info;

            UpdateItemInfo();

            // Only a dialog whose DataContext implements SiIMessageDataContainer<SiSDialogInfo>
            // receives the info. A null Dialog or any other view model is skipped.
            var dialogContent = Parent.Dialog;
            if (dialogContent != null)
            {
                var viewModel = dialogContent.DataContext as ViewModel.SiIMessageDataContainer<SiSDialogInfo>;
                if (viewModel != null)
                {
                    viewModel.Update(info);
                }
            }
        }

        /// <summary>
        /// Ist für den Verschiebevorgang notwendig, wenn 'Parent' noch ungeladen ist.
        /// </summary>
        public virtual void UpdateItemInfo()
        {
        }
    }
}
