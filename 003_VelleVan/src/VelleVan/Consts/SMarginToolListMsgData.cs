/*
 * Adds no members to SiSItemInfoBase; only its own serializable type sets it apart.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SMarginToolListMsgData : SiSItemInfoBase
    {
    }
}
