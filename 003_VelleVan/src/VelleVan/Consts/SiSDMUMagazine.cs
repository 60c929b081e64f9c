/*
 * Describes a magazine: name, color as a hex string, six bur lists, one per position, plus a list
 * of inserted burs, image, magazine and machine ids, material group, edit flag and uint flags.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDMUMagazine : SiSListItemInfoBase
    {
        /// <summary>
        /// The magazine id of the entry that stands for no instrument.
        /// </summary>
        private const string NoInstrumentKey = "#NOINSTRUMENT#";

        public string m_sName;
        public string m_sColorHEXRGB;
        public List<SiSNewMillAvailableBur> aBurListPosition1;
        public List<SiSNewMillAvailableBur> aBurListPosition2;
        public List<SiSNewMillAvailableBur> aBurListPosition3;
        public List<SiSNewMillAvailableBur> aBurListPosition4;
        public List<SiSNewMillAvailableBur> aBurListPosition5;
        public List<SiSNewMillAvailableBur> aBurListPosition6;
        public List<SiSNewMillAvailableBur> aListOfInsertedBurs;
        public string m_sImageID;
        public string m_sMagazineID;
        public bool? m_TsEditMode;
        public SiEMaterialClassMPGroupColor m_eMaterial;
        public string m_sMachineName;
        public uint m_uiMagazineFlags;

        /// <summary>
        /// Static accessor for the private constant and the only way code outside this class reads
        /// it, so every id comparison uses the same string.
        /// </summary>
        public static string GetNoInstrumentKey()
        {
            return NoInstrumentKey;
        }
    }
}
