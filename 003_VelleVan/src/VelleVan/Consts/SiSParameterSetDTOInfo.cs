/*
 * A parameter set with int ID, name, group, preset command and state, its parameters and presets
 * as lists, and selection and display flags.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSParameterSetDTOInfo : SiSListItemInfoBase
    {
        public bool m_bIsSelectionModeEnabled;
        public bool? m_bShowPresets;
        public SiEParameterGroup m_eParameterGroupType;
        public SiEPresetCommand m_ePresetCommand;
        public SiEPresetState m_ePresetState;
        /// <summary>
        /// Both lists have no initializer, so they are null, not empty, until assigned.
        /// </summary>
        public List<SiSConfigParametersInfo> m_Parameters;
        public int m_ParameterSetID;
        public string m_ParamSetName;
        public List<SiSParameterPresetsInfo> m_Presets;
        public bool? m_tsIsMasterEnabled;
    }
}
