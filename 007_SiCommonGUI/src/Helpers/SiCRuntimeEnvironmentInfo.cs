using System;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Wrapper class to check if NOVA is running in special evironments, like test environment or other environments.
    /// </summary>
    public static class SiCRuntimeEnvironmentInfo
    {
        /// <summary>
        /// Each flag is read from the environment on every access. It is true only when its
        /// variable parses as boolean true, such as "true" or "True". An unset variable, "1" or
        /// "yes" all count as false.
        /// </summary>
        private const string _testEnvironmentVariableName = "NOVA_TEST";
        private const string _cerecExtendedVariableName = "NOVA_CEREC_EXTENDED";
        private const string _cerecBasicVariableName = "NOVA_CEREC_BASIC";

        /// <summary>
        /// Gets a value indicating whether this it the test environment or not
        /// </summary>
        public static bool IsTestEnvironment => bool.TryParse(Environment.GetEnvironmentVariable(_testEnvironmentVariableName), out bool res) && res == true;
        
        /// <summary>
        /// Gets a value indicating whether this is the CEREC extended environment or not
        /// </summary>
        public static bool IsCerecExtendedEnvironment => bool.TryParse(Environment.GetEnvironmentVariable(_cerecExtendedVariableName), out bool res) && res == true;
        
        /// <summary>
        /// Gets a value indicating whether this is the CEREC basic environment or not
        /// </summary>
        public static bool IsCerecBasicEnvironment => bool.TryParse(Environment.GetEnvironmentVariable(_cerecBasicVariableName), out bool res) && res == true;
    }
}
