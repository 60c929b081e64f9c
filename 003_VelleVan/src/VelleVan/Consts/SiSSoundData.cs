/*
 * Request naming a sound only by its ESoundType kind.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSoundData
    {
        public ESoundType eType;
    }
}
