using System.Windows.Controls;
using System.Windows.Threading;

namespace SiCommonGUI
{
    /// <summary>
    /// Scrollt die aktuell ausgewählt Element in den sichtbaren Bereich der ListBox.
    /// </summary>
    public class ScrollIntoViewForListBox : System.Windows.Interactivity.Behavior<ListBox>
    {
        /// <summary>
        /// OnAttached
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            // Subscribed here and removed in OnDetaching so the behavior stops reacting once
            // detached.
            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;

            // Direkt beim Attach scrollen
            var listBox = AssociatedObject;
            if (listBox is not null)
            {
                // Also covers a selection made before the behavior was attached.
                ScrollToSelected(listBox);
            }
        }

        /// <summary>
        /// Evenhandler für Änderung der Auswahl.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssociatedObject_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            if (sender is ListBox)
            {
                ScrollToSelected( (ListBox)sender );
            }
        }

        /// <summary>
        /// Ruft den sichtbaren Bereich auf das aktuell ausgewählte Element auf.
        /// </summary>
        /// <param name="listBox"></param>
        private void ScrollToSelected(ListBox listBox)
        {
            if (listBox.SelectedItem != null)
            {
                // Deferred to Loaded priority so item containers exist before scrolling.
                // UpdateLayout forces any pending layout first.
                listBox.Dispatcher.BeginInvoke(() =>
                {
                    listBox.UpdateLayout();
                    // Checked again because the selection can be cleared between queuing and
                    // running.
                    if (listBox.SelectedItem != null)
                    {
                        System.Diagnostics.Debug.WriteLine( $"scroll in {listBox.SelectedItem.ToString()}" );
                        listBox.ScrollIntoView( listBox.SelectedItem );
                    }
                }
                , DispatcherPriority.Loaded );
            }
        }

        /// <summary>
        /// OnDetaching
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
        }
    }
}
