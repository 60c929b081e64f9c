/*
 * Turns a mouse press on a hyperlink in this text block into a redirect message: the constructor
 * subscribes SendRedirect, which copies the link's Target into redirect data and posts it through
 * the shared message manager.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FenraNo.CustomControls;
using VelleVan;
using VelleVan.Consts;
namespace SiCommonGUI.Controls
{
    internal class SiCHyperlinkTextBlock : SiCTextBlock
    {
        #region Constructor
        /// <summary>
        ///     Contructor
        /// </summary>
        public SiCHyperlinkTextBlock()
        {
            Hyperlink_PreviewMouseDown += SendRedirect;
        }
        #endregion

        #region Private Methods

        private void SendRedirect(object sender, EventArgs e)
        {
            SiCHyperlink hyperlink = sender as SiCHyperlink;
            // Senders that are not a SiCHyperlink are ignored, so nothing is posted.
            if (hyperlink != null)
            {
                SiSMessageWFARedirectData data = new SiSMessageWFARedirectData();
                data.m_targetString = hyperlink.Target;
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFARedirect(data));
            }
        }
        #endregion
    }
}
