using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMaterial : SiSListItemInfoBase
    {
        public string m_ImageID;
        public string m_MaterialName;
        public bool? m_tsIsChecked;
        public bool? m_tsIsFavorite;
        public bool? m_tsShowCheckbox;
        public bool? m_tsShowRadioButton;
        public uint m_uiMaterialID;

        /// <summary>
        /// Image IDs that stand for the favorite mark instead of a material picture; each is
        /// also the resource key of its image.
        /// </summary>
        public static string GetMaterialFavoritDefinedKey()
        {
            return "IDI_MaterialFavoritDefined";
        }

        public static string GetMaterialFavoritUndefinedKey()
        {
            return "IDI_MaterialFavoritUndefined";
        }
    }
}
