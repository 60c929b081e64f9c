using SiCommonGUI.Managers;
using System.Windows;

namespace SiCommonGUI.Helpers
{
    public class SiCConfigSizeHelper
    {
        /// <summary>
        /// Get the size from the configuration manager if in the configuration manager is an entry with the size, return the default size parameter
        /// </summary>
        /// <param name="defaultSize">The default size which should be returned if the manager doesn't contain a size</param>
        /// <param name="scope">The scope in wcich the configuration is stored</param>
        /// <param name="section">The section in  which the configuration is stored</param>
        /// <returns>The stored size or the default size</returns>
        public static Size LoadSizeFromConfigurationManager(Size defaultSize, SiCConfigurationManager.SiEConfigScope scope, SiCConfigurationManager.SiEConfigSection section)
        {
            SiCConfigurationManager configurator = SiCConfigurationManager.Instance;

            // -1 marks a value that is not stored, and any value of 0 or less counts as missing.
            double height = configurator.GetConfigInt(scope, section, "Height", -1, true);
            double width = configurator.GetConfigInt(scope, section, "Width", -1, true);

            if (height <= 0 && width <= 0)
            {
                return defaultSize;
            }

            // A missing dimension is derived from the default aspect ratio. With a default of
            // 800x600 and a stored width of 400, the height becomes 300.
            if (height <= 0)
            {
                height = width * defaultSize.Height / defaultSize.Width;
            }
            else if (width <= 0)
            {
                width = height * defaultSize.Width / defaultSize.Height;
            }

            // A derived value can still be 0 or less, for example when the default has a zero
            // side, so the default is used instead.
            if (height <= 0 || width <= 0)
            {
                return defaultSize;
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Save the size in the configuration manager with the two properties Height and Width
        /// </summary>
        /// <param name="size">The size which should be stored</param>
        /// <param name="scope">The scope in wcich the configuration is stored</param>
        /// <param name="section">The section in  which the configuration is stored</param>
        public static void SaveSize(Size size, SiCConfigurationManager.SiEConfigScope scope, SiCConfigurationManager.SiEConfigSection section)
        {
            SiCConfigurationManager configurator = SiCConfigurationManager.Instance;

            // The cast drops fractions, so a height of 640.7 is stored as 640.
            configurator.SetConfigInt(scope, section, "Height", (int)size.Height);
            configurator.SetConfigInt(scope, section, "Width", (int)size.Width);
        }
    }
}
