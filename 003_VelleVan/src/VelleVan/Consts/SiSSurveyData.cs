/*
 * A serializable survey record; m_tUploadCompleted is null on a new instance, a third state beside
 * true and false.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSurveyData : SiSItemInfoBase
    {
        public string m_sUrlToSurvey;
        public string m_sFileToUpload;
        public string m_sResult;
        public Nullable<bool> m_tUploadCompleted;
    }
}
