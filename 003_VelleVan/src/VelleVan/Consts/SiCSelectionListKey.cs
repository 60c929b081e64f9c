/*
 * Declares the serializable key type for selection lists, built on SiCGuiElementKey over
 * SiESelectionTarget and SiESelectionTargetKind.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Key of a selection list.
    /// </summary>
    [Serializable]
    public class SiCSelectionListKey : SiCGuiElementKey<SiESelectionTarget, SiESelectionTargetKind>
    {
        /// <summary>
        /// Lets SiCGuiElementKeyConverter.FromString build the key by Activator.CreateInstance
        /// before Parse sets it.
        /// </summary>
        public SiCSelectionListKey()
        {
        }

        public SiCSelectionListKey(SiESelectionTarget target, SiESelectionTargetKind targetKind = default(SiESelectionTargetKind), string targetID = "")
            : base(target, targetKind, targetID)
        {
        }
    }
}
