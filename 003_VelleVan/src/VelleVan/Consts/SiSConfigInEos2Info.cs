using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigInEos2Info
    {
    }
}
