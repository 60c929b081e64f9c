using VelleVan;
namespace SiCommonGUI
{
    /// <summary>
    /// Used to define all API functions which must be implemented by each GUI to access it from outside without knowing which GUI exactly is used.
    /// </summary>
    public interface SiICommonMainWindowApi
    {
        #region Properties
        /// <summary>
        /// Lets an outside caller reach the common API of whichever GUI implements this interface.
        /// </summary>
        SiICommonAPIHandler ApiHandler { get; }
        #endregion Properties

        #region GUI Start / Stop
        /// <summary>
        /// This function returns <c>true</c>, if the GUI application is ready to be started.
        /// </summary>
        /// <remarks>
        /// This function can be called by external launcher. We have this function since by default the main window will 
        /// be directly shown as soon as it is created. In order to execute a startup marker file would be now the good earliest time.
        /// However, to get to the startup marker file we need a kind of application setup executable which is not informed
        /// about requirements. In contrast to the setup launcher the main startup executable would serve as a kind of double
        /// layer requirements check: executable check and application requirements check.
        /// </remarks>
        /// <returns><c>true</c> if the application is ready to be started, <c>false</c> otherwise</returns>
        bool IsAppRequirements( );
        /// <summary>
        /// Numeric detail that goes with IsAppRequirements. The meaning of each value is left to
        /// the implementation.
        /// </summary>
        int GetAppRequirementsDetailCode( );
        /// <summary>
        /// Function to determine, if the GUI application is already started.
        /// </summary>
        /// <returns><c>true</c> if GUI application is already started, <c>false</c> otherwise</returns>
        bool IsGuiStarted( );
        /// <summary>
        /// Returns whether the start succeeded. IsGuiStarted reports the resulting state.
        /// </summary>
        bool StartGui( );
        bool StopGui( );
        #endregion GUI Start / Stop
    }
}
