using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// A call of a Lua function of the GUI: the core sends the arguments, the GUI fills in the
    /// results, or the error when the function failed.
    /// </summary>
    [Serializable]
    public class SiSLuaEventData
    {
        public List<SiSLuaValue> m_Parameters;
        public List<SiSLuaValue> m_Results;
        public string m_sError;
    }
}
