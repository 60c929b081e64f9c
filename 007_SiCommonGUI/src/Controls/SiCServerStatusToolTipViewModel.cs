/*
 * Read-only tooltip view model for the server status, filled once in its constructor from a status
 * info and an add-on the caller has already mapped. Outside code can read and bind its three
 * properties but cannot change them.
 */
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using FenraNo.CustomControls;

namespace SiCommonGUI.Controls
{
    public class SiCServerStatusToolTipViewModel : DependencyObject
    {
        #region Properties

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            // The private setter writes through the property key; only this class holds that key,
            // so nothing else can set the value.
            private set { SetValue(DescriptionPropertyKey, value); }
        }

        public string Details
        {
            get { return (string)GetValue(DetailsProperty); }
            private set { SetValue(DetailsPropertyKey, value); }
        }

        public SiEAddOn ServerStatusType
        {
            get { return (SiEAddOn)GetValue(ServerStatusTypeProperty); }
            private set { SetValue(ServerStatusTypePropertyKey, value); }
        }

        #endregion

        #region CTOR

        public SiCServerStatusToolTipViewModel(SiSServerStatusInfo toolTipInfo, SiEAddOn addOn)
        {
            // For null info the constructor returns early, so all three properties keep their
            // defaults. ServerStatusType then stays None even when a different add-on was passed.
            if (toolTipInfo == null) { return; }

            // A description or details string matching the ignore template is skipped and keeps
            // the empty-string default.
            if (SiSStringTemplates.IsIgnore(toolTipInfo.m_sDescription) == false)
            {
                Description = toolTipInfo.m_sDescription;
            }
            if (SiSStringTemplates.IsIgnore(toolTipInfo.m_sDetails) == false)
            {
                Details = toolTipInfo.m_sDetails;
            }
            // The add-on is stored as given; this class does no mapping of its own.
            ServerStatusType = addOn;
        }

        #endregion

        #region Dependency-Property

        /// <summary>
        /// RegisterReadOnly returns a key that grants write access; the public field below exposes
        /// only the readable property for bindings.
        /// </summary>
        private static readonly DependencyPropertyKey DescriptionPropertyKey = DependencyProperty.RegisterReadOnly("Description", typeof(string), typeof(SiCServerStatusToolTipViewModel), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty DescriptionProperty = DescriptionPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey DetailsPropertyKey = DependencyProperty.RegisterReadOnly("Details", typeof(string), typeof(SiCServerStatusToolTipViewModel), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty DetailsProperty = DetailsPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey ServerStatusTypePropertyKey = DependencyProperty.RegisterReadOnly("ServerStatusType", typeof(SiEAddOn), typeof(SiCServerStatusToolTipViewModel), new FrameworkPropertyMetadata(SiEAddOn.None));
        public static readonly DependencyProperty ServerStatusTypeProperty = ServerStatusTypePropertyKey.DependencyProperty;

        #endregion
    }
}
