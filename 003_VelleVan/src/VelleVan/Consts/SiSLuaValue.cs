using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A value passed between Lua and a Lua function of the GUI.
    /// </summary>
    [Serializable]
    public class SiSLuaValue
    {
        public SiELuaValueType m_eType;
        public bool m_bValue;
        public int m_iValue;
        public double m_dValue;
        public string m_sValue;
    }
}
