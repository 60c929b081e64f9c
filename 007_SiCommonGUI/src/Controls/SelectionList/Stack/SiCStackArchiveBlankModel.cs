/*
 * Lists the archived blanks of the CAM server cache, each paired with its jobs. The singleton
 * subscribes to the cache's blank events at once, but its list stays empty and ignores them until
 * InitializeCollections is called, as SiCStackArchiveModel does for all archive lists.
 */
using System.Collections.Generic;
using System.Linq;
using SiCAMManagedStructures;
using SiCommonGUI.Storage;
using SiManagedCAMServerWrapper;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
  /// <summary>
  /// Singleton model of the archived blanks of the CAM server cache, each with the jobs it was
  /// ground in.
  /// </summary>
  public class SiCStackArchiveBlankModel : SiCCAMListModel<SiCCAMArchivedBlankInfoViewModel>
  {
    private static readonly SiCStackArchiveBlankModel _instance = new SiCStackArchiveBlankModel();

    /// <summary>
    /// No production state selector or status filter states are passed, so StatusFilters stays
    /// empty and the status filter lets every blank through.
    /// </summary>
    private SiCStackArchiveBlankModel()
      : base(blank => blank.BlankGUID, blank => blank.GeneratedAt, blank => blank.DeviceType, blank => blank.IsSelected, (blank, isSelected) => blank.IsSelected = isSelected,
             blank => blank.DisplayName + " " + blank.BlankName + " " + blank.MaterialName)
    {
      SiCCAMServerCache.Instance.OnBlanksAdded += OnServerCacheChanged;
      SiCCAMServerCache.Instance.OnBlanksRemoved += OnServerCacheChanged;
      SiCCAMServerCache.Instance.OnBlanksUpdated += OnServerCacheChanged;
    }

    public static SiCStackArchiveBlankModel Instance
    {
      get { return _instance; }
    }

    protected override IEnumerable<SiCCAMArchivedBlankInfoViewModel> LoadItems()
    {
      // A null m_Jobs becomes an empty list, so every view model gets a job list.
      return SiCCAMServerCache.Instance.Blanks.Where(blank => blank.m_eProductionState == SiEProductionState.eArchived)
        .Select(blank => new SiCCAMArchivedBlankInfoViewModel(blank, blank.m_Jobs ?? new List<SManagedCamJobInfo>())).ToList();
    }
  }
}
