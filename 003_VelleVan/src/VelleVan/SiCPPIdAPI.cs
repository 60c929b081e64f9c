using System;
using System.Collections.Generic;

namespace VelleVan
{
    /**
     * <summary>
     * Builds the key of a performance probe from its group, its id and its restoration element.
     * </summary>
     */
    public class SiCPPIdAPI : IDisposable
    {
        private readonly List<string> m_Parts = new List<string>();

        public SiCPPIdAPI Grp(string group)
        {
            m_Parts.Add(group);
            return this;
        }

        public SiCPPIdAPI Id(string id)
        {
            m_Parts.Add(id);
            return this;
        }

        public SiCPPIdAPI Part(string part)
        {
            m_Parts.Add(part);
            return this;
        }

        /**
         * <summary>
         * Adds the part; with replace, it takes the place of the part added last.
         * </summary>
         */
        public SiCPPIdAPI Part(string part, bool replace)
        {
            if (replace && m_Parts.Count > 0)
            {
                m_Parts.RemoveAt(m_Parts.Count - 1);
            }
            return Part(part);
        }

        public SiCPPIdAPI RE(string restorationElementId)
        {
            m_Parts.Add("RE:" + restorationElementId);
            return this;
        }

        public override string ToString()
        {
            return string.Join("/", m_Parts);
        }

        public void Dispose()
        {
            m_Parts.Clear();
        }
    }
}
