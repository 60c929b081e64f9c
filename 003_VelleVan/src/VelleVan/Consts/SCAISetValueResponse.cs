using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// SiSCAISetValueResponse under the name some callers use.
    /// </summary>
    [Serializable]
    public class SCAISetValueResponse : SiSCAISetValueResponse
    {
    }
}
