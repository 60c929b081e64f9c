/*
 * Browser request with a URL and a nullable visibility flag, so visibility can be left unset.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSShowBrowserInfo
    {
        public string m_sURL;
        public bool? m_tsIsVisible;
    }
}
