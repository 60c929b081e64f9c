/*
 * Turns a material record into a bindable list item whose properties are stored in the wrapped
 * SiSMaterial and changed through SetField by reference. OnItemInfoChanged announces all six
 * properties when the record is replaced, and Update merges an incoming record so that only fields
 * carrying a value overwrite the current ones.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    public class SiCMaterialViewModel : SiCListItemInfoViewModel<SiSMaterial>
    {
        public uint MaterialID
        {
            get => ItemInfo.m_uiMaterialID;
            private set => SetField(ref ItemInfo.m_uiMaterialID, value, () => MaterialID);
        }

        public string MaterialName
        {
            get => GetFieldValue(ref ItemInfo.m_MaterialName);
            private set => SetField(ref ItemInfo.m_MaterialName, value, () => MaterialName);
        }

        public string ImageID
        {
            get => GetFieldValue(ref ItemInfo.m_ImageID);
            private set => SetField(ref ItemInfo.m_ImageID, value, () => ImageID);
        }

        /// <summary>
        /// IsFavorite, ShowCheckbox and IsChecked read as false whenever the underlying nullable
        /// field is null.
        /// </summary>
        public bool IsFavorite
        {
            get => ItemInfo.m_tsIsFavorite ?? default;
            private set => SetField(ref ItemInfo.m_tsIsFavorite, value, () => IsFavorite);
        }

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

        public SiCMaterialViewModel(SiSMaterial itemInfo)
            : base(itemInfo)
        {
        }

        protected override void OnItemInfoChanged(SiSMaterial oldValue, SiSMaterial newValue)
        {
            base.OnItemInfoChanged(oldValue, newValue);

            OnPropertyChanged(() => MaterialID);
            OnPropertyChanged(() => MaterialName);
            OnPropertyChanged(() => ImageID);
            OnPropertyChanged(() => IsFavorite);
            OnPropertyChanged(() => ShowCheckbox);
            OnPropertyChanged(() => IsChecked);
        }

        /// <summary>
        /// MaterialID is always replaced, so an update must carry the correct ID even when it only
        /// means to change a flag.
        /// </summary>
        public override void Update(SiSMaterial updateInfo)
        {
            base.Update(updateInfo);

            MaterialID = updateInfo.m_uiMaterialID;

            // A null string, or one matched by IsIgnore, leaves the current name or image ID
            // untouched.
            if (updateInfo.m_MaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_MaterialName))
            {
                MaterialName = updateInfo.m_MaterialName;
            }

            if (updateInfo.m_ImageID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_ImageID))
            {
                ImageID = updateInfo.m_ImageID;
            }

            // Each flag changes only when set in the update; for example, m_tsIsFavorite = true
            // with the other two flags null marks the item as a favourite and keeps the checkbox
            // state.
            if (updateInfo.m_tsIsFavorite != null)
            {
                IsFavorite = updateInfo.m_tsIsFavorite.Value;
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
