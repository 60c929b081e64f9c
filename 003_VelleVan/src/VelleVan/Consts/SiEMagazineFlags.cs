using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Bits of a magazine mask.
    /// </summary>
    [Flags]
    public enum SiEMagazineFlags
    {
    }
}
