using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using SiCommonGUI.Storage;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
  /// <summary>
  /// Singleton model of the archived restorations of the CAM server cache, each with the jobs it
  /// was produced in.
  /// </summary>
  public class SiCStackArchiveRestorationModel : SiCCAMListModel<SiCCAMArchivedRestorationInfoViewModel>
  {
    private static readonly SiCStackArchiveRestorationModel _instance = new SiCStackArchiveRestorationModel();
    private string _tabHeaderText;

    private SiCStackArchiveRestorationModel()
      : base(restoration => restoration.GUID, restoration => restoration.GeneratedAt, restoration => restoration.DeviceType,
             restoration => restoration.IsSelected, (restoration, isSelected) => restoration.IsSelected = isSelected,
             restoration => restoration.Patient + " " + restoration.Dentist + " " + restoration.MaterialName)
    {
      SiCCAMServerCache.Instance.OnRestorationsAdded += OnServerCacheChanged;
      SiCCAMServerCache.Instance.OnRestorationsRemoved += OnServerCacheChanged;
      SiCCAMServerCache.Instance.OnRestorationsUpdated += OnServerCacheChanged;
    }

    public static SiCStackArchiveRestorationModel Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// The control that shows the list, the one constructed last.
    /// </summary>
    public SiCStackArchiveRestorationControl ArchiveRestorationControl { get; set; }

    public ListCollectionView ArchivedRestorationCollectionView
    {
      get { return ItemsView; }
    }

    public int SelectedRestorationsCount
    {
      get { return SelectedItemsCount; }
    }

    /// <summary>
    /// The control's tab header text followed by the number of archived restorations.
    /// </summary>
    public string TabHeaderText
    {
      get { return _tabHeaderText; }
      private set { SetField(ref _tabHeaderText, value); }
    }

    public void UpdateTabHeaderText()
    {
      TabHeaderText = string.Format("{0} ({1})", ArchiveRestorationControl?.TabHeaderDefaultText, Items.Count);
    }

    protected override IEnumerable<SiCCAMArchivedRestorationInfoViewModel> LoadItems()
    {
      return SiCCAMServerCache.Instance.Restorations.Where(restoration => restoration.m_bIsArchived)
        .Select(restoration => new SiCCAMArchivedRestorationInfoViewModel(restoration, restoration.m_Jobs)).ToList();
    }
  }
}
