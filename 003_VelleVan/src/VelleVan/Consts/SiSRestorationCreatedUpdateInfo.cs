/*
 * One entry of that batch: a restoration element ID with its active and selected states, each an
 * ETSCUBoolType.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRestorationCreatedUpdateInfo
    {
        public ETSCUBoolType eActive;
        public ETSCUBoolType eSelected;
        public string sRestorationElementID;
    }
}
