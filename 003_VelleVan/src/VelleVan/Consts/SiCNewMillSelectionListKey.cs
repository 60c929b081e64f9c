/*
 * Declares the serializable key type for mill selection lists, built on SiCGuiElementKey with
 * SiENewMillSelectionTarget and SiENewMillSelectionTargetKind.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Key of a selection list of the mill.
    /// </summary>
    [Serializable]
    public class SiCNewMillSelectionListKey : SiCGuiElementKey<SiENewMillSelectionTarget, SiENewMillSelectionTargetKind>
    {
        /// <summary>
        /// Kept parameterless so Activator.CreateInstance in SiCGuiElementKeyConverter.FromString
        /// can build the key before Parse sets it.
        /// </summary>
        public SiCNewMillSelectionListKey()
        {
        }

        /// <summary>
        /// Without arguments for them, the kind is the enum's zero value and the ID an empty
        /// string.
        /// </summary>
        public SiCNewMillSelectionListKey(SiENewMillSelectionTarget target, SiENewMillSelectionTargetKind targetKind = default(SiENewMillSelectionTargetKind), string targetID = "")
            : base(target, targetKind, targetID)
        {
        }
    }
}
