using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  public class SiCMaterialAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSMaterial>
  {
    /// <summary>
    /// All bits set mark the "select material" entry, which sorts ahead of every other
    /// non-favorite.
    /// </summary>
    private static readonly uint SelectMaterialId = 0xffffffff;

    public override SiESelectionTargetKind SelectionTargetKind
    {
      get { return SiESelectionTargetKind.Material; }
    }

    public override System.Windows.Media.ImageSource Icon
    {
      get
      {
        if (ItemInfo.m_tsIsFavorite ?? false)
          return SiCSidePanelHelper.GetApplicationImageResource("IDI_MaterialFavorite32");

        return SiCSidePanelHelper.GetApplicationImageResource("IDI_Material32");

      }
    }

    public override string AutomationId
    {
      get { return "Material_" + base.AutomationId; }
    }

    public bool IsFavorite
    {
      get { return ItemInfo.m_tsIsFavorite ?? false; }
    }

    public SiCMaterialAdapterViewModel(SiSMaterial itemInfo) 
      : base(itemInfo, (item => { return item.m_MaterialName; }), null)
    {
    }

    protected override object GetIdentifier(SiSMaterial info)
    {
      string identif = string.Empty;

      // A group prefix keeps equal material ids in different groups apart, e.g. group "G1" and id
      // 5 give "G1_5", while no group gives "5".
      if ((info.m_sGroupID != null) && (!SiSStringTemplates.IsIgnore(info.m_sGroupID)))
        identif = info.m_sGroupID + "_";

      identif += info.m_uiMaterialID.ToString();

      return identif;
    }

    /// <summary>
    /// Creates a new SiCSidePanelItemViewModel
    /// </summary>
    /// <returns>the new SiCSidePanelItemViewModel</returns>
    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      // The flat theme shows materials as text-only radio buttons.
      if (SiCThemeSettings.CurrentControlStyle == EControlStyle.FLAT)
        return new SiCRadioButtonTextOnlyViewModel(this);

      return new SiCRadioButtonViewModel(this);
    }

    public override void Update(SiSMaterial updateInfo)
    {
      base.Update(updateInfo);

      if(updateInfo.m_tsIsFavorite != null)
      {
        // Favorite changes also swap the icon, so Icon is raised alongside IsFavorite.
        SetField(ref ItemInfo.m_tsIsFavorite, updateInfo.m_tsIsFavorite, "IsFavorite");
        OnPropertyChanged("Icon");
      }
    }

    /// <summary>
    /// Fills the given response-data with values according to the
    /// adapter's selection.
    /// </summary>
    /// <param name="responseData">The data that needs to be filled</param>
    /// <param name="newSelectionStatus">value from the Checkbox</param>
    /// <param name="newRangeInfo">range info, not used in this VM</param>
    public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
    {
      responseData.m_Material = ItemInfo.DeepCopy();
      responseData.m_Material.isSelected = newSelectionStatus;
    }

    public override int CompareTo(SiIListItemInfoAdapterViewModel other)
    {
      var otherMat = other as SiCMaterialAdapterViewModel;
      if(otherMat == null)
      {
        return base.CompareTo(other);
      }

      // Negating puts favorites first: true.CompareTo(false) is 1, which becomes -1.
      var ret = -1 * IsFavorite.CompareTo(otherMat.IsFavorite);

      if (ret == 0)
      {
        if (IsFavorite)
        {
          // both items are of type "isFavorite" ==> order by name
          ret = base.CompareTo(otherMat);
        }
        else if (ItemInfo.m_uiMaterialID == SelectMaterialId)
        {
          // The own item is the select entry, so it goes first; two select entries compare as
          // equal.
          ret = (otherMat.ItemInfo.m_uiMaterialID == SelectMaterialId) ? 0 : -1;
        }
        else if (otherMat.ItemInfo.m_uiMaterialID == SelectMaterialId)
        {
          return 1;
        }
        else
        {
          // Non-favorites sort by description using the current culture.
          ret = Description.CompareTo(other.Description);
        }
      }

      return ret;
    }
  }
}
