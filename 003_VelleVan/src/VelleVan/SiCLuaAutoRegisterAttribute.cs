using System;

namespace VelleVan
{
    public class SiCLuaAutoRegisterAttribute : System.Attribute
    {
    }
}
