using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Marks a data class that gets a generated view model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SiCGenerateViewModelAttribute : System.Attribute
    {
    }
}
