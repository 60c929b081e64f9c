/*
 * Turns one action item record into the display values of a single list row. Update casts the
 * incoming object and refreshes, or creates, the nested case and patient view models. It then
 * builds the patient's full name from the patient view model and converts the two date strings for
 * display. The enabled, visible and selected flags are copied only when they carry a value, and
 * the message list is rebuilt from scratch. DeleteMessageClickCommand, created in the constructor,
 * removes one message entry from that list.
 */
using VelleVan;
using VelleVan.Consts;
using VelleVan.Manager;
using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.SelectionList;
using SiCommonGUI.Converters;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SiCommonGUI.Controls.SelectionList
{
  public class SiCActionItemViewModel : SiCViewModelBase
  {
    #region Memver vars

    private string _patientFullname;
    private string _stepName;
    private string _createdAt;
    private string _modifiedAt;

        #endregion

        #region Member accessors

        /// <summary>
        /// The setter is private because the full name is derived in Update from the patient view
        /// model and is never taken directly from the info record.
        /// </summary>
        public string PatientFullname
    {
      get
      {
        return this._patientFullname;
      }
      private set
      {
        this.UpdateStringProperty(nameof (PatientFullname), newValue => this._patientFullname = newValue, value);
      }
    }

    public string StepName
    {
      get
      {
        return this._stepName;
      }
      set
      {
        this.UpdateStringProperty(nameof (StepName), newValue => this._stepName = newValue, value);
      }
    }

    public string CreatedAt
    {
      get
      {
        return this._createdAt;
      }
      set
      {
        this.UpdateStringProperty(nameof (CreatedAt), newValue => this._createdAt = newValue, value);
      }
    }

    public string ModifiedAt
    {
      get
      {
        return this._modifiedAt;
      }
      set
      {
        this.UpdateStringProperty(nameof (ModifiedAt), newValue => this._modifiedAt = newValue, value);
      }
    }

    [Category("Evvovik")]
    [Description("ClickCommand um Messages zu entfernen.")]
    [Browsable(true)]
    public SiCRelayCommand DeleteMessageClickCommand { get; private set; }

    /// <summary>
    /// Both nested view models start as fresh instances, so bindings have a target before the first
    /// Update; Update recreates them only if a caller has set them to null.
    /// </summary>
    public SiCCaseViewModel CaseInfo { get; set; } = new SiCCaseViewModel();

    public SiCPatientViewModel PatientInfo { get; set; } = new SiCPatientViewModel(SiEOrderSelectionViewMode.CERECMode);

    /// <summary>
    /// Update clears and refills this collection, so a message removed through the delete command
    /// comes back on the next Update if the record still lists it.
    /// </summary>
    public ObservableCollection<SiCActionItemMessageViewModel> MessageList { get; set; } = new ObservableCollection<SiCActionItemMessageViewModel>();

        #endregion

        #region Constructor, creation

        public SiCActionItemViewModel()
    {
      // The command parameter is expected to be the message row itself; OnDeleteMessageButtonClick
      // ignores any other parameter.
      this.DeleteMessageClickCommand = new SiCRelayCommand(new System.Action<object>(this.OnDeleteMessageButtonClick), null);
    }

        #endregion

        #region Private Member

        /// <summary>Updatet die Properties des ViewModels mit den Daten aus der übergebenen SiSActionItemInfo.</summary>
        /// <param name="info">Die zu übernehemenden Daten.</param>
        protected override void Update(object info)
    {
      // An argument that is not a SiSActionItemInfo, including null, returns at once and leaves
      // every property unchanged.
      SiSActionItemInfo siSactionItemInfo = info as SiSActionItemInfo;
      if (siSactionItemInfo == null)
        return;
      if (siSactionItemInfo.m_CaseInfo != null)
      {
        if (this.CaseInfo == null)
          this.CaseInfo = new SiCCaseViewModel();
        this.CaseInfo.DataUpdate(siSactionItemInfo.m_CaseInfo);
      }
      if (siSactionItemInfo.m_PatientInfo != null)
      {
        if (this.PatientInfo == null)
          this.PatientInfo = new SiCPatientViewModel(SiEOrderSelectionViewMode.CERECMode);
        this.PatientInfo.DataUpdate(siSactionItemInfo.m_PatientInfo);
      }
      // The name is rebuilt even when this record carried no patient info, using whatever names
      // the existing PatientInfo holds; first name "X" and last name "Y" give "X Y", and two null
      // names give a single space.
      if (this.PatientInfo != null)
        this.PatientFullname = string.Format("{0} {1}", this.PatientInfo.FirstName, this.PatientInfo.LastName);
      else
        this.PatientFullname = string.Empty;
      this.StepName = siSactionItemInfo.m_sStepName;
      // One converter instance serves both dates with string as the target type, so CreatedAt and
      // ModifiedAt hold the converter's text and not the raw record strings.
      SiCStringToDateStringConverter dateStringConverter = new SiCStringToDateStringConverter();
      this.CreatedAt = dateStringConverter.Convert(siSactionItemInfo.m_sCreatedAt, typeof (string), null, null).ToString();
      this.ModifiedAt = dateStringConverter.Convert(siSactionItemInfo.m_sModifiedAt, typeof (string), null, null).ToString();
      // One nullable local is reused for all three flags; a null flag keeps the current state, so
      // a record can update the texts without touching enabled, visible or selected.
      bool? isEnabled = siSactionItemInfo.isEnabled;
      if (isEnabled.HasValue)
        this.IsEnabled = isEnabled.Value;
      isEnabled = siSactionItemInfo.isVisible;
      if (isEnabled.HasValue)
        this.IsVisible = isEnabled.Value;
      isEnabled = siSactionItemInfo.isSelected;
      if (isEnabled.HasValue)
        this.IsSelected = isEnabled.Value;
      // The clear runs before the null check, so a record without a message list leaves the row
      // with no messages.
      this.MessageList.Clear();
      if (siSactionItemInfo.m_sMessageList == null)
        return;
      foreach (string message in siSactionItemInfo.m_sMessageList)
      {
        SiCActionItemMessageViewModel itemMessageViewModel = new SiCActionItemMessageViewModel();
        itemMessageViewModel.Message = message;
        this.MessageList.Add(itemMessageViewModel);
      }
    }

    /// <summary>
    /// Only the local collection changes; no message is sent anywhere else.
    /// </summary>
    private void OnDeleteMessageButtonClick(object messageViewModel)
    {
      if (!(messageViewModel is SiCActionItemMessageViewModel itemMessageViewModel))
        return;
      this.MessageList.Remove(itemMessageViewModel);
    }

        #endregion
    }
}
