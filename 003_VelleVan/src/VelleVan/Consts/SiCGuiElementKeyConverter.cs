using System;
using System.Globalization;

namespace VelleVan.Consts
{
    /// <summary>
    /// Makes GUI element keys from their text (see SiCGuiElementKeyBase.ToString).
    /// </summary>
    public static class SiCGuiElementKeyConverter
    {
        public static SiCGuiElementKeyBase FromString(string text, Type keyType, CultureInfo culture = null)
        {
            SiCGuiElementKeyBase key = (SiCGuiElementKeyBase)Activator.CreateInstance(keyType);
            key.Parse(text);
            return key;
        }
    }
}
