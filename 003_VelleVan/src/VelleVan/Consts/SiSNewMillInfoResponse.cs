/*
 * Answer to a mill info prompt: the button pressed and a result string, with the same eInfo,
 * keyContext and tsRemember fields as SiSNewMillInfoParams.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSNewMillInfoResponse
    {
        public ENewMillButtonType eButtonType;
        public ENewMillInfoType eInfo;
        public SiCNewMillContextKey keyContext;
        public string sResult;
        public bool? tsRemember;
    }
}
