using System;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Class to get access to current runtime environment data.
    /// </summary>
    public static class SiCRuntimeEnvironmentInfo
    {
        #region Constants

        // constant
        private const String _testEnvironmentVariableName = "NOVA_TEST";

        // constant
        private const String _cerecExtendedVariableName = "NOVA_CEREC_EXTENDED";

        // constant
        private const String _cerecBasicVariableName = "NOVA_CEREC_BASIC";
        #endregion
        #region Properties

        /// <summary>
        /// Gets the information whether the test environment is used.
        /// </summary>
        /// <value>
        /// <c>true</c> if the test environment is used; <c>false</c> for normal environment.
        /// </value>
        public static Boolean IsTestEnvironment
        {
            get
            {
                Boolean result;
                // Only values that Boolean.TryParse accepts, such as "true" in any casing, turn
                // the flag on. A missing, empty or "1" value gives false.
                return Boolean.TryParse(Environment.GetEnvironmentVariable(_testEnvironmentVariableName), out result) &&
                       result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is cerec extended environment.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is cerec extended environment; otherwise, <c>false</c>.
        /// </value>
        public static Boolean IsCerecExtendedEnvironment
        {
            get
            {
                Boolean result;
                // Read fresh on every access, so changes to the process environment take effect at
                // once.
                return Boolean.TryParse(Environment.GetEnvironmentVariable(_cerecExtendedVariableName), out result) && result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is cerec basic environment.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is cerec basic environment; otherwise, <c>false</c>.
        /// </value>
        public static Boolean IsCerecBasicEnvironment
        {
            get
            {
                Boolean result;
                return Boolean.TryParse(Environment.GetEnvironmentVariable(_cerecBasicVariableName), out result) && result;
            }
        }
        #endregion
    }
}
