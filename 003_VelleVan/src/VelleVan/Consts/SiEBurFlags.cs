/*
 * Flags type with no named bits, so any value prints as its number.
 */
using System;

namespace VelleVan.Consts
{
    [Flags]
    public enum SiEBurFlags
    {
    }
}
