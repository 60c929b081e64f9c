/*
 * Wraps a block company record in a bindable list item view model whose properties read and write
 * the record's fields in place. Each setter passes its field by reference to SetField along with
 * the property selector, so the record itself holds the state and no separate copy exists here. A
 * whole new record triggers OnItemInfoChanged, which announces every property, while Update merges
 * an incoming record field by field.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    public class SiCBlockCompanyInfoViewModel : SiCListItemInfoViewModel<SiSBlockCompanyInfo>
    {
        public string Name
        {
            get => GetFieldValue(ref ItemInfo.m_Name);
            private set => SetField(ref ItemInfo.m_Name, value, () => Name);
        }

        public uint ID
        {
            get => ItemInfo.m_uiID;
            private set => SetField(ref ItemInfo.m_uiID, value, () => ID);
        }

        public string ImageID
        {
            get => GetFieldValue(ref ItemInfo.m_ImageID);
            private set => SetField(ref ItemInfo.m_ImageID, value, () => ImageID);
        }

        /// <summary>
        /// A flag left null in the record reads as false here.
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

        public SiCBlockCompanyInfoViewModel(SiSBlockCompanyInfo itemInfo)
            : base(itemInfo)
        {
        }

        protected override void OnItemInfoChanged(SiSBlockCompanyInfo oldValue, SiSBlockCompanyInfo newValue)
        {
            base.OnItemInfoChanged(oldValue, newValue);

            OnPropertyChanged(() => Name);
            OnPropertyChanged(() => ID);
            OnPropertyChanged(() => ImageID);
            OnPropertyChanged(() => ShowCheckbox);
            OnPropertyChanged(() => IsChecked);
        }

        /// <summary>
        /// Strings and flags are optional in the update: a null string, a string matched by
        /// IsIgnore, or a null flag leaves the current value, so an update carrying only
        /// m_tsIsChecked = true changes just IsChecked among those. ID is always overwritten, even
        /// with zero.
        /// </summary>
        public override void Update(SiSBlockCompanyInfo updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo.m_Name != null && !SiSStringTemplates.IsIgnore(updateInfo.m_Name))
            {
                Name = updateInfo.m_Name;
            }

            ID = updateInfo.m_uiID;

            if (updateInfo.m_ImageID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_ImageID))
            {
                ImageID = updateInfo.m_ImageID;
            }

            if (updateInfo.m_tsShowCheckbox != null)
            {
                ShowCheckbox = updateInfo.m_tsShowCheckbox.Value;
            }

            if (updateInfo.m_tsIsChecked != null)
            {
                IsChecked = updateInfo.m_tsIsChecked.Value;
            }
        }
    }
}
