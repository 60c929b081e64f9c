/*
 * Portal item type that adds no fields of its own to its base.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComConfiguration : SiSPortalItemInfoBase
    {
    }
}
