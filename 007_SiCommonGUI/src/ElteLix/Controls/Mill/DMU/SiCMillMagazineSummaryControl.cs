/*
 * Hosts a magazine summary list whose OK and Cancel buttons answer a mill selection list request.
 * The constructor gives the control a fresh summary model and builds one command binding per
 * command. Loaded adds those bindings and Unloaded removes them, so they are active only while the
 * control is in the visual tree. Both executed handlers post a response carrying the model's
 * selection list key, and differ only in the button type they send.
 */
using VelleVan;
using VelleVan.Consts;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls.Mill.DMU
{
  class SiCMillMagazineSummaryControl : ItemsControl, INotifyPropertyChanged
  {
    public static readonly DependencyProperty MagazineModelProperty =
      DependencyProperty.Register("MagazineModel", typeof(SiCMillMagazineSummaryModel), typeof(SiCMillMagazineSummaryControl));

    public SiCMillMagazineSummaryModel MagazineModel
    {
      get { return (SiCMillMagazineSummaryModel)GetValue(MagazineModelProperty); }
      set { SetValue(MagazineModelProperty, value); }
    }

    /// <summary>
    /// Each instance creates its own command objects rather than sharing static ones, so buttons
    /// must bind to this instance's OKCommand and CancelCommand properties to reach the bindings
    /// below.
    /// </summary>
    private readonly RoutedUICommand _oKCommand = new RoutedUICommand("OKCommand", "OKCommand", typeof(SiCMillMagazineSummaryControl));
    public RoutedUICommand OKCommand
    {
      get { return _oKCommand; }
    }

    private readonly RoutedUICommand _cancelCommand = new RoutedUICommand("CancelCommand", "CancelCommand", typeof(SiCMillMagazineSummaryControl));
    public RoutedUICommand CancelCommand
    {
      get { return _cancelCommand; }
    }

    private readonly CommandBinding _oKBinding;
    private readonly CommandBinding _cancelBinding;

    public SiCMillMagazineSummaryControl()
    {
      // Set here so that CanDoOKCommand has a model to read, unless a binding or caller later
      // replaces it with null.
      MagazineModel = new SiCMillMagazineSummaryModel();

      _oKBinding = new CommandBinding(OKCommand, DoOKCommand, CanDoOKCommand);
      _cancelBinding = new CommandBinding(CancelCommand, DoCancelCommand, CanDoCancelCommand);

      Loaded += SiCMillMagazineSummaryControl_Loaded;
      Unloaded += SiCMillMagazineSummaryControl_Unloaded;
    }

    void SiCMillMagazineSummaryControl_Unloaded(object sender, RoutedEventArgs e)
    {
      // Removing the bindings on unload keeps a later Loaded event from adding the same binding a
      // second time.
      CommandBindings.Remove(_oKBinding);
      CommandBindings.Remove(_cancelBinding);
    }

    void SiCMillMagazineSummaryControl_Loaded(object sender, RoutedEventArgs e)
    {
      CommandBindings.Add(_oKBinding);
      CommandBindings.Add(_cancelBinding);
    }

    public event PropertyChangedEventHandler PropertyChanged;
    public void InvokePropertyChanged(PropertyChangedEventArgs e)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if(handler != null)
      {
        handler(this, e);
      }
    }

    private void CanDoOKCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      // WPF reevaluates this whenever commands are requeried, so the OK button is disabled while
      // the model reports OkEnabled as false.
      e.CanExecute = MagazineModel.OkEnabled;
    }

    private void CanDoCancelCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void DoOKCommand(object sender, ExecutedRoutedEventArgs e)
    {
      // Only calls whose original source is a Button post a response; the same command raised from
      // a key gesture or another element does nothing.
      var b = e.OriginalSource as Button;
      if(b != null)
      {
        SiSNewMillSelectionListResponse response = new SiSNewMillSelectionListResponse();
        response.selectionListKey = MagazineModel.SelectionListKey;
        response.eButtonType = SiENewMillSelectionListButtonType.MLSBT_OK;

        new SiCAPIMessageGUINewMillSelectionListResponseLevel3(response).Post();
      }
    }

    private void DoCancelCommand(object sender, ExecutedRoutedEventArgs e)
    {
      var b = e.OriginalSource as Button;
      if(b != null)
      {
        SiSNewMillSelectionListResponse response = new SiSNewMillSelectionListResponse();
        response.selectionListKey = MagazineModel.SelectionListKey;
        response.eButtonType = SiENewMillSelectionListButtonType.MLSBT_CANCEL;

        new SiCAPIMessageGUINewMillSelectionListResponseLevel3(response).Post();
      }
    }

  }
}
