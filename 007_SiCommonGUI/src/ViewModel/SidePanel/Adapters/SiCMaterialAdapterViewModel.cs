/*
 * Adapts one SiSMaterial record for the side panel. It picks the icon from the favorite flag,
 * builds an identifier from the group and material id, takes partial updates of the favorite flag
 * and sends a copied record in selection responses. CompareTo puts favorites first and orders them
 * by the base comparison. Non-favorites come next, with the material id SelectMaterialId ahead of
 * the rest and the remainder ordered by Description.
 */
using System;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCMaterialAdapterViewModel :
        SiCListItemInfoAdapterViewModel<SiSMaterial>
    {
        /// <summary>
        /// (uint)-1 wrapped by unchecked is uint.MaxValue, 4294967295. CompareTo sorts a
        /// non-favorite with this id before other non-favorites.
        /// </summary>
        private static readonly uint SelectMaterialId = unchecked((uint)-1);
        public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.WORK_PIECE;

        public override ImageSource Icon
        {
            get
            {
                // A null favorite flag counts as not favorite.
                var isFavortie = ItemInfo.m_tsIsFavorite.GetValueOrDefault();
                if (isFavortie)
                {
                    return SiCSidePanelHelper.GetApplicationImageResource(@"IDI_MaterialFavorite32");
                }
                return SiCSidePanelHelper.GetApplicationImageResource(@"IDI_Material32");
            }
        }

        public override string AutomationId => "Material_" + base.AutomationId;

        public bool IsFavorite => ItemInfo.m_tsIsFavorite.GetValueOrDefault();

        public SiCMaterialAdapterViewModel(SiSMaterial itemInfo) 
            : base(itemInfo, (item) => { return item.m_MaterialName; })
        {

        }

        #region implementation

        protected override object GetIdentifier(SiSMaterial info)
        {
            // Group G1 with id 12 gives the identifier G1_12; a null or ignore-template group
            // gives just 12.
            string identifier = string.Empty;

            if (info.m_sGroupID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(info.m_sGroupID))
            {
                identifier = info.m_sGroupID + "_";
            }
            identifier += info.m_uiMaterialID.ToString();

            return identifier;
        }

        public override Items.SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // The flat num-pad control style uses the text-only radio button; every other style
            // uses the plain one.
            if(SiCThemeSettings.CurrentControlStyle == EControlStyle.eFlatNumPadControlStyle)
            {
                return new SiCRadioButtonTextOnlyViewModel(this);
            }
            return new SiCRadioButtonViewModel(this);
        }

        public override void Update(SiSMaterial updateInfo)
        {
            base.Update(updateInfo);
            // Only a flag that has a value is taken over, so a null flag in an update leaves the
            // stored one unchanged. IsFavorite and Icon both depend on the flag.
            if (updateInfo.m_tsIsFavorite.HasValue)
            {
                this.SetField(ref ItemInfo.m_tsIsFavorite, updateInfo.m_tsIsFavorite, nameof(IsFavorite));
                OnPropertyChanged(nameof(Icon));
            }
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // The selection flag is then set on this copy, not on ItemInfo.
            responseData.m_Material = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.m_Material.isSelected = newSelectionStatus;
        }

        public override int CompareTo(SiIListItemInfoAdapterViewModel other)
        {
            // Comparisons with an adapter that is not a material adapter use the base ordering.
            if (!(other is SiCMaterialAdapterViewModel otherMaterialAdapter))
            {
                return base.CompareTo(other);
            }

            // bool.CompareTo orders false before true, so negating it puts favorites first: a
            // favorite against a non-favorite gives -1.
            int compareResult = -1 * this.IsFavorite.CompareTo(otherMaterialAdapter.IsFavorite);

            if (compareResult == 0)
            {
                if (this.IsFavorite)
                {
                    compareResult = base.CompareTo(otherMaterialAdapter);
                }
                else
                {
                    // Among non-favorites, SelectMaterialId sorts first, and two entries that both
                    // carry it compare equal.
                    if (this.ItemInfo.m_uiMaterialID == SelectMaterialId)
                    {
                        compareResult = (otherMaterialAdapter.ItemInfo.m_uiMaterialID == SelectMaterialId) ? 0 : -1;
                    }
                    else if (otherMaterialAdapter.ItemInfo.m_uiMaterialID == SelectMaterialId)
                    {
                        return 1;
                    }
                    else
                    {
                        // The remaining non-favorites are ordered by Description.
                        compareResult = this.Description.CompareTo(other.Description);
                    }
                }      
            }

            return compareResult;
        }
        #endregion
    }
}
