/*
 * Keeps the archived printing jobs of the CAM server cache as a filtered list, newest first, built
 * on SiCCAMListModel. The constructor subscribes to the cache's job events but does not fill the
 * list, so it stays empty and ignores those events until InitializeCollections is called, as
 * SiCStackArchiveModel does. The tab header shows a count only after UpdateTabHeaderText is
 * called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using SiCAMManagedStructures;
using SiCommonGUI.Storage;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
  /// <summary>
  /// Singleton model of the archived printing jobs of the CAM server cache.
  /// </summary>
  public class SiCStackArchivePrintingJobModel : SiCCAMListModel<SiCCAMArchivedPrintingJobInfoViewModel>
  {
    private static readonly SiCStackArchivePrintingJobModel _instance = new SiCStackArchivePrintingJobModel();
    private string _tabHeaderText;

    /// <summary>
    /// No production state selector or status states are passed, so the status filter has no
    /// entries and lets every job through.
    /// </summary>
    private SiCStackArchivePrintingJobModel()
      : base(job => job.JobGUID, job => job.GeneratedAt, job => job.DeviceType, job => job.IsSelected, (job, isSelected) => job.IsSelected = isSelected,
             job => job.DisplayName + " " + job.MaterialName)
    {
      SiCCAMServerCache.Instance.OnJobsAdded += OnServerCacheChanged;
      SiCCAMServerCache.Instance.OnJobsRemoved += OnServerCacheChanged;
      SiCCAMServerCache.Instance.OnJobsUpdated += OnServerCacheChanged;
    }

    public static SiCStackArchivePrintingJobModel Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// The control that shows the list, the one constructed last.
    /// </summary>
    public SiCStackArchivePrintingJobControl ArchivePrintingJobControl { get; set; }

    public ListCollectionView ArchivedPrintingJobCollectionView
    {
      get { return ItemsView; }
    }

    public int SelectedPrintingJobsCount
    {
      get { return SelectedItemsCount; }
    }

    /// <summary>
    /// The control's tab header text followed by the number of archived printing jobs.
    /// </summary>
    public string TabHeaderText
    {
      get { return _tabHeaderText; }
      private set { SetField(ref _tabHeaderText, value); }
    }

    public void UpdateTabHeaderText()
    {
      // Counts all loaded Items, not only those the filters show; without a control, the text
      // before the count is empty.
      TabHeaderText = string.Format("{0} ({1})", ArchivePrintingJobControl?.TabHeaderDefaultText, Items.Count);
    }

    protected override IEnumerable<SiCCAMArchivedPrintingJobInfoViewModel> LoadItems()
    {
      return SiCCAMServerCache.Instance.Jobs.Where(job => job.m_bIsPrintingJob && job.m_eProductionState == SiEProductionState.eArchived)
        .Select(job => new SiCCAMArchivedPrintingJobInfoViewModel(job)).ToList();
    }
  }
}
