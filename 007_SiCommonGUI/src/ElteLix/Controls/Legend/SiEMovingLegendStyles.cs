using System.Windows;
using System.Windows.Controls;


using ElteLix.Common;
using ElteLix.Common.Enums;

using VelleVan;
using ElleTorResources.Localization;
using ElteLix.Managers;
using System.Windows.Media.Animation;
using ElteLix.Resources.Images;

using ElleTorResoures.Styles.Consts;
using ElleTorResources;
using ElteLix.Common.ValueConverters;

namespace ElteLix.Controls.Legend
{
    /// <summary>
    /// Supported moving legend styles
    /// </summary>
    public enum SiEMovingLegendStyles
    {
        /// <summary>
        /// This is the only style defined, so any style selection has this single value.
        /// </summary>
        MovingLegendStyle
    }
}
