using VelleVan.Consts;

namespace SiCommonGUI.Controls.Acquire
{
    public static class SiEGUICountdownTargetExtensions
    {
        /// <summary>
        /// The GUI target of a core countdown target; both enums list the same targets in the same
        /// order.
        /// </summary>
        public static SiEGUICountdownTarget ConvertToSiECountdownTarget(this SiECountdownTarget target)
        {
            return (SiEGUICountdownTarget)target;
        }
    }
}
