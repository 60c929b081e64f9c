using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using SiCAMManagedStructures;
using SiCommonGUI.Storage;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
  /// <summary>
  /// Singleton model of the active jobs list: the jobs of the CAM server cache that are still being
  /// stacked, calculated or previewed.
  /// </summary>
  public class SiCCAMActiveJobModel : SiCCAMListModel<SiCCAMJobInfoViewModel>
  {
    private static readonly SiEProductionState[] _activeJobStates =
    {
      SiEProductionState.eProcessingJobs,
      SiEProductionState.eCalculatingStackSuccess,
      SiEProductionState.eCalculatingStackFailed,
      SiEProductionState.eStackPreviewAvailable,
      SiEProductionState.eStackPrintingPreviewAvailable
    };

    private static readonly SiCCAMActiveJobModel _instance = new SiCCAMActiveJobModel();

    private SiCCAMActiveJobModel()
      : base(job => job.JobGUID, job => job.GeneratedAt, job => job.DeviceType, job => job.IsSelected, (job, isSelected) => job.IsSelected = isSelected,
             job => job.DisplayName + " " + job.BlankName + " " + job.MaterialName, job => job.ProductionState, _activeJobStates)
    {
      SiCCAMServerCache.Instance.OnJobsAdded += OnServerCacheChanged;
      SiCCAMServerCache.Instance.OnJobsRemoved += OnServerCacheChanged;
      SiCCAMServerCache.Instance.OnJobsUpdated += OnServerCacheChanged;
      InitializeCollections();
    }

    public static SiCCAMActiveJobModel Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// The control that shows the list, the one constructed last.
    /// </summary>
    public SiCCAMActiveJobControl Control { get; set; }

    public ListCollectionView JobCollectionView
    {
      get { return ItemsView; }
    }

    public int SelectedJobsCount
    {
      get { return SelectedItemsCount; }
    }

    /// <summary>
    /// Whether an item in this production state belongs to a job that is still in work.
    /// </summary>
    public bool IsActiveJob(SiEProductionState productionState)
    {
      return _activeJobStates.Contains(productionState);
    }

    protected override IEnumerable<SiCCAMJobInfoViewModel> LoadItems()
    {
      return SiCCAMServerCache.Instance.Jobs.Where(job => IsActiveJob(job.m_eProductionState)).Select(job => new SiCCAMJobInfoViewModel(job)).ToList();
    }
  }
}
