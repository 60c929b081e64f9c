using System;

namespace VelleVan
{
    /**
     * <summary>
     * Error of a Lua function; its message goes back to the Lua script as the error of the call.
     * </summary>
     */
    public class SiCLuaException : Exception
    {
        public SiCLuaException(string message)
            : base(message)
        {
        }
    }
}
