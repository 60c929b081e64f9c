/*
 * Handles the language command raised from toggle buttons and keeps the language list's selection
 * marks in step with the active culture. The static constructor creates the single instance first
 * and then registers a class-wide command binding for every ToggleButton, so any toggle that
 * invokes ConfigLanguageCommand reaches DoConfigLanguageCommand on that instance. The handler
 * takes the language from the button's data context and asks the configuration manager to switch
 * culture. On failure it shows a translated error box. On success it sends a RESET_SICAD process
 * message through the selection-list manager and then moves the selected mark in the shared
 * language model from the old culture to the new one.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Windows;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Config
{
  public class SiCConfigLanguageController
  {
    #region TOP

    private static readonly SiCConfigLanguageController _instance;

    private static readonly RoutedUICommand configLanguageCommand;

    private SiCConfigLanguageModel configInfoLanguageModel = new SiCConfigLanguageModel();

    private SiCConfigLanguageController()
    {
    }

    public static SiCConfigLanguageController Instance
    {
      get
      {
        return _instance;
      }
    }

    static SiCConfigLanguageController()
    {
      // The instance must exist before the binding below, because the handler delegates are taken
      // from Instance; with a null instance their creation would fail.
      _instance = new SiCConfigLanguageController();

      //command
      configLanguageCommand = new RoutedUICommand(
          "description",
          "ConfigLanguageCommand",
          typeof(SiCConfigLanguageController)
      );

      //add binding for toggle buttons
      CommandManager.RegisterClassCommandBinding(
          typeof(ToggleButton),
          new CommandBinding(ConfigLanguageCommand,
                              Instance.DoConfigLanguageCommand,
                              Instance.CanDoConfigLanguageCommand)
      );
    }

    public SiCConfigLanguageModel ConfigInfoLanguageModel
    {
      get
      {
        return configInfoLanguageModel;
      }
    }

    public static RoutedUICommand ConfigLanguageCommand
    {
      get
      {
        return configLanguageCommand;
      }
    }

    #endregion // TOP

    #region Binding

    private void CanDoConfigLanguageCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void DoConfigLanguageCommand(object sender, ExecutedRoutedEventArgs e)
    {
      // The old culture is read before SetCulture changes it, so SelectedChanged can later unmark
      // it.
      string oldLanguage = SiCConfigurationManager.Instance.GetCulture();

      if (!(sender is Control)) 
        return;

      Control theButton = sender as Control;
      var config = theButton.DataContext as SiCConfigLanguageInfoViewModel;

      if (config == null) 
        return;

      // Clicking the language that is already selected does nothing: no culture change, no restart
      // message and no model update.
      if (config.IsSelected)
        return;


      // When the culture cannot be set, the method returns before the restart message and the
      // selection update, so the model keeps its current marks.
      if (!SiCConfigurationManager.Instance.SetCulture(config.Language))
      {
        var MessageBoxData = new SiSMessageBoxData();
        MessageBoxData.eType = EMessageBoxType.MBox_OK;
        MessageBoxData.sText = SiCLanguageManager.TranslateString("IDS_ErrorReportLanguage", "");
        SiCMessageBoxWindow.Show(System.Windows.Application.Current.MainWindow, MessageBoxData, System.IntPtr.Zero, false, null);
        return;
      }

      // The restart request is a detail-view RESET_SICAD option sent as a PROCESS click to the
      // CONFIGCONTROLLER target.
      var restartSicad = new SiSMessageWFASelectionListData();
      var info = new SiSConfigOptionInfo();
      info.m_bIsDetailView = true;
      info.m_eOption = SiEConfigOptions.RESET_SICAD;
      restartSicad.m_ConfigOptionInfo = info;
      restartSicad.selectionClickType = SiESelectionClickType.PROCESS;
      restartSicad.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.CONFIGCONTROLLER);

      SiCSelectionListManager.Instance.Send(restartSicad);

      SelectedChanged(config.Language, oldLanguage);
    }

    /// <summary>
    /// Builds minimal info records keyed only by language name; the model finds the matching item
    /// by that name. Null or empty names are skipped, so with no previous culture only the new
    /// language is marked selected.
    /// </summary>
    private void SelectedChanged(string newLanguage, string oldLanguage)
    {
      if (!string.IsNullOrEmpty(oldLanguage))
      {
        //unselect the item
        var deselect = new SiSConfigLanguageInfo();
        deselect.m_sLanguage = oldLanguage;
        deselect.isSelected = false;

        configInfoLanguageModel.UpdateItem(deselect);
      }

      if (!string.IsNullOrEmpty(newLanguage))
      {
        var select = new SiSConfigLanguageInfo();
        select.m_sLanguage = newLanguage;
        select.isSelected = true;

        configInfoLanguageModel.UpdateItem(select);
      }
    }


    #endregion // binding
  }

}
