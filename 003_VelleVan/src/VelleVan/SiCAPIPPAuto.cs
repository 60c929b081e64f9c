using System;

namespace VelleVan
{
    /**
     * <summary>
     * Performance probe of a block: begins with the object and ends when it is disposed.
     * </summary>
     */
    public class SiCAPIPPAuto : IDisposable
    {
        private readonly string m_sKey;

        public SiCAPIPPAuto(string key)
        {
            m_sKey = key;
            if (SiCAPIPerformanceProbe.IsPerformanceProbeEnabled)
            {
                SiCAPIPerformanceProbe.Begin(m_sKey, true);
            }
        }

        public void Dispose()
        {
            if (SiCAPIPerformanceProbe.IsPerformanceProbeEnabled)
            {
                SiCAPIPerformanceProbe.End(m_sKey, true);
            }
        }
    }
}
