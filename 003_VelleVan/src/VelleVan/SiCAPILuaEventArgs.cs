using System;
using System.Collections.Generic;

namespace VelleVan
{
    /**
     * <summary>
     * Call of a Lua function: the arguments of the Lua call (nil as null, booleans, integers as
     * int, numbers as double, strings), and the results that the function returns to Lua.
     * </summary>
     */
    public class SiCAPILuaEventArgs : EventArgs
    {
        public SiCAPILuaEventArgs(List<object> parameters)
        {
            Parameters = parameters;
            Results = new List<object>();
        }

        public List<object> Parameters { get; private set; }

        public List<object> Results { get; private set; }
    }
}
