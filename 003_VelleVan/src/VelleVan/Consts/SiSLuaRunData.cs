using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A Lua script for the core to run: the script text, or the path of the script file.
    /// </summary>
    [Serializable]
    public class SiSLuaRunData
    {
        public string m_sScript;
        public bool m_bIsScriptFile;
    }
}
