namespace SiCommonGUI
{
    /// <summary>
    /// The start and stop API of the common main window, for the hosting product and its launcher.
    /// </summary>
    public partial class SiCCommonMainWindow
    {
        private bool _isGuiStarted;

        /// <summary>
        /// Set by the hosting product before the window starts.
        /// </summary>
        public SiICommonAPIHandler ApiHandler { get; set; }

        /// <summary>
        /// The requirements are met once the hosting product has given its API handler.
        /// </summary>
        public bool IsAppRequirements()
        {
            return ApiHandler != null;
        }

        /// <summary>
        /// 0 when the requirements are met, 1 while the API handler is missing.
        /// </summary>
        public int GetAppRequirementsDetailCode()
        {
            return IsAppRequirements() ? 0 : 1;
        }

        public bool IsGuiStarted()
        {
            return _isGuiStarted;
        }

        public bool StartGui()
        {
            _isGuiStarted = true;
            return true;
        }

        /// <summary>
        /// Returns whether the GUI was started.
        /// </summary>
        public bool StopGui()
        {
            bool wasStarted = _isGuiStarted;
            _isGuiStarted = false;
            return wasStarted;
        }
    }
}
