/*
 * Groups several stack jobs under one shared milled state.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSStackJobGroupInfo
    {
        public List<SiSStackJobInfo> m_Jobs;
        public SiSStackJobMilledState m_MilledState;
    }
}
