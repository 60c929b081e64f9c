using System;

namespace VelleVan
{
    public class SiCLuaFunctionAttribute : System.Attribute
    {
    }
}
