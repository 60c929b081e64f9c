/*
 * A serializable pair holds the active subsystem and a case-open flag that may stay null.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSActivateSubsystemLevel1Data
    {
        public ESubsystemMap m_eActiveSubsystem;
        public bool? m_bIsCaseOpen;
    }
}
