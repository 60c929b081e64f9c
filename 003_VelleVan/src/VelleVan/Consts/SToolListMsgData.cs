/*
 * A serializable type that adds no members to its base, SiSItemInfoBase.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SToolListMsgData : SiSItemInfoBase
    {
    }
}
