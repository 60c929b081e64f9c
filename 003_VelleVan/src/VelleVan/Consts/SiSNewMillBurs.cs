using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// The burs of one side of the mill: the inserted and the displayed bur, and the burs to choose from.
    /// </summary>
    [Serializable]
    public class SiSNewMillBurs
    {
        public int iInsertedBurID;
        public int iDisplayedBurID;
        public bool? isInsertedBurDefect;
        public List<SiSNewMillAvailableBur> aBurList;
    }
}
