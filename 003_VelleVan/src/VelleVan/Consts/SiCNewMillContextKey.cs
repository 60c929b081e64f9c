using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Key of a mill context (a mill or a restoration, by its ID).
    /// </summary>
    [Serializable]
    public class SiCNewMillContextKey : SiCGuiElementKey<SiENewMillContextTarget, SiENewMillContextTargetKind>
    {
        public SiCNewMillContextKey()
        {
        }

        public SiCNewMillContextKey(SiENewMillContextTarget target, SiENewMillContextTargetKind targetKind = default(SiENewMillContextTargetKind), string targetID = "")
            : base(target, targetKind, targetID)
        {
        }
    }
}
