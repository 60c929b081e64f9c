/*
 * Exposes a block record as a bindable list item, with each property backed directly by a field of
 * the wrapped SiSBlockInfo. Getters read from ItemInfo and setters route through SetField by
 * reference, so the record stays the single store of state. Replacing the record raises a
 * notification for all nine properties in OnItemInfoChanged, and Update merges an incoming record
 * into the current one, treating null values as absent.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    public class SiCBlockInfoViewModel : SiCListItemInfoViewModel<SiSBlockInfo>
    {
        public int ID
        {
            get => ItemInfo.nID;
            private set => SetField(ref ItemInfo.nID, value, () => ID);
        }

        public string Name
        {
            get => GetFieldValue(ref ItemInfo.sName);
            private set => SetField(ref ItemInfo.sName, value, () => Name);
        }

        public string BlockCompanyName
        {
            get => GetFieldValue(ref ItemInfo.sBlockCompanyName);
            private set => SetField(ref ItemInfo.sBlockCompanyName, value, () => BlockCompanyName);
        }

        public string BlockMaterialName
        {
            get => GetFieldValue(ref ItemInfo.sBlockMaterialName);
            private set => SetField(ref ItemInfo.sBlockMaterialName, value, () => BlockMaterialName);
        }

        public int Attrs
        {
            get => ItemInfo.nAttrs;
            private set => SetField(ref ItemInfo.nAttrs, value, () => Attrs);
        }

        /// <summary>
        /// The three nullable flags (ShowCheckbox, IsChecked, IsRonde) read as false while their
        /// fields are null.
        /// </summary>
        public bool ShowCheckbox
        {
            get => ItemInfo.m_tsShowCheckbox ?? default;
            private set => SetField(ref ItemInfo.m_tsShowCheckbox, value, () => ShowCheckbox);
        }

        public bool IsChecked
        {
            get => ItemInfo.m_tsIsChecked ?? default;
            private set => SetField(ref ItemInfo.m_tsIsChecked, value, () => IsChecked);
        }

        public string ImageID
        {
            get => GetFieldValue(ref ItemInfo.sImageID);
            private set => SetField(ref ItemInfo.sImageID, value, () => ImageID);
        }

        public bool IsRonde
        {
            get => ItemInfo.m_isRonde ?? default;
            private set => SetField(ref ItemInfo.m_isRonde, value, () => IsRonde);
        }

        public SiCBlockInfoViewModel(SiSBlockInfo itemInfo)
            : base(itemInfo)
        {
        }

        /// <summary>
        /// A replaced record can differ in any field, so every property is announced rather than
        /// comparing old and new values.
        /// </summary>
        protected override void OnItemInfoChanged(SiSBlockInfo oldValue, SiSBlockInfo newValue)
        {
            base.OnItemInfoChanged(oldValue, newValue);

            OnPropertyChanged(() => ID);
            OnPropertyChanged(() => Name);
            OnPropertyChanged(() => BlockCompanyName);
            OnPropertyChanged(() => BlockMaterialName);
            OnPropertyChanged(() => Attrs);
            OnPropertyChanged(() => ShowCheckbox);
            OnPropertyChanged(() => IsChecked);
            OnPropertyChanged(() => ImageID);
            OnPropertyChanged(() => IsRonde);
        }

        public override void Update(SiSBlockInfo updateInfo)
        {
            base.Update(updateInfo);

            // ID and Attrs are plain values with no absent state, so they are always copied, even
            // when zero.
            ID = updateInfo.nID;

            // Names and the image ID are kept when the incoming string is null or matched by
            // IsIgnore; for example, an update with sName null and sImageID set changes only
            // ImageID among the strings.
            if (updateInfo.sName != null && !SiSStringTemplates.IsIgnore(updateInfo.sName))
            {
                Name = updateInfo.sName;   
            }

            if (updateInfo.sBlockCompanyName != null && !SiSStringTemplates.IsIgnore(updateInfo.sBlockCompanyName))
            {
                BlockCompanyName = updateInfo.sBlockCompanyName;
            }

            if (updateInfo.sBlockMaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.sBlockMaterialName))
            {
                BlockMaterialName = updateInfo.sBlockMaterialName;
            }

            Attrs = updateInfo.nAttrs;

            // Nullable flags are copied only when a value is present, so a null m_tsIsChecked
            // keeps the existing checked state while false clears it.
            if (updateInfo.m_tsShowCheckbox != null)
            {
                ShowCheckbox = updateInfo.m_tsShowCheckbox.Value;
            }

            if (updateInfo.m_tsIsChecked != null)
            {
                IsChecked = updateInfo.m_tsIsChecked.Value;
            }

            if (updateInfo.sImageID != null && !SiSStringTemplates.IsIgnore(updateInfo.sImageID))
            {
                ImageID = updateInfo.sImageID;
            }

            if (updateInfo.m_isRonde != null)
            {
                IsRonde = updateInfo.m_isRonde.Value;
            }
        }
    }
}
