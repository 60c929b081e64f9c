using System;
using System.Management;

namespace FenraNo.Helper
{
    /// <summary>
    /// Recognizes the hardware the program runs on by the model name of the computer.
    /// </summary>
    public static class SiCHWRecognizer
    {
        private static readonly Lazy<string> _model = new Lazy<string>(ReadModel);

        /// <summary>
        /// True on an AC Two acquisition unit.
        /// </summary>
        public static bool IsACTwo()
        {
            return _model.Value.IndexOf("AC Two", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static string ReadModel()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Model FROM Win32_ComputerSystem"))
            {
                foreach (ManagementBaseObject computer in searcher.Get())
                {
                    return Convert.ToString(computer["Model"]) ?? string.Empty;
                }
            }

            return string.Empty;
        }
    }
}
