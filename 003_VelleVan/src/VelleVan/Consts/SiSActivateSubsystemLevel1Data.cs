using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSActivateSubsystemLevel1Data
    {
    }
}
