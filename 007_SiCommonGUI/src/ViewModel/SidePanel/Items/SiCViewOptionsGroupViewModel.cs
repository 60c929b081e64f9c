/*
 * Groups view-options items for the side panel and derives display state from each item as it is
 * added. The constructor reads the configured visual mode. OnItemAdded does three things: it turns
 * the item's view-options mode into the Global, Ronde and Block flags; it places lateral item
 * types into six named aspect slots; and it sets the jaw side and, in compact mode, a tooth label.
 * Each added item overwrites what earlier items set. The result is that the last item added
 * decides the flags, the slot contents and the tooth information.
 */
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
  public class SiCViewOptionsGroupViewModel : SiCGroupViewModel
  {
    /// <summary>
    /// Compact mode enables building the LocalToothInfo label in OnItemAdded.
    /// </summary>
    public enum VisualModeType { Default, Compact };

    /// <summary>
    /// Written by OnItemAdded. After a recognised mode, no more than one of the first three flags
    /// is true.
    /// </summary>
    private bool _isGlobal;
    private bool _isRonde;
    private bool _isBlock;
    private bool _isUpperJawView;

    #region aspect panel viewmodels
    private SiCSidePanelItemViewModel _AspectOcclusalTopViewModel;
    private SiCSidePanelItemViewModel _AspectLingualRightViewModel;
    private SiCSidePanelItemViewModel _AspectBuccalLeftViewModel;
    private SiCSidePanelItemViewModel _AspectDistalBackViewModel;
    private SiCSidePanelItemViewModel _AspectMesialFrontViewModel;
    private SiCSidePanelItemViewModel _AspectCervicalBottomViewModel;
    private string _localToothInfo;
    #endregion
    public bool IsGlobal
    {
      get => _isGlobal;
      set
      {
        // The new value is stored before the comparison, and listeners are notified only when the
        // value actually changed.
        bool prevValue = _isGlobal;
        _isGlobal = value;
        if (prevValue != _isGlobal)
        {
          OnPropertyChanged(nameof(IsGlobal)); ;
        }
      }
    }

    public bool IsRonde
    {
      get => _isRonde;
      set
      {
        var prevValue = _isRonde;
        _isRonde = value;
        if (prevValue != _isRonde)
        {
          OnPropertyChanged(nameof(IsRonde)); ;
        }
      }
    }

    public bool IsBlock
    {
      get => _isBlock;
      set
      {
        var prevValue = _isBlock;
        _isBlock = value;
        if (prevValue != _isBlock)
        {
          OnPropertyChanged(nameof(IsBlock)); ;
        }
      }
    }

    #region aspects viewmodels
    /// <summary>
    /// Unlike the flag setters, the aspect setters notify on every assignment, even when the same
    /// item is assigned again.
    /// </summary>
    public SiCSidePanelItemViewModel AspectOcclusalTopViewModel
    {
      get => _AspectOcclusalTopViewModel;
      set
      {
        _AspectOcclusalTopViewModel = value;
        OnPropertyChanged(nameof(AspectOcclusalTopViewModel));
      }
    }

    public SiCSidePanelItemViewModel AspectLingualRightViewModel
    {
      get => _AspectLingualRightViewModel;
      set
      {
        _AspectLingualRightViewModel = value;
        OnPropertyChanged(nameof(AspectLingualRightViewModel));
      }
    }

    public SiCSidePanelItemViewModel AspectBuccalLeftViewModel
    {
      get => _AspectBuccalLeftViewModel;
      set
      {
        _AspectBuccalLeftViewModel = value;
        OnPropertyChanged(nameof(AspectBuccalLeftViewModel));
      }
    }

    public SiCSidePanelItemViewModel AspectDistalBackViewModel
    {
      get => _AspectDistalBackViewModel;
      set
      {
        _AspectDistalBackViewModel = value;
        OnPropertyChanged(nameof(AspectDistalBackViewModel));
      }
    }

    public SiCSidePanelItemViewModel AspectMesialFrontViewModel
    {
      get => _AspectMesialFrontViewModel;
      set
      {
        _AspectMesialFrontViewModel = value;
        OnPropertyChanged(nameof(AspectMesialFrontViewModel));
      }
    }

    public SiCSidePanelItemViewModel AspectCervicalBottomViewModel
    {
      get => _AspectCervicalBottomViewModel;
      set
      {
        _AspectCervicalBottomViewModel = value;
        OnPropertyChanged(nameof(AspectCervicalBottomViewModel));
      }
    }
    #endregion

    /// <summary>
    /// Notifies on every assignment without comparing to the previous value.
    /// </summary>
    public bool IsUpperJawView
    {
      get => _isUpperJawView;
      set
      {
        _isUpperJawView = value;
        OnPropertyChanged(nameof(IsUpperJawView));
      }
    }

    /// <summary>
    /// Holds a single mapped tooth number or a "first-second" range. It is set only in compact
    /// mode.
    /// </summary>
    public string LocalToothInfo
    {
      get => _localToothInfo;
      set
      {
        _localToothInfo = value;
        OnPropertyChanged(nameof(LocalToothInfo));
      }
    }

    /// <summary>
    /// A plain auto-property, so changes after construction raise no notification to bindings.
    /// </summary>
    public VisualModeType VisualMode { get; set; }

    public SiCViewOptionsGroupViewModel(string groupId) : base(groupId)
    {
      // The configuration is read once, here; later configuration changes do not affect an
      // existing group.
      if (SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.OpenViewOptionsInCompactMode)
      {
        VisualMode = VisualModeType.Compact;
      }
      else
      {
        VisualMode = VisualModeType.Default;
      }
    }


    protected override void OnItemAdded(SiCSidePanelItemViewModel item)
    {
      // Items whose adapter is not a view-options adapter leave the group state unchanged.
      if (item.Adapter is SiCViewOptionsItemInfoAdapterViewModel a)
      {
        if (a.ViewOptionsMode == VelleVan.Consts.SiEViewOptionsMode.Global)
        {
          IsGlobal = true;
          IsRonde = false;
          IsBlock = false;
        }
        else if (a.ViewOptionsMode == VelleVan.Consts.SiEViewOptionsMode.Ronde)
        {
          IsGlobal = false;
          IsRonde = true;
          IsBlock = false;
        }
        else if (a.ViewOptionsMode == VelleVan.Consts.SiEViewOptionsMode.CaseDetails)
        {
          IsGlobal = false;
          IsRonde = false;
          IsBlock = true;
        }
        else if (a.ViewOptionsMode == VelleVan.Consts.SiEViewOptionsMode.Tooth)
        {
          // Tooth mode clears all three flags. Modes not listed here leave the flags as the
          // previous item set them.
          IsGlobal = false;
          IsRonde = false;
          IsBlock = false;
        }


        // handle tooth aspects
        switch (a.ItemInfo.m_eViewOptionsItemType)
        {
          // Each lateral type fills exactly one aspect slot, and other item types fill none. A
          // later item of the same type replaces the earlier one in its slot.
          case VelleVan.Consts.SiEViewOptionsItemType.Lateral1:
            AspectBuccalLeftViewModel = item;
            break;
          case VelleVan.Consts.SiEViewOptionsItemType.Lateral6:
            AspectCervicalBottomViewModel = item;
            break;
          case VelleVan.Consts.SiEViewOptionsItemType.Lateral3:
            AspectDistalBackViewModel = item;
            break;
          case VelleVan.Consts.SiEViewOptionsItemType.Lateral4:
            AspectLingualRightViewModel = item;
            break;
          case VelleVan.Consts.SiEViewOptionsItemType.Lateral2:
            AspectMesialFrontViewModel = item;
            break;
          case VelleVan.Consts.SiEViewOptionsItemType.Lateral5:
            AspectOcclusalTopViewModel = item;
            break;
        }

        // The positive check makes the uint cast safe. A zero or negative number skips the jaw and
        // label steps, so the previous values remain.
        if (a.ItemInfo.m_nToothNumber > 0)
        {
          var toothNumber = (uint)a.ItemInfo.m_nToothNumber;
          var jawType = Managers.SiCOdontogramManager.GetJawType(toothNumber);

          // The jaw is decided only from the first tooth number, never the second.
          IsUpperJawView = (jawType == SiCOdontogramManager.SiEJawType.Upper);

          if (VisualMode == VisualModeType.Compact)
          {
            // Overwrites any earlier label. If the manager maps the two numbers to 14 and 16, the
            // label becomes "14-16"; with no second tooth it is just "14".
            this.LocalToothInfo = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(toothNumber).ToString();

            if (a.ItemInfo.m_nToothNumber2nd > 0)
            {
              var secondToothNumber = (uint)a.ItemInfo.m_nToothNumber2nd;
              this.LocalToothInfo += "-" + SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(secondToothNumber).ToString();
            }
          }
        }
      }
    }
  }
}
