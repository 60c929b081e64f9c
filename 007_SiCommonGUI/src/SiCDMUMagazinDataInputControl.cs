using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Timers;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI
{
	/// <summary>
	/// Selection List Control für Auswahl eines Magazintyps
	/// </summary>
	public class SiCDMUMagazinDataInputControl : Control
	{
		#region DependencyProperty

		/// <summary>
		/// Liste aller vorhandenen Eingabeelementen
		/// </summary>
		public static readonly DependencyProperty DataInputModelProperty = DependencyProperty.Register( "DataInputModel",
						typeof( SiCDMUMagazinDataInputModel ), typeof( SiCDMUMagazinDataInputControl ) );
		
		/// <summary>
		/// Ruft das aktuelle Datenelement ab oder legt dieses fest.
		/// </summary>
		public SiCDMUMagazinDataInputModel DataInputModel
		{
			get => (SiCDMUMagazinDataInputModel)GetValue( DataInputModelProperty );
			set => SetValue( DataInputModelProperty, value );
		}
		#endregion

		#region Commands
		
		/// <summary>
		/// Das Ok Command des Ok Buttons
		/// </summary>
		public RoutedUICommand OKCommand => _oKCommand;
		
		/// <summary>
		/// Das Cancel Command des Close Buttons.
		/// </summary>
		public RoutedUICommand CancelCommand => _cancelCommand;

		/// <summary>
		/// Das Combobox-Selection-Changed Command des Combobox Buttons.
		/// </summary>
		public RoutedUICommand ComboboxSelectionCommand => _comboBoxSelectionCommand;
		
		/// <summary>
		/// Command für die Information, dass sich der Text in der Textbox geändert hat.
		/// </summary>
		public RoutedUICommand TextChangedCommand => _textChangedCommand;

		/// <summary>
		/// Das Ok Comman des Close Buttons.
		/// </summary>
		private readonly RoutedUICommand _oKCommand = new( "OKCommand", "OKCommand", typeof( SiCDMUMagazinDataInputControl ) );
		private readonly RoutedUICommand _cancelCommand = new( "CancelCommand", "CancelCommand", typeof( SiCDMUMagazinDataInputControl ) );
		private readonly RoutedUICommand _comboBoxSelectionCommand = new( "ComboboxSelectionCommand", "ComboboxSelectionCommand", typeof( SiCDMUMagazinDataInputControl ) );
		private readonly RoutedUICommand _textChangedCommand = new( "TextChangedCommand", "TextChangedCommand", typeof( SiCDMUMagazinDataInputControl ) );

		#endregion

		// ***************************************************************
		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="SiCDMUMagazinDataInputControl"/>-Klasse
		/// </summary>
		public SiCDMUMagazinDataInputControl()
		{
			// Each control starts with its own model. Setting DataInputModel from outside replaces
			// it.
			DataInputModel = new SiCDMUMagazinDataInputModel();
			Loaded += SiCDMUMagazinDataInputControl_Loaded;
			Unloaded += SiCDMUMagazinDataInputControl_Unloaded;
		}

		private void SiCDMUMagazinDataInputControl_Unloaded( object sender, RoutedEventArgs e )
		{
			CommandBindings.Remove( new( OKCommand, DoOKCommand, CanDoOKCommand ) );
			CommandBindings.Remove( new( CancelCommand, DoCancelCommand, CanDoCancelCommand ) );
			CommandBindings.Remove( new( ComboboxSelectionCommand, DoComboboxSelectionCommand, CanDoComboboxSelectionCommand ) );
			CommandBindings.Remove( new( TextChangedCommand, DoTextChangedCommand, CanDoTextChangedCommand ) );
		}
		private void SiCDMUMagazinDataInputControl_Loaded( object sender, RoutedEventArgs e )
		{
			// Command bindings exist only while the control is loaded, so commands raised before
			// Loaded are not handled here.
			CommandBindings.Add( new( OKCommand, DoOKCommand, CanDoOKCommand ) );
			CommandBindings.Add( new( CancelCommand, DoCancelCommand, CanDoCancelCommand ) );
			CommandBindings.Add( new( ComboboxSelectionCommand, DoComboboxSelectionCommand, CanDoComboboxSelectionCommand ) );
			CommandBindings.Add( new( TextChangedCommand, DoTextChangedCommand, CanDoTextChangedCommand ) );
		}

		static SiCDMUMagazinDataInputControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata( typeof( SiCDMUMagazinDataInputControl ), new FrameworkPropertyMetadata( typeof( SiCDMUMagazinDataInputControl ) ) );
		}

		#endregion
		// ***************************************************************

		#region 'Command' Event Handlers
		
		/// <summary>
		/// CanExecuteroutedEventHandler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CanDoOKCommand( object sender, CanExecuteRoutedEventArgs e )
		{
			// CanExecute never disables OK. The model's OKEnable property is the only OK state
			// kept in this code.
			e.CanExecute = true;
		}
		/// <summary>
		/// CanExecuteroutedEventHandler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CanDoCancelCommand( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute = true;
		}
		/// <summary>
		/// CanExecuteroutedEventHandler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CanDoComboboxSelectionCommand( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute = true;
		}
		/// <summary>
		/// CanExecuteroutedEventHandler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CanDoTextChangedCommand( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// ExecutedRoutedEventHandler
		/// Wird aufgerufen wenn der 'OK-Button' gedrückt wird.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoOKCommand( object sender, ExecutedRoutedEventArgs e )
		{
			// Only a button press sends the response. Other sources of the command, and a missing
			// DataItem, send nothing.
			if( e.OriginalSource is Button b )
			{
				if( DataInputModel.DataItem is {} item )
				{
					// The response carries the current text and type selection. Only the OK button
					// is flagged as selected.
					var magazin = PrepareResponse( item );
					magazin.OKButton.eMsgAction = SiEMessageAction.Update;
					magazin.OKButton.eButtonType = SiENewMillSelectionListButtonType.OK;
					magazin.OKButton.isSelected = true;
					new SiCAPIMessageGUIShowMagazinInputResponseLevel3( magazin ).Post();
				}
			}
		}

		/// <summary>
		/// ExecutedRoutedEventHandler
		/// Wird aufgerufen wenn der 'Close-Button' gedrückt wird.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoCancelCommand( object sender, ExecutedRoutedEventArgs e )
		{
			if( e.OriginalSource is Button b )
			{
				if( DataInputModel.DataItem is {} item )
				{
					// Same response as OK, but only the Cancel button is flagged as selected.
					var magazin = PrepareResponse( item );
					magazin.CancelButton.eMsgAction = SiEMessageAction.Update;
					magazin.CancelButton.eButtonType = SiENewMillSelectionListButtonType.CANCEL;
					magazin.CancelButton.isSelected = true;
					new SiCAPIMessageGUIShowMagazinInputResponseLevel3( magazin ).Post();
				}
			}
		}

		/// <summary>
		/// ExecutedRoutedEventHandler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoTextChangedCommand( object sender, ExecutedRoutedEventArgs e )
		{
			// alle x ms den aktuellen Text ans Backend senden
			if( e.OriginalSource is TextBox txBox )
			{
				// Store the text before restarting the timer so the delayed send and any later OK
				// or Cancel use the latest text.
				_textBoxText = txBox.Text;
				// Each non-empty change restarts the 350 ms timer, so the text is sent 350 ms after
				// the last change.
				// kein Text, dann können wir nichts senden (Crash CAPI)
				if( string.IsNullOrEmpty( _textBoxText ) )
				{
					_timerSendData?.Stop();
					// The argument means "disable": true forces OKEnable to false while the box is
					// empty.
					DataInputModel.SetOKStatus( true );
				}
				else
				{
					TimerSendData();
				}
			}
		}
		#endregion

		#region 'Combobox' Event Handler

		/// <summary>
		/// ExecutedRoutedEventHandler
		/// Wird aufgerufen wenn eine andere Auswahl in der ComboboxList getroffen wird
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoComboboxSelectionCommand( object sender, ExecutedRoutedEventArgs e )
		{
			// Without a DataItem, selection changes are ignored.
			if( DataInputModel.DataItem is {} item )
			{
				var magazin = PrepareResponse( item );

				// A pick from a drop-down item is sent at once. A change raised by the ComboBox
				// itself is only stored and goes out with the next text, OK or Cancel response.
				if( e.OriginalSource is ComboBoxItem comboItem )
				{
					if( System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer( comboItem ) is ComboBox box )
					{
						SendComboBoxSelection( box, magazin );
					}
				}
				else
				{
					if( e.OriginalSource is ComboBox originalBox )
					{
						var sel = originalBox.SelectedIndex;
						if( originalBox.DataContext is SiCommonGUI.ViewModel.Data.SiCDMUMagazineTypeViewModel viewmodel )
						{
							// SelectedIndex is -1 when nothing is selected, so the index is
							// checked against both ends of the list.
							if( sel >= 0 && viewmodel is not null && sel < viewmodel.TypeList.Count )
							{
								_comboSelection = viewmodel.TypeList[sel];
								_comboSelection.isSelected = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sendet die Auswahl aus der ComboBox an den SiDaemon
		/// </summary>
		/// <param name="box"></param>
		/// <param name="mag"></param>
		private void SendComboBoxSelection( ComboBox box, SiSDMUMagazineType mag )
		{
			if( box.DataContext is SiCommonGUI.ViewModel.Data.SiCDMUMagazineTypeViewModel viewmodel )
			{
				var typeList = viewmodel.TypeList;
				if( typeList is not null && typeList.Count > 0 )
				{
					// -1 means no selection; nothing is sent then.
					if( box.SelectedIndex > -1 )
					{
						var sel = box.SelectedIndex;
						_comboSelection = typeList[sel];
						_comboSelection.isSelected = true;
						// The sent response lists only the chosen type, replacing what
						// PrepareResponse collected.
						mag.aTypeList.Clear();
						mag.aTypeList.Add( _comboSelection );
						new SiCAPIMessageGUIShowMagazinInputResponseLevel3( mag ).Post();
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Fügt die Antwort zusammen.
		/// </summary>
		private SiSDMUMagazineType PrepareResponse( SiCommonGUI.ViewModel.Data.SiCDMUMagazineTypeViewModel item )
		{
			// A null item returns an object with default fields and no buttons.
			var retVal = new SiSDMUMagazineType();
			if( null != item )
			{
				retVal.eMsgAction = SiEMessageAction.Update;
				retVal.aTypeList = new();
				// Once the text box has changed, its text wins over item.Name, even when empty. If
				// the text is edited to "", then m_sName is "".
				if( _textBoxText is not null )
				{
					retVal.m_sName = _textBoxText;
				}
				else
				{
					retVal.m_sName = item.Name;
				}
				retVal.aTypeList.Clear();
				// A type picked in this control wins. Otherwise every type in DataItem flagged as
				// selected is sent, and a null flag counts as not selected.
				if( null != _comboSelection )
				{
					retVal.aTypeList.Add( _comboSelection );
				}
				else
				{
					if( null != DataInputModel.DataItem )
					{
						var lst = DataInputModel.DataItem.TypeList;
						if( lst is not null )
						{
							foreach( var typeElement in lst )
							{
								if( typeElement.isSelected.HasValue && typeElement.isSelected.Value )
								{
									retVal.aTypeList.Add( typeElement );
								}
							}
						}
					}
				}
				// Both buttons are new on every response, so text and selection updates carry no
				// button press. The OK and Cancel handlers set their flag afterwards.
				retVal.OKButton = new();
				retVal.CancelButton = new();
				retVal.m_eInputMode = item.InputMode;
				retVal.m_sMagazineID = item.MagazineID;
			}
			return retVal;
		}

		/// <summary>
		/// Benutztes TimerElement
		/// </summary>
		private System.Timers.Timer? _timerSendData = null;
		private string?              _textBoxText   = null;
		private SiSMaterialClassMachiningProcessGroup? _comboSelection = null;

		private void TimerSendData()
		{
			// The timer is created once and reused. Stop then Start restarts the full interval.
			if(_timerSendData is not null)
			{
				_timerSendData.Stop();
				_timerSendData.Start();
				return;
			}
			// AutoReset false fires once per burst of changes instead of every 350 ms.
			_timerSendData = new ( 350 ) { AutoReset = false };
			_timerSendData.Elapsed += TimerElapsed;
			_timerSendData.Start();
		}

		/// <summary>
		/// Callbackmethode, für das Erreichen des Times counts. 
		/// Nur sichtbar im Zusammenhang mit dem Timer! Da ein CallBack sich im Hintergrundthread abspielt,
		/// muß dieser Code im DiapatcherThread interpretiert werden!
		/// </summary>
		/// <param name="sender"> Referenz auf das Event 'Elapsed' </param>
		/// <param name="e">      ElpasedEventArgs </param>
		private void TimerElapsed( object sender, ElapsedEventArgs e )
		{
			// Elapsed runs on a pool thread. TimerEnd reads dependency properties, which is only
			// allowed on the UI thread.
			Application.Current.Dispatcher.BeginInvoke( new Action( TimerEnd ) );
		}

		private void TimerEnd()
		{
			// If the item was removed during the delay, nothing is sent.
			if( DataInputModel.DataItem is {} item )
			{
				var magazin = PrepareResponse( item );
				new SiCAPIMessageGUIShowMagazinInputResponseLevel3( magazin ).Post();
			}
		}
		/// <summary>
		/// OnReturn-Handler
		/// </summary>
		protected override void OnPreviewKeyDown( KeyEventArgs e )
		{
			// Enter and Escape are kept from child elements and move focus to the control itself.
			// Inside a drop-down list they pass on so the ComboBox handles them.
			if( e.Key.Equals( Key.Return ) || e.Key.Equals( Key.Escape ) )
			{
				if( e.OriginalSource is not ComboBoxItem )
				{
					e.Handled = true;
					Focus();
					return;
				}
			}
			base.OnPreviewKeyDown( e );
		}
	}
}
