/*
 * One tick mark: a position as a double, whether a line is drawn, and a text.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSTickMark
    {
        public double m_dPosition;
        public bool m_hasLine;
        public string m_sText;
    }
}
