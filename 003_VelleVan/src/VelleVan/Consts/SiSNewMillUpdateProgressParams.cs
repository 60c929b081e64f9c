/*
 * Progress update for a mill context: a progress value as a double with header and info texts.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSNewMillUpdateProgressParams
    {
        public double dProgress;
        public SiCNewMillContextKey keyContext;
        public string sProgressHeader;
        public string sProgressInfo;
    }
}
