using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A place of a block holder, with the colour of its blank.
    /// </summary>
    [Serializable]
    public class SiSBlockHolderUsage
    {
        public string m_sBlankColorHEXRGB;
    }
}
