using System;

namespace VelleVan
{
    /**
     * <summary>
     * Marks a static method (object sender, SiCAPILuaEventArgs args) as the Lua function of the
     * name, below the prefix of its class; help is the usage text.
     * </summary>
     */
    [AttributeUsage(AttributeTargets.Method)]
    public class SiCLuaFunctionAttribute : System.Attribute
    {
        public SiCLuaFunctionAttribute(string name, string help)
        {
            Name = name;
            Help = help;
        }

        public string Name { get; private set; }

        public string Help { get; private set; }
    }
}
