using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// SiSCAIValueData under the name some callers use.
    /// </summary>
    [Serializable]
    public class SCAIValueData : SiSCAIValueData
    {
    }
}
