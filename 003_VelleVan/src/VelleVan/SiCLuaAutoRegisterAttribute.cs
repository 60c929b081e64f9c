using System;

namespace VelleVan
{
    /**
     * <summary>
     * Marks a class whose Lua functions SiCLuaGlueCollection registers with the core; the prefix
     * is the Lua table that holds them (e.g. "cadcam.gui").
     * </summary>
     */
    [AttributeUsage(AttributeTargets.Class)]
    public class SiCLuaAutoRegisterAttribute : System.Attribute
    {
        public SiCLuaAutoRegisterAttribute(string prefix)
        {
            Prefix = prefix;
        }

        public string Prefix { get; private set; }
    }
}
