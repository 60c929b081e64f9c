using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// List menu item that the user selected.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAListMenuSelectedData : SiSItemInfoBase
    {
        public SiEListMenuItemFunction eMenuItemFunction;
    }
}
