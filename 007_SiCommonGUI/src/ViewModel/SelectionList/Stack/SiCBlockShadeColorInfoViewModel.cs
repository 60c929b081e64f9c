/*
 * Presents a block shade colour record as a bindable list item whose properties read and write the
 * wrapped record's fields through ItemInfo. Replacing the record announces all four properties,
 * and Update merges a new record, always taking both IDs but taking the two strings only when they
 * carry a real value.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    public class SiCBlockShadeColorInfoViewModel : SiCListItemInfoViewModel<SiSBlockShadeColorInfo>
    {
        public uint ShadeColorID
        {
            get => ItemInfo.m_uiShadeColorID;
            private set => SetField(ref ItemInfo.m_uiShadeColorID, value, () => ShadeColorID);
        }

        public uint ShadeGroupID
        {
            get => GetFieldValue(ref ItemInfo.m_uiShadeGroupID);
            private set => SetField(ref ItemInfo.m_uiShadeGroupID, value, () => ShadeGroupID);
        }

        public string ShadeColorName
        {
            get => GetFieldValue(ref ItemInfo.m_ShadeColorName);
            private set => SetField(ref ItemInfo.m_ShadeColorName, value, () => ShadeColorName);
        }

        /// <summary>
        /// Unlike ShadeColorName, this getter returns the stored field directly instead of going
        /// through GetFieldValue, so whatever the record holds is what the binding sees.
        /// </summary>
        public string ShadeColorHEXRGB
        {
            get => ItemInfo.m_ShadeColorHEXRGB;
            private set => SetField(ref ItemInfo.m_ShadeColorHEXRGB, value, () => ShadeColorHEXRGB);
        }

        public SiCBlockShadeColorInfoViewModel(SiSBlockShadeColorInfo itemInfo)
            : base(itemInfo)
        {
        }

        protected override void OnItemInfoChanged(SiSBlockShadeColorInfo oldValue, SiSBlockShadeColorInfo newValue)
        {
            base.OnItemInfoChanged(oldValue, newValue);

            OnPropertyChanged(() => ShadeColorID);
            OnPropertyChanged(() => ShadeGroupID);
            OnPropertyChanged(() => ShadeColorName);
            OnPropertyChanged(() => ShadeColorHEXRGB);
        }

        /// <summary>
        /// Both colour IDs are copied unconditionally, while the name and the hex colour text are
        /// left unchanged when the incoming string is null or matched by IsIgnore.
        /// </summary>
        public override void Update(SiSBlockShadeColorInfo updateInfo)
        {
            base.Update(updateInfo);

            ShadeColorID = updateInfo.m_uiShadeColorID;
            ShadeGroupID = updateInfo.m_uiShadeGroupID;

            if (updateInfo.m_ShadeColorName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_ShadeColorName))
            {
                ShadeColorName = updateInfo.m_ShadeColorName;   
            }

            if (updateInfo.m_ShadeColorHEXRGB != null && !SiSStringTemplates.IsIgnore(updateInfo.m_ShadeColorHEXRGB))
            {
                ShadeColorHEXRGB = updateInfo.m_ShadeColorHEXRGB;
            }
        }
    }
}
