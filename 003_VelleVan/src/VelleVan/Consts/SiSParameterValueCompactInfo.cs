/*
 * One parameter value in compact form: parameter ID, core unit, current value as SiSRangeInfo, the
 * factory-setting value as a double, and nullable flags for current and factory states.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSParameterValueCompactInfo : SiSItemInfoBase
    {
        public double m_dFactorySettingsValue;
        public SiEParameterUnit m_eCoreUnit;
        public SiEConfigParameters m_eParameterID;
        public bool? m_tsFactorySettingsIsLocked;
        public bool? m_tsFactorySettingsIsReadOnly;
        public bool? m_tsFactorySettingsIsVisible;
        public bool? m_tsIsCurrent;
        public bool? m_tsIsDependant;
        public bool? m_tsIsLocked;
        public bool? m_tsIsReadOnly;
        public SiSRangeInfo m_Value;
    }
}
