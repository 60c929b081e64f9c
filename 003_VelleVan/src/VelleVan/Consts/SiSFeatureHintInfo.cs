/*
 * State of a feature hint: id and variant, current and total step counts, x and y offsets, button
 * and step menu item, information type, nullable flags for availability, activation, closing and
 * arrow, and a list of guide ids.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSFeatureHintInfo
    {
        public bool m_bDisable;
        public string m_sID;
        public int m_iCurrentStep;
        public double m_dXOffset;
        public double m_dYOffset;
        public int m_iTotalSteps;
        public SiEFeatureHintButtonType m_eButtonType;
        public SiEFeatureHintStepMenuItem m_eStepMenuItem;
        public bool? m_tsAreFeatureHintsAvailable;
        public bool? m_tsIsFeatureHintActivated;
        public string m_sVariantID;
        public SiEFeatureHintInformationType m_eInformationType;
        public bool? m_tsIsClosable;
        public bool? m_tsHasArrow;
        public List<string> m_InsufficientGuideIDs;
    }
}
