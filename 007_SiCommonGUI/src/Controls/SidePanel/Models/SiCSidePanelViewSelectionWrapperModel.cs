/*
 * Wraps a single SiCSidePanelViewSelection control so it can be shown through a list-style
 * binding. The control is exposed directly and also as the sole element of a collection behind a
 * CollectionViewSource.
 */
using System.Collections.ObjectModel;

using SiCommonGUI.Controls.SidePanel.Controls;

namespace SiCommonGUI.Controls.SidePanel.Models
{
    public class SiCSidePanelViewSelectionWrapperModel
    {
        #region Private Fields

        public SiCSidePanelViewSelection ViewSelectionControl
        {
            get { return viewSelectionControl; }
        }

        public System.Windows.Data.CollectionViewSource ItemsView
        {
            get
            {
                // Source is bound lazily on first read. The collection only ever holds the one
                // control added in the constructor, so the view always shows exactly that control.
                if (itemsView.Source == null)
                {
                    itemsView.Source = viewSelection;
                }
                return itemsView;
            }
        }

        private readonly SiCSidePanelViewSelection viewSelectionControl = new SiCSidePanelViewSelection();
        private readonly ObservableCollection<SiCSidePanelViewSelection> viewSelection = new ObservableCollection<SiCSidePanelViewSelection>();
        private readonly System.Windows.Data.CollectionViewSource itemsView = new System.Windows.Data.CollectionViewSource();
        #endregion Private Fields

        #region Public Constructors

        public SiCSidePanelViewSelectionWrapperModel()
        {
            viewSelection.Add(viewSelectionControl);
        }
        #endregion Public Constructors
    }
}
