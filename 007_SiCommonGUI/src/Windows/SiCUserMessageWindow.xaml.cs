/*
 * Shows a modal message window built around a message-box control and reports the user's answer
 * through a bubbling Result routed event. Show stores the message data and may answer at once from
 * a remembered answer saved under a hash of the message. It may also wait until a minimized owner
 * is restored before showing. On load, the stored data is handed to the control, and the control's
 * result is copied back into Data before Result is raised.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Consts;

using VelleVan;
using SiCommonGUI.Events;
using VelleVan.Consts;

namespace SiCommonGUI.Windows
{
    using System.Windows.Controls.Primitives;
    using SiCommonGUI.Controls;
    using SiCommonGUI.Managers;

    public partial class SiCUserMessageWindow : FenraNo.CustomControls.SiCModalWindow
    {
        public static readonly RoutedEvent ResultEvent = EventManager.RegisterRoutedEvent("Result", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SiCUserMessageWindow));

        public event RoutedEventHandler Result
        {
            add { AddHandler(ResultEvent, value); }
            remove { RemoveHandler(ResultEvent, value); }
        }

        /// <summary>
        /// Holds the current message; Show sets it before showing, and MessageBox_Result replaces
        /// it with the control's data, which carries the answer.
        /// </summary>
        public SiSMessageBoxData Data;

        public static readonly DependencyProperty HasProgressBarProperty = DependencyProperty.Register("HasProgressBar",
         typeof(bool),
         typeof(SiCUserMessageWindow),
         new FrameworkPropertyMetadata(false, OnHasProgressBarChanged));


        public bool HasProgressBar
        {
            get { return (bool)GetValue(HasProgressBarProperty); }
            set { SetValue(HasProgressBarProperty, value); }
        }

        public static void OnHasProgressBarChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var win = sender as SiCUserMessageWindow;
            if (win != null) {
                if (win.HasProgressBar) {
                    win.MessageBox.ProgressBarVisibility = Visibility.Visible;
                } else {
                    win.MessageBox.ProgressBarVisibility = Visibility.Collapsed;
                }
            }
        }

        public SiCUserMessageWindow()
        {
            // The window is set as its own DataContext before InitializeComponent, so bindings in
            // the markup resolve against the window.
            this.DataContext = this;
            InitializeComponent();
        }

        public SiCUserMessageWindow(bool bReinitMessageBox)
        {
            this.DataContext = this;
            InitializeComponent();
            // This is set after InitializeComponent because the MessageBox element is created
            // there.
            MessageBox.CanDoReInit = bReinitMessageBox;
        }

        public void Show(SiSMessageBoxData data)
        {
            Data = data;
            // Remembered answers are looked up only when the remember-answer flag is set.
            if ((data.eFlags & EMessageBoxFlags.FlagsRememberAnswer) == EMessageBoxFlags.FlagsRememberAnswer)
            {
                // The default returned for a missing key is compared with the result, so only a
                // stored value that differs from it counts as a remembered answer.
                int iDef = 32000;
                int iResult = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers, GenerateRememberKey(data), iDef, false);
                if (iResult != iDef)
                {
                    // With a remembered answer, Result is raised and the window is never shown.
                    Data.eResult = (EMessageBoxResult) iResult;
                    RaiseEvent(new RoutedEventArgs(ResultEvent, this));
                    return;
                }
            }

            // If the owner is minimized, showing is deferred until Owner_StateChanged sees it
            // restored.
            if (Owner != null && Owner.WindowState == WindowState.Minimized)
            {
                Owner.StateChanged += Owner_StateChanged;
            }
            else
            {
                base.Show();
            }
        }

        public void Update(SiSMessageBoxData data)
        {
            MessageBox.Update(data);
        }

        private void Owner_StateChanged(object sender, EventArgs e)
        {
            if (Owner != null && Owner.WindowState != WindowState.Minimized)
            {
                // The handler unsubscribes before showing, so the deferred show happens at most
                // once. An InvalidOperationException from Show is swallowed.
                Owner.StateChanged -= Owner_StateChanged;
                try
                {
                    base.Show();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Unsubscribing here keeps a later restore of the owner from trying to show a window
            // that is already closed.
            if (Owner != null)
            {
                Owner.StateChanged -= Owner_StateChanged;
            }
        }

        /// <summary>
        /// The key is the MD5 hash of caption, text and numeric type joined without separators; for
        /// example caption "A", text "B" and type 2 hash the string "AB2".
        /// </summary>
        private static string GenerateRememberKey(SiSMessageBoxData data)
        {
            return SiCommonGUI.Helpers.SiCMD5Helper.GetMd5Hash(data.sCaption + data.sText + ((int) data.eType).ToString());
        }

        private void MessageBox_Result(object sender, RoutedEventArgs e)
        {
            SiCMessageBoxControl MessageBox = (SiCMessageBoxControl) sender;
            Data = MessageBox.Data;
            RaiseEvent(new RoutedEventArgs(ResultEvent, this));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Data was set in Show before the window was shown, so the control receives the
            // current message when the window loads.
            MessageBox.Show(Data, IntPtr.Zero, false);
        }

    }
}
