using VelleVan.Consts;

namespace VelleVan
{
    /**
     * <summary>
     * Message that has the core's Lua interpreter run a script (isScriptFile: the script is the
     * path of a script file).
     * </summary>
     */
    public class SiCAPIMessageLuaRun : SiCAPIMessageHandlerRT<SiSLuaRunData>
    {
        public SiCAPIMessageLuaRun(string script, bool isScriptFile)
            : base(new SiSLuaRunData { m_sScript = script, m_bIsScriptFile = isScriptFile })
        {
        }
    }
}
