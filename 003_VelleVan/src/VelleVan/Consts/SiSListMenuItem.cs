/*
 * One list menu entry: the menu function it stands for and a string of data for it.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSListMenuItem : SiSItemInfoBase
    {
        public SiEListMenuItemFunction eMenuItemFunction;
        public string sData;
    }
}
