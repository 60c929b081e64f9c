/*
 * Declares the serializable key type for step menus, built on SiCGuiElementKey with SiEMenuTarget
 * as target and SiEMenuTargetKind as kind.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Key of a step menu.
    /// </summary>
    [Serializable]
    public class SiCMenuKey : SiCGuiElementKey<SiEMenuTarget, SiEMenuTargetKind>
    {
        /// <summary>
        /// A key type needs this parameterless constructor for
        /// SiCGuiElementKeyConverter.FromString, whose Activator.CreateInstance builds the key
        /// before Parse fills it.
        /// </summary>
        public SiCMenuKey()
        {
        }

        public SiCMenuKey(SiEMenuTarget target, SiEMenuTargetKind targetKind = default(SiEMenuTargetKind), string targetID = "")
            : base(target, targetKind, targetID)
        {
        }
    }
}
