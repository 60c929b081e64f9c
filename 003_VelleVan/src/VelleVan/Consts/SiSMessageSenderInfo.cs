using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Where in the code a logged message was sent.
    /// </summary>
    [Serializable]
    public class SiSMessageSenderInfo
    {
        public string sSendingMethod;
        public string sSendingFile;
        public int iSendingLineNumber;
    }
}
