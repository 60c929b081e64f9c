/*
 * Pairs a numeric start and end with a color string for each end.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSColorRange
    {
        public double m_dStart;
        public double m_dEnd;
        public string m_sStartColor;
        public string m_sEndColor;
    }
}
