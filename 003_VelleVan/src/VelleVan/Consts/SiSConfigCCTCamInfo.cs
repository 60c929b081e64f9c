/*
 * Camera settings for sound, shade detection, calibration notice, auto start, volume and
 * acquisition hints. Sound and shade guide choices are int ids held next to the SiSKeyValuePair
 * lists they select from. A custom sound comes as a path, file name, folder and text, and a
 * nullable flag tells whether a new sound was given.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigCCTCamInfo : SiSListItemInfoBase
    {
        public string m_sDescription;
        public bool m_bPlaySound;
        public int m_iPlaySoundId;
        public int m_iSelectedSoundId;
        public List<SiSKeyValuePair> m_SoundList;
        public int m_iSelectedShadeGuideId;
        public List<SiSKeyValuePair> m_ShadeGuideList;
        public bool m_bShadeDetectionEnabled;
        public bool m_bCalibrationNotificationEnabled;
        public string m_sNextCalibrationDate;
        public bool? m_tsShadeDetectionAvailable;
        public string m_sNewCustomSoundPath;
        public string m_sCustomSoundFilename;
        public string m_sCustomSoundDirectory;
        public bool? m_tsNewCustomSoundSpecified;
        public bool? m_tsIsCameraAutoStartAvailable;
        public bool? m_tsIsCameraAutoStartEnabled;
        public SiSRangeInfo m_VolumeLevel;
        public string m_sCustomSoundText;
        public bool? m_tsAcquisitionHints;
    }
}
