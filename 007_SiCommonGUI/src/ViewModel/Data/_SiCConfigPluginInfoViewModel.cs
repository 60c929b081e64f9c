/*
 * Presents one plugin entry as bindable properties filled from a SiSConfigPluginInfo by OnUpdate:
 * activity, use state, name, version, licence, description, link, icon identifier, download and
 * install flags, and tooltip. Each setter notifies only on a real change. UseState is the only
 * field copied unconditionally. Every other field is nullable or a string and is applied only when
 * it carries a usable value, so an update can change a few fields and leave the rest as they were.
 * The inherited OnUpdate is called after all fields are processed.
 */
using System;
using System.ComponentModel;

#region generated namespaces imports


#endregion

namespace SiCommonGUI.ViewModel.Data
{
    /// <summary>
    /// Abstract; SiCConfigPluginInfoViewModel derives from it and calls Initialize from its
    /// constructor.
    /// </summary>
    public abstract class _SiCConfigPluginInfoViewModel
        : SiCGeneratedDataViewModelsListBase< VelleVan.Consts.SiSConfigPluginInfo>
    {
        public virtual bool IsActive
        {
            get { return _isActive; }
            set {
                if (_isActive != value)
                {
                    _isActive = value;
                    OnPropertyChanged(nameof( IsActive));
                }
            }
        }
        private bool _isActive;
        /// <summary>
        /// The only property this class's OnUpdate always overwrites; every update replaces it with
        /// m_eUseState.
        /// </summary>
        public virtual VelleVan.Consts.SiENotifications UseState
        {
            get { return _useState; }
            set {
                if (_useState != value)
                {
                    _useState = value;
                    OnPropertyChanged(nameof( UseState));
                }
            }
        }
        private VelleVan.Consts.SiENotifications _useState;
        /// <summary>
        /// Starts as null and changes only when an update supplies a non-null name that IsIgnore
        /// does not flag.
        /// </summary>
        public virtual string PluginName
        {
            get { return _pluginName; }
            set {
                if (_pluginName != value)
                {
                    _pluginName = value;
                    OnPropertyChanged(nameof( PluginName));
                }
            }
        }
        private string _pluginName;
        public virtual string Version
        {
            get { return _version; }
            set {
                if (_version != value)
                {
                    _version = value;
                    OnPropertyChanged(nameof( Version));
                }
            }
        }
        private string _version;
        public virtual string Licence
        {
            get { return _licence; }
            set {
                if (_licence != value)
                {
                    _licence = value;
                    OnPropertyChanged(nameof( Licence));
                }
            }
        }
        private string _licence;
        public virtual string Description
        {
            get { return _description; }
            set {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged(nameof( Description));
                }
            }
        }
        private string _description;
        public virtual string Link
        {
            get { return _link; }
            set {
                if (_link != value)
                {
                    _link = value;
                    OnPropertyChanged(nameof( Link));
                }
            }
        }
        private string _link;
        public virtual string IconGUID
        {
            get { return _iconGUID; }
            set {
                if (_iconGUID != value)
                {
                    _iconGUID = value;
                    OnPropertyChanged(nameof( IconGUID));
                }
            }
        }
        private string _iconGUID;
        public virtual bool IsDownload
        {
            get { return _isDownload; }
            set {
                if (_isDownload != value)
                {
                    _isDownload = value;
                    OnPropertyChanged(nameof( IsDownload));
                }
            }
        }
        private bool _isDownload;
        public virtual bool IsLink
        {
            get { return _isLink; }
            set {
                if (_isLink != value)
                {
                    _isLink = value;
                    OnPropertyChanged(nameof( IsLink));
                }
            }
        }
        private bool _isLink;
        /// <summary>
        /// Because the setter is public, a value set directly survives any update whose
        /// m_bStartDownload is null and is replaced only by a non-null incoming value.
        /// </summary>
        public virtual bool StartDownload
        {
            get { return _startDownload; }
            set {
                if (_startDownload != value)
                {
                    _startDownload = value;
                    OnPropertyChanged(nameof( StartDownload));
                }
            }
        }
        private bool _startDownload;
        public virtual bool IsInstalled
        {
            get { return _isInstalled; }
            set {
                if (_isInstalled != value)
                {
                    _isInstalled = value;
                    OnPropertyChanged(nameof( IsInstalled));
                }
            }
        }
        private bool _isInstalled;
        public virtual string ToolTipText
        {
            get { return _toolTipText; }
            set {
                if (_toolTipText != value)
                {
                    _toolTipText = value;
                    OnPropertyChanged(nameof( ToolTipText));
                }
            }
        }
        private string _toolTipText;
        
      #region Additional class initialization
        /// <summary>
        /// Empty hook; SiCConfigPluginInfoViewModel calls it at the end of its constructor, so an
        /// override runs once for each instance, after the base constructor.
        /// </summary>
        protected virtual void Initialize()
        {
        }
      #endregion
        /// <summary>
        /// Works through the fields in order and assigns each through its setter, so every changed
        /// property raises its own notification.
        /// </summary>
        protected override void OnUpdate(VelleVan.Consts.SiSConfigPluginInfo updateInfo)
        {
            // With m_bIsActive null, IsActive keeps its current value; with false while IsActive
            // is true, it becomes false and raises one PropertyChanged.
            if (updateInfo.m_bIsActive != null)
            {
                IsActive = updateInfo.m_bIsActive.Value;
            }
            // Copied unconditionally, so the incoming use state always replaces the current one.
            UseState = updateInfo.m_eUseState;
            // Null or IsIgnore-flagged texts are skipped, so a sender can refresh only, say, the
            // version while name, licence, description, link and icon identifier stay as they
            // were.
            if (updateInfo.m_sPluginName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sPluginName))
            {
                PluginName = updateInfo.m_sPluginName;
            }
            if (updateInfo.m_sVersion != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sVersion))
            {
                Version = updateInfo.m_sVersion;
            }
            if (updateInfo.m_sLicence != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sLicence))
            {
                Licence = updateInfo.m_sLicence;
            }
            if (updateInfo.m_sDescription != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sDescription))
            {
                Description = updateInfo.m_sDescription;
            }
            if (updateInfo.m_sLink != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sLink))
            {
                Link = updateInfo.m_sLink;
            }
            if (updateInfo.m_sIconGUID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sIconGUID))
            {
                IconGUID = updateInfo.m_sIconGUID;
            }
            // The download, link and install flags follow the nullable rule independently, so one
            // update may set IsDownload while leaving IsInstalled untouched.
            if (updateInfo.m_bIsDownload != null)
            {
                IsDownload = updateInfo.m_bIsDownload.Value;
            }
            if (updateInfo.m_bIsLink != null)
            {
                IsLink = updateInfo.m_bIsLink.Value;
            }
            if (updateInfo.m_bStartDownload != null)
            {
                StartDownload = updateInfo.m_bStartDownload.Value;
            }
            if (updateInfo.m_bIsInstalled != null)
            {
                IsInstalled = updateInfo.m_bIsInstalled.Value;
            }
            // The tooltip follows the same string rule, so once set it is never cleared back to
            // null through this method.
            if (updateInfo.m_sToolTipText != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sToolTipText))
            {
                ToolTipText = updateInfo.m_sToolTipText;
            }
            // Called after every field has been applied, so base handling sees the refreshed
            // properties.
            base.OnUpdate(updateInfo);
        }
    }
}
