/*
 * Parameters of a mill info prompt: device type, info type, context key, title, detail and input
 * texts, a remember text and nullable flag, and an unsigned button value.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSNewMillInfoParams
    {
        public SiEDeviceType eDeviceType;
        public ENewMillInfoType eInfo;
        public SiCNewMillContextKey keyContext;
        public string sDetail;
        public string sInput;
        public string sRemember;
        public string sRestorationID;
        public string sTitle;
        public bool? tsRemember;
        public uint uiButtons;
    }
}
