using System;

namespace FenraNo
{
    /// <summary>
    /// Tells which of the color schemes that the controls bring their own art for is in use.
    /// </summary>
    public static class SiCControlsColorSchemeSelector
    {
        /// <summary>
        /// The color schemes the controls bring their own art for.
        /// </summary>
        public enum EColorSchemes
        {
            Dark,
            Mint,
            Default
        }

        /// <summary>
        /// The scheme of <see cref="SiCThemeSettings.CurrentColorScheme"/> if the controls have art
        /// for it, else <see cref="EColorSchemes.Default"/>.
        /// </summary>
        public static EColorSchemes CurrentColorScheme
        {
            get
            {
                return Enum.TryParse(SiCThemeSettings.CurrentColorScheme.ToString(), out EColorSchemes scheme) ? scheme : EColorSchemes.Default;
            }
        }
    }
}
