/*
 * Keeps one dockable floating window for each open side-panel view model. It follows the manager's
 * collection of open panels, and every add, remove or reset is handled later on the dispatcher at
 * Background priority. Windows are recorded in a dictionary keyed by view model, so later removals
 * and resets can find and close them. New windows start invisible and are docked, and they become
 * opaque only in a later background pass.
 */
using ElteLix.ViewModel.SidePanel;
namespace SiCommonGUI.Views.SidePanel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    using FenraNo.CustomControls;

    using SiCommonGUI.ViewModel.SidePanel;
    using SiCommonGUI.Managers;

    using VelleVan.Consts;

    /// <summary>
    /// Interaction logic for SiCSidePanelSelectionView.xaml
    /// </summary>
    public partial class SiCSidePanelSelectionView : UserControl
    {
        private const string SidePanelsDockAreaIdentifier = "SidePanels";

        /// <summary>
        /// Holds the window created for each view model; GenerateAndShowSidePanelWindow adds to it,
        /// and both Remove and Reset take entries out of it.
        /// </summary>
        private Dictionary<SiCSidePanelViewModel, SiCSidePanelWindow> _sidePanelWindows = new Dictionary<SiCSidePanelViewModel, SiCSidePanelWindow>();

        #region Construction and Overrides
        /// <summary>
        /// Initializes a new instance of the <see cref="SiCSidePanelSelectionView"/> class.
        /// </summary>
        public SiCSidePanelSelectionView()
        {
            InitializeComponent();
        }

        /// <inheritdoc/>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Windows are created only for collection changes raised after this subscription.
            SiCSidePanelManager.Instance.OpenSidePanelsView.CollectionChanged += this.OpenSidePanelsView_CollectionChanged;
        }

        #endregion // Construction and Overrides

        #region Private Functions

        /// <summary>
        /// Called when a new SidePanelViewModel is added or removed from the SidePanelViewModel list.
        /// </summary>
        /// <param name="sender">The object that invoked the event.</param>
        /// <param name="e">The event arguments of the changed SidePanelViewModel collection.</param>
        private void OpenSidePanelsView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The work is deferred, so the collection may have changed again by the time it runs;
            // the key checks below guard against creating a window twice or closing one that is
            // missing.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (SiCSidePanelViewModel item in e.NewItems)
                    {
                        // An earlier Reset rebuild may already have created this window.
                        if (!this._sidePanelWindows.ContainsKey(item))
                        {
                            this.GenerateAndShowSidePanelWindow(item);
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (SiCSidePanelViewModel item in e.OldItems)
                    {
                        if (this._sidePanelWindows.ContainsKey(item))
                        {
                            this._sidePanelWindows[item].Close();
                            this._sidePanelWindows.Remove(item);
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    // A reset closes every known window and then builds one window for each panel
                    // now open, so the dictionary ends up matching the current view.
                    foreach (SiCSidePanelWindow sidePanelWindow in this._sidePanelWindows.Values)
                    {
                        sidePanelWindow.Close();
                    }

                    this._sidePanelWindows.Clear();

                    if (!SiCSidePanelManager.Instance.OpenSidePanelsView.IsEmpty)
                    {
                        foreach (SiCSidePanelViewModel item in SiCSidePanelManager.Instance.OpenSidePanelsView)
                        {
                            this.GenerateAndShowSidePanelWindow(item);
                        }
                    }
                }
            }));
        }

        private void GenerateAndShowSidePanelWindow(SiCSidePanelViewModel contentViewModel)
        {
            // The window starts fully transparent and is not activated, so the show-and-hide
            // sequence and the docking do not flash on screen.
            SiCSidePanelWindow newWindow = new SiCSidePanelWindow
            {
                Opacity      = 0,
                Owner        = Application.Current?.MainWindow,
                DataContext  = contentViewModel,
                Content      = contentViewModel,
                PossibleDockAreas = SidePanelsDockAreaIdentifier,
                ShowActivated = false
            };

            // Sequence for showing a window that is a dockable floating window: init, show and hide the window.
            newWindow.Show();
            newWindow.Visibility = Visibility.Hidden;

            // Dictionary.Add throws on a duplicate key, so callers must check for the key first or
            // clear the dictionary.
            this._sidePanelWindows.Add(contentViewModel, newWindow);

            // In Transil the side panel of boxes in the CEREC 3D subsystem gets a default docked offset.
            if (SiCApplicationInformationManager.Instance.ProductInfo.eProduct == EProduct.Transil && contentViewModel.SelectionTarget == SiESelectionTarget.Box && SiCSubsystemManager.Instance.CurrentSubSystem == ESubsystemMap.CEREC_3D)
            {
                // An existing valid offset is kept; only a missing or NaN offset gets the default.
                if (!newWindow.DockedOffset.HasValue || double.IsNaN(newWindow.DockedOffset.Value))
            {
                    newWindow.DockedOffset = 0.42;
                }
            }

            this.SidePanelDockArea.AddDockable(newWindow);

            // The window may be closed by a Remove or Reset before this callback runs, which is
            // why HasBeenClosed is checked before the window is made visible.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => { if (newWindow != null && !newWindow.HasBeenClosed) { newWindow.Opacity = 1; } }));
        }

        #endregion // Private Functions
    }
}
