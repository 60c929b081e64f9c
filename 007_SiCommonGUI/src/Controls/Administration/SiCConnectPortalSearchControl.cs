/*
 * A templated WPF search box that sends its text to the portal manager as a search action.
 * Pressing Return or clicking the search icon sends the typed text, and the clear button sends an
 * empty search. OnApplyTemplate finds the text box, icon rectangle and clear button by name in the
 * template. Loaded attaches their handlers and Unloaded detaches them. Static fields keep the last
 * sent text, its caret and whether that search was empty, so they are shared by all instances and
 * survive a template being reapplied.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using SiCommonGUI.Managers;
using SiCommonPortalInterface;

namespace SiCommonGUI.Controls.Administration
{
    public class SiCConnectPortalSearchControl : Control
    {
        /// <summary>
        /// Template parts found by name in OnApplyTemplate; each stays null if the template has no
        /// element of that name and type.
        /// </summary>
        private TextBox searchTextBox;
        private Rectangle SearchIconRect;
        private Button ClearTextButton;
        /// <summary>
        /// Last sent text and its caret, written into a newly found text box; null until the first
        /// search or clear.
        /// </summary>
        private static string searchTextAfterReapply;
        private static int caretAfterReapply;

        /// <summary>
        /// True when the last search sent was empty; starting true means empty text sends nothing
        /// until a non-empty search has been sent.
        /// </summary>
        private static Boolean wasLastTextSerachEmpty = true;

        static SiCConnectPortalSearchControl()
        {
            // Makes WPF use the default style keyed by this type, which supplies the template
            // holding the named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCConnectPortalSearchControl), new FrameworkPropertyMetadata(typeof(SiCConnectPortalSearchControl)));
        }

        public SiCConnectPortalSearchControl()
        {
            // Handlers are attached only when the text box and icon were found in the template.
            this.Loaded += (sender, args) =>
            {
                if (searchTextBox != null && SearchIconRect != null)
                {
                    searchTextBox.KeyUp += new KeyEventHandler(searchTextBox_KeyUp);
                    SearchIconRect.MouseUp += new MouseButtonEventHandler(SearchIconRect_MouseUp);
                    ClearTextButton.Click += new RoutedEventHandler(ClearTextButton_Click);
                }
            };
            this.Unloaded += (sender, args) =>
            {
                if (searchTextBox != null && SearchIconRect != null)
                {
                    // A new delegate for the same method and target counts as equal, so this
                    // removes the handler added on Loaded.
                    searchTextBox.KeyUp -= new KeyEventHandler(searchTextBox_KeyUp);
                    SearchIconRect.MouseUp -= new MouseButtonEventHandler(SearchIconRect_MouseUp);
                    ClearTextButton.Click -= new RoutedEventHandler(ClearTextButton_Click);
                }
            };
        }



        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            TextBox textBox = this.Template.FindName("PART_SearchTextBox", this) as TextBox;

            // The stored text is restored only when the template yields a different text box, so
            // reapplying with the same one keeps its current text.
            if (!Equals(textBox, this.searchTextBox))
            {
                this.searchTextBox = textBox;
                // Example: after searching "abc" with the caret at 3, a newly templated text box
                // shows "abc" with the caret at 3.
                if (searchTextAfterReapply != null)
                {
                    searchTextBox.Text = searchTextAfterReapply;
                    searchTextBox.CaretIndex = caretAfterReapply;
                }
            }

            Rectangle rect = this.Template.FindName("SearchIcon", this) as Rectangle;

            if (!Equals(rect, this.SearchIconRect))
            {
                this.SearchIconRect = rect;
            }

            Button button = this.Template.FindName("ClearButton", this) as Button;

            if (!Equals(button, this.ClearTextButton))
            {
                this.ClearTextButton = button;
            }
        }

        private void searchTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return) || e.Key.Equals(Key.Return))
            {
                // Sends when the text is non-empty, or when it is empty but the last search was
                // not. For example, erasing "abc" and pressing Return sends one empty search and
                // sets the flag, so a further Return on empty text sends nothing.
                if (!wasLastTextSerachEmpty || searchTextBox.Text != string.Empty)
                {
                    // The clear button and icon are disabled while the search is sent; nothing in
                    // this class enables them again.
                    ClearTextButton.IsEnabled = false;
                    SearchIconRect.IsEnabled = false;
                    searchTextBox.IsReadOnly = false;
                    SiCPortalManager.Instance.SendStepMenuActionWithObject(SiEPortalStepMenuItemFunction.SendTextToSearch, searchTextBox.Text);

                    searchTextAfterReapply = searchTextBox.Text;
                    caretAfterReapply = searchTextBox.CaretIndex;
                    if (searchTextBox.Text != null && !searchTextBox.Text.Equals(string.Empty))
                    {
                        wasLastTextSerachEmpty = false;
                    }
                    else
                    {
                        wasLastTextSerachEmpty = true;
                    }
                }
            }
        }

        void SearchIconRect_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same send rule and state updates as the Return key handler.
            if (!wasLastTextSerachEmpty || searchTextBox.Text != string.Empty)
            {
                ClearTextButton.IsEnabled = false;
                SearchIconRect.IsEnabled = false;
                searchTextBox.IsReadOnly = false;
                SiCPortalManager.Instance.SendStepMenuActionWithObject(SiEPortalStepMenuItemFunction.SendTextToSearch, searchTextBox.Text);

                searchTextAfterReapply = searchTextBox.Text;
                caretAfterReapply = searchTextBox.CaretIndex;
                if (searchTextBox.Text != null && !searchTextBox.Text.Equals(string.Empty))
                {
                    wasLastTextSerachEmpty = false;
                }
                else
                {
                    wasLastTextSerachEmpty = true;
                }
            }
        }

        void ClearTextButton_Click(object sender, RoutedEventArgs e)
        {
            // Sends an empty search only if the last one was non-empty. It resets the stored text
            // and caret but does not change the text box's own Text.
            if (!wasLastTextSerachEmpty)
            {
                ClearTextButton.IsEnabled = false;
                SearchIconRect.IsEnabled = false;
                searchTextBox.IsReadOnly = false;
                SiCPortalManager.Instance.SendStepMenuActionWithObject(SiEPortalStepMenuItemFunction.SendTextToSearch, String.Empty);
                searchTextAfterReapply = string.Empty;
                caretAfterReapply = 0;
                wasLastTextSerachEmpty = true;
            }
        }



        /// <summary>
        /// Clear the search text.
        /// </summary>
        public static void ClearSearchText()
        {
            // Resets only the static state, without touching any text box or sending a search; the
            // empty text shows up when a template next supplies a new text box.
            searchTextAfterReapply = string.Empty;
            wasLastTextSerachEmpty = true;
        }
    }
}
