using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// ELC cam Infos
    /// </summary>
    [System.Serializable]
    [SiCGenerateViewModel]
    public class SiSConfigELCCamInfo : SiSListItemInfoBase
    {
        /// <summary>
        /// Case description  
        /// </summary>
        public string m_sDescription;

        /// <summary>
        /// true if sound should be played
        /// </summary>
        public bool m_bPlaySound;

        /// <summary>
        /// Range of sound volume
        /// </summary>
        public SiSRangeInfo m_VolumeLevel;
        /// <summary>
        /// true if acquisition hints should be displayed
        /// </summary>
        public bool m_bEnableAcquisitionHints;

        /// <summary>
        /// Status of the acquisition hints timestamp 
        /// true: Timestamp is displayed on stream overlay 
        /// false: Positions are displayed on stream overlay 
        /// </summary>
        public bool? m_tsAcquisitionHints = null;

        /// <summary>
        /// Index of sound played on acquisition
        /// </summary>
        public int m_iPlaySoundId;

        /// <summary>
        /// Selected sound id in dropdown menu
        /// </summary>
        public int m_iSelectedSoundId;

        /// <summary>
        /// Sound List for dropdown menu
        /// </summary>
        public List<SiSKeyValuePair> m_SoundList;

        /// <summary>
        /// Last calibration state
        /// </summary>
        public string m_sLastCalibration;

        /// <summary>
        /// Status of the Auto Start function
        /// true: Start Acquisition automatically
        /// false: Start acquisition will be performed manually
        /// </summary>
        public bool? m_tsIsAutoStartActive = null;
    }
}
