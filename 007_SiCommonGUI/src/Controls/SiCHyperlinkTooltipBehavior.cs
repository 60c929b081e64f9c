using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using FenraNo.Behaviors;
using FenraNo.CustomControls;
using VelleVan;
using VelleVan.Consts;


namespace SiCommonGUI.Controls
{
    /// <summary>
    ///  This Tooltip extends the SiCInteractiveToolTipBehavior with the specialized hyperlink features
    /// </summary>
    class SiCHyperlinkTooltipBehavior : SiCInteractiveToolTipBehavior
    {
        #region Constructors
        /// <summary>
        ///     Contructor
        /// </summary>
        public SiCHyperlinkTooltipBehavior()
        {
            // Both constructors must attach this handler, otherwise a tooltip built through the
            // other one would swallow hyperlink clicks.
            Hyperlink_PreviewMouseDown += SendRedirect;
        }
        /// <summary>
        ///     Contructor
        /// </summary>
        public SiCHyperlinkTooltipBehavior(Object content)
        {
            Hyperlink_PreviewMouseDown += SendRedirect;
            // Content is set after the handler is attached, so the hyperlink handling is in place
            // before content is assigned.
            Content = content;
        }

        private void SendRedirect(object sender, EventArgs e)
        {
            // Only a SiCHyperlink sender produces a redirect; clicks from other senders do
            // nothing.
            SiCHyperlink hyperlink = sender as SiCHyperlink;
            if (hyperlink != null)
            {
                SiSMessageWFARedirectData data = new SiSMessageWFARedirectData();
                data.m_targetString = hyperlink.Target;
                // The target is handed to the host through the message manager instead of being
                // navigated here.
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFARedirect(data));
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Associates the behavior with a given <see cref="DependencyObject" />.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="target"/> is <see langword="null" />.</exception>
        /// <exception cref="System.InvalidOperationException">Attaching to target is prohibited by design of the behavior</exception>
        public void AddToDependencyObject(DependencyObject target)
        {
            // Force collection create, if it is null
            Interaction.GetBehaviors(target).Add(this);
        }
        #endregion
    }
}
