namespace SiCommonGUI.Controls.SelectionList.Stack
{
  /// <summary>
  /// Singleton of the archive as a whole: its restorations, blanks and printing jobs are filled
  /// while the archive is shown, and its shortcuts apply to all three lists.
  /// </summary>
  public class SiCStackArchiveModel
  {
    private static readonly SiCStackArchiveModel _instance = new SiCStackArchiveModel();

    private SiCStackArchiveModel()
    {
    }

    public static SiCStackArchiveModel Instance
    {
      get { return _instance; }
    }

    public void InitializeCollections()
    {
      SiCStackArchiveRestorationModel.Instance.InitializeCollections();
      SiCStackArchiveBlankModel.Instance.InitializeCollections();
      SiCStackArchivePrintingJobModel.Instance.InitializeCollections();
    }

    public void ClearCollections()
    {
      SiCStackArchiveRestorationModel.Instance.ClearCollections();
      SiCStackArchiveBlankModel.Instance.ClearCollections();
      SiCStackArchivePrintingJobModel.Instance.ClearCollections();
    }

    public void OnCtrlAPressed()
    {
      SiCStackArchiveRestorationModel.Instance.OnCtrlAPressed();
      SiCStackArchiveBlankModel.Instance.OnCtrlAPressed();
      SiCStackArchivePrintingJobModel.Instance.OnCtrlAPressed();
    }

    public void OnEscPressed()
    {
      SiCStackArchiveRestorationModel.Instance.OnEscPressed();
      SiCStackArchiveBlankModel.Instance.OnEscPressed();
      SiCStackArchivePrintingJobModel.Instance.OnEscPressed();
    }
  }
}
