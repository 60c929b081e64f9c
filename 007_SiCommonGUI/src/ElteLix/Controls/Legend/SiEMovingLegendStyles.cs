/*
 * Defines the set of moving legend styles as an enum whose only value is MovingLegendStyle, so any
 * code that switches on it has a single case to handle.
 */
using System.Windows;
using System.Windows.Controls;


using SiCommonGUI.Common;
using SiCommonGUI.Common.Enums;

using VelleVan;
using ElleTorResources.Localization;
using SiCommonGUI.Managers;
using System.Windows.Media.Animation;
using SiCommonGUI.Resources.Images;

using ElleTorResoures.Styles.Consts;
using ElleTorResources;
using SiCommonGUI.Common.ValueConverters;

namespace SiCommonGUI.Controls.Legend
{
    /// <summary>
    /// Supported moving legend styles
    /// </summary>
    public enum SiEMovingLegendStyles
    {
        MovingLegendStyle
    }
}
