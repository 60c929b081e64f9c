using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.ViewModel;
using FenraNo.CustomControls;
using FenraNo.Manager;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace SiCommonGUI.Controls
{
	/// <summary>
	/// ViewModel für den Export aus den Anwendungen Cerec, Ortho, Connect. Es wird die Anzahl der Revisionen noch mit erwartet.
	/// </summary>
	/// <seealso cref="DependencyObject" />
	/// <seealso cref="SiIMessageDataContainer{T}" />
	/// <seealso cref="SiICommandViewModel" />
	public class SiCDialogPreExportViewModel : DependencyObject, SiIMessageDataContainer<SiSDialogInfo>, SiICommandViewModel
	{
		// Attribute der Casteken
		private static readonly string cerecCaseFile = "rst";
		private static readonly string connectCaseFile = "con";
		private static readonly string orthoCaseFile = "ortho";

		// Attribut der Dateitype
		private static readonly string stlFile = "stl";
		private static readonly string jpegPictures = "jpg";
		
		#region Properties
		/// <summary>
		/// Gibt den Format-Typ für den Export an
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Ausgewähltes Export-Format")]
		public string SelectedFormat
		{
			get { return (string)GetValue(SelectedFormatProperty); }
			set { SetValue(SelectedFormatProperty, value); }
		}

		public static readonly DependencyProperty SelectedFormatProperty =
			DependencyProperty.Register("SelectedFormat", typeof(string), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedFormatChanged));

		/// <summary>
		/// Keeps the file name in step with the chosen format. A name that still equals the old
		/// format's default, or is blank, is replaced by the new format's default. Otherwise only
		/// the extension is swapped, so a name the user typed keeps its base part.
		/// </summary>
		private static void OnSelectedFormatChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
		{
			SiCDialogPreExportViewModel vm = sender as SiCDialogPreExportViewModel;

			// alten und neuen Wert ermitteln
			string oldValue = args.OldValue.ToString();
			// Both values are taken as strings; the property's default is string.Empty.
			string newValue = args.NewValue.ToString();

			if (vm != null)
			{
				// wenn der bisherige Dateiname dem alten Standard entspricht oder kein Filname eingegeben wurde, setze den Dateinamen auf den neuen Wert
				if ((vm._defaultFileNames.ContainsKey(oldValue) && vm.FileName == vm._defaultFileNames[oldValue] ||
				    string.IsNullOrWhiteSpace(vm.FileName)) && vm._defaultFileNames.ContainsKey(newValue))
				{
					vm.FileName = vm._defaultFileNames[newValue];
				}
				else
				{
					// Example: with extensions "stl" for the old format and "ply" for the new one,
					// "Scan.STL" becomes "Scan.ply". A name without the old extension is left
					// alone.
					if (vm._exportFormatExtensionDictionary.ContainsKey(newValue) && vm._exportFormatExtensionDictionary.ContainsKey(oldValue) && vm.FileName.ToLower().EndsWith("." + vm._exportFormatExtensionDictionary[oldValue].ToLower(), StringComparison.CurrentCulture))
					{
						// LastIndexOf('.') cannot be -1 here, because the name is known to end
						// with "." plus the extension.
						vm.FileName = vm.FileName.Remove(vm.FileName.LastIndexOf('.')) + "." +
						              vm._exportFormatExtensionDictionary[newValue];
					}
				}

				// The format key is compared in lower case against the lower-case constants, so
				// panel visibility does not depend on the key's casing.
				string newFormat = newValue.ToLower();
				// Wenn das zu exportierende File ein Case File ist, zeige die Case Extension Panels and, andernfalls nicht.
				if (newFormat == cerecCaseFile || newFormat == connectCaseFile || newFormat == orthoCaseFile)
				{
					// SetCurrentValue is used so that a binding set on these properties is not
					// replaced by a local value.
					vm.SetCurrentValue(ShowCaseExtensionPanelProperty, true);
				}
				else
				{
					vm.SetCurrentValue(ShowCaseExtensionPanelProperty, false);
				}

				// Wenn das zu exportierende File der Typ STL ist, dann zeige das ResolutionPanel an, andernfalls nicht
				if (newFormat == stlFile)
				{
					vm.SetCurrentValue(ShowSTLResolutionPanelProperty, true);
				}
				else
				{
					vm.SetCurrentValue(ShowSTLResolutionPanelProperty, false);
				}

				// setze die Filename-Textbox auf Readonly, wenn es sich um Jpeg Dateien handelt
				if (newFormat == jpegPictures)
				{
					// JPEG exports get a read-only file name field.
					vm.SetCurrentValue(IsFilenameEditableProperty, false);
				}
				else
				{
					vm.SetCurrentValue(IsFilenameEditableProperty, true);
				}
			}
		}

		/// <summary>
		/// Gibt an, ob die Auswahl für die STL-Datei auf der ersten Seite liegt
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Auswahl des ersten STL RadioButtons")]
		public bool IsStlType1Selected
		{
			get { return (bool)GetValue(IsStlType1SelectedProperty); }
			set { SetValue(IsStlType1SelectedProperty, value); }
		}

		public static readonly DependencyProperty IsStlType1SelectedProperty =
			DependencyProperty.Register("IsStlType1Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsStlType1Selected));

		private static void OnIsStlType1Selected(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
		{
			SiCDialogPreExportViewModel vm = sender as SiCDialogPreExportViewModel;

			// Emulates a radio group: setting one STL flag to true clears the other two. Setting a
			// flag to false clears nothing, so all three can end up false. The nested setters pass
			// false, so the callbacks do not recurse further.
			if (vm != null && (bool)args.NewValue)
			{
				vm.IsStlType2Selected = false;
				vm.IsStlType3Selected = false;
			}
		}

		/// <summary>
		/// Gibt an, ob die Auswahl für die STL-Datei auf der zweiten Seite liegt
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Auswahl des zweiten STL RadioButtons")]
		public bool IsStlType2Selected
		{
			get { return (bool)GetValue(IsStlType2SelectedProperty); }
			set { SetValue(IsStlType2SelectedProperty, value); }
		}

		public static readonly DependencyProperty IsStlType2SelectedProperty =
			DependencyProperty.Register("IsStlType2Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsStlType2Selected));

		private static void OnIsStlType2Selected(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
		{
			SiCDialogPreExportViewModel vm = sender as SiCDialogPreExportViewModel;

			if (vm != null && (bool)args.NewValue)
			{
				vm.IsStlType1Selected = false;
				vm.IsStlType3Selected = false;
			}
		}

		/// <summary>
		/// Gibt an, ob die Auswahl für die STL-Datei auf der dritten Seite liegt
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Auswahl des dritten STL RadioButtons")]
		public bool IsStlType3Selected
		{
			get { return (bool)GetValue(IsStlType3SelectedProperty); }
			set { SetValue(IsStlType3SelectedProperty, value); }
		}

		public static readonly DependencyProperty IsStlType3SelectedProperty =
			DependencyProperty.Register("IsStlType3Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsStlType3Selected));

		private static void OnIsStlType3Selected(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
		{
			SiCDialogPreExportViewModel vm = sender as SiCDialogPreExportViewModel;

			if (vm != null && (bool)args.NewValue)
			{
				vm.IsStlType1Selected = false;
				vm.IsStlType2Selected = false;
			}
		}

		/// <summary>
		/// Gibt an, ob die Auswahl für die Cerec-Case Datei auf der ersten Seite liegt
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Auswahl des ersten Cases RadioButtons")]
		public bool IsCasesType1Selected
		{
			get { return (bool)GetValue(IsCasesType1SelectedProperty); }
			set { SetValue(IsCasesType1SelectedProperty, value); }
		}

		public static readonly DependencyProperty IsCasesType1SelectedProperty =
			DependencyProperty.Register("IsCasesType1Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsCasesType1Selected));

		private static void OnIsCasesType1Selected(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
		{
			SiCDialogPreExportViewModel vm = sender as SiCDialogPreExportViewModel;

			// Same exclusive pairing for the two case options.
			if (vm != null && (bool)args.NewValue)
			{
				vm.IsCasesType2Selected = false;
			}
		}

		/// <summary>
		/// Gibt an, ob die Auswahl für die Cerec-Case Datei auf der zweiten Seite liegt
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Auswahl des zweiten Cases RadioButtons")]
		public bool IsCasesType2Selected
		{
			get { return (bool)GetValue(IsCasesType2SelectedProperty); }
			set { SetValue(IsCasesType2SelectedProperty, value); }
		}

		public static readonly DependencyProperty IsCasesType2SelectedProperty =
			DependencyProperty.Register("IsCasesType2Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsCasesType2Selected));

		private static void OnIsCasesType2Selected(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
		{
			SiCDialogPreExportViewModel vm = sender as SiCDialogPreExportViewModel;

			if (vm != null && (bool)args.NewValue)
			{
				vm.IsCasesType1Selected = false;
			}
		}

		/// <summary>
		/// Gibt die Auswahl für die Print Compatible Datei an
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Auswahl von Print Compatible")]
		public bool IsPrintCompatibleSelected
		{
			get { return (bool)GetValue(IsPrintCompatibleSelectedProperty); }
			set { SetValue(IsPrintCompatibleSelectedProperty, value); }
		}

		public static readonly DependencyProperty IsPrintCompatibleSelectedProperty =
			DependencyProperty.Register("IsPrintCompatibleSelected", typeof(bool), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Gibt den kompletten Pfadnamen der Test-Export-Datei an
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Pfad zur Datei")]
		public string Path
		{
			get { return (string)GetValue(PathProperty); }
			set { SetValue(PathProperty, value); }
		}

		public static readonly DependencyProperty PathProperty =
			DependencyProperty.Register("Path", typeof(string), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(""));

		/// <summary>
		/// Gibt den Dateinamen der Export-Datei an
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Dateiname")]
		public string FileName
		{
			get { return (string)GetValue(FileNameProperty); }
			set { SetValue(FileNameProperty, value); }
		}

		public static readonly DependencyProperty FileNameProperty =
			DependencyProperty.Register("FileName", typeof(string), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));


		/// <summary>
		/// Gibt an, ob die Checkbox für Print-Compatible sichtbar ist
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Sichtbarkeit der print compatible CheckBox")]
		public bool IsCheckboxVisible
		{
			get { return (bool)GetValue(IsCheckboxVisibleProperty); }
			set { SetValue(IsCheckboxVisibleProperty, value); }
		}

		public static readonly DependencyProperty IsCheckboxVisibleProperty =
			DependencyProperty.Register("IsCheckboxVisible", typeof(bool), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(true));

		/// <summary>
		/// Gibt eine Liste von FileFormat für den export wieder
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Liste mit verfügbaren Dateiformaten")]
		public List<SiCComboBoxKeyValue> ExportFormatList
		{
			get { return (List<SiCComboBoxKeyValue>)GetValue(ExportFormatListProperty); }
			set { SetValue(ExportFormatListProperty, value); }
		}

		public static readonly DependencyProperty ExportFormatListProperty =
			DependencyProperty.Register("ExportFormatList", typeof(List<SiCComboBoxKeyValue>), typeof(SiCDialogPreExportViewModel),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Gibt an ob CaseExtensionPanel sichbar sein soll oder nicht
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Sichtbarkeit des CaseExtensionPanels")]
		public bool ShowCaseExtensionPanel
		{
			get { return (bool)GetValue(ShowCaseExtensionPanelProperty); }
			set { SetValue(ShowCaseExtensionPanelProperty, value); ; }
		}

		public static readonly DependencyProperty ShowCaseExtensionPanelProperty =
			DependencyProperty.Register("ShowCaseExtensionPanel", typeof(bool), typeof(SiCDialogPreExportViewModel), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Gibt an ob STLResolutionPanel sichbar sein soll oder nicht
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Sichtbarkeit des STLResolutionPanels")]
		public bool ShowSTLResolutionPanel
		{
			get { return (bool)GetValue(ShowSTLResolutionPanelProperty); }
			set { SetValue(ShowSTLResolutionPanelProperty, value); ; }
		}

		public static readonly DependencyProperty ShowSTLResolutionPanelProperty =
			DependencyProperty.Register("ShowSTLResolutionPanel", typeof(bool), typeof(SiCDialogPreExportViewModel), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Ermöglicht bestimme Aktivitäten, wenn der Filename editierbar ist
		/// </summary>
		[Browsable(true), Category("Evvovik"), Description("Steuert die Aktivierung des Filename-Textfeldes")]
		public bool IsFilenameEditable
		{
			get { return (bool)GetValue(IsFilenameEditableProperty); }
			set { SetValue(IsFilenameEditableProperty, value); }
		}

		/// <summary>
		/// Defaults to false and only changes when SelectedFormat changes. Until a format is
		/// chosen, the file name stays non-editable.
		/// </summary>
		public static readonly DependencyProperty IsFilenameEditableProperty =
			DependencyProperty.Register("IsFilenameEditable", typeof(bool), typeof(SiCDialogPreExportViewModel), new FrameworkPropertyMetadata(false));
		#endregion

		// Die Liste aller Default-Filenamen, ie je nach Auswahl des SelectedFormat automatisch erscheinen
		private readonly Dictionary<string, string> _defaultFileNames = new Dictionary<string, string>();
		// Dictionary mit den Extensions je Typ
		private Dictionary<string, string> _exportFormatExtensionDictionary = new Dictionary<string, string>();

		//Befehle
		private readonly RoutedUICommand _folderDialogCommand = new RoutedUICommand("FolderDialogCommand", "FolderDialogCommand", typeof(SiCDialogPreExportViewModel));

		/// <summary>
		/// Each instance gets its own list, because the metadata default is null and no list is
		/// shared across instances.
		/// </summary>
		public SiCDialogPreExportViewModel()
		{
			ExportFormatList = new List<SiCComboBoxKeyValue>();
		}

		/// <summary>
		/// FolderDialogCommand, startet einen Folder Browser Dialog
		/// </summary>
		public RoutedUICommand FolderDialogCommand
		{
			get { return _folderDialogCommand; }
		}

		/// <summary>
		/// Antwort-Daten befüllen.
		/// </summary>
		/// <param name="responseData"></param>
		public void FillResponseData(ref SiSDialogInfo responseData)
		{
			// A fresh info object is created on every call. The format is left unset when
			// SelectedFormat is empty.
			responseData.m_preExportInfo = new SiSDialogPreExportInfo();

			if (!string.IsNullOrEmpty(SelectedFormat))
			{
				responseData.m_preExportInfo.m_sSelectedFormat = SelectedFormat;
			}

			responseData.m_preExportInfo.m_tsIsStlType1Selected = IsStlType1Selected;
			responseData.m_preExportInfo.m_tsIsStlType2Selected = IsStlType2Selected;
			responseData.m_preExportInfo.m_tsIsStlType3Selected = IsStlType3Selected;
			responseData.m_preExportInfo.m_tsIsCasesType1Selected = IsCasesType1Selected;
			responseData.m_preExportInfo.m_tsIsCasesType2Selected = IsCasesType2Selected;
			responseData.m_preExportInfo.m_tsIsPrintCompatibleSelected = IsPrintCompatibleSelected;

			// Trailing backslashes are removed and written back to Path as well, for example
			// "D:\Export\" becomes "D:\Export".
			if (Path.EndsWith(@"\"))
			{
				Path = Path.TrimEnd('\\');
			}

			responseData.m_preExportInfo.m_sPath = Path;
			responseData.m_preExportInfo.m_sFileName = FileName;
		}

		/// <summary>
		/// Neue Daten auf das ViewModel anwenden
		/// </summary>
		/// <param name="info"></param>
		public void Update(SiSDialogInfo info)
		{
			// Only values the host actually sends are applied. Null, empty or ignore-marker values
			// keep what the view model already holds, so partial updates are possible.
			if (info.m_preExportInfo != null)
			{
				SiSDialogPreExportInfo preExport = info.m_preExportInfo;

				//Extensions ermitteln
				FillExtensionList(preExport);

				//Default Dateinamen abfüllen
				if (preExport.m_aDefaultFileNames != null)
				{
					// Default names are merged: a repeated key overwrites the earlier entry, and
					// keys are never removed.
					foreach (SiSStringKeyValuePair kv in preExport.m_aDefaultFileNames)
					{
						_defaultFileNames[kv.m_sKey] = kv.m_sValue;
					}
				}

				// This must run after the extensions and default names are filled, because the
				// SelectedFormat change callback looks them up to choose the file name.
				if (!string.IsNullOrEmpty(preExport.m_sSelectedFormat) && !SiSStringTemplates.IsIgnore(preExport.m_sSelectedFormat))
				{
					SelectedFormat = preExport.m_sSelectedFormat;
				}

				//Wenn noch kein Format gesetzt ist, dann muss das erste Format aus der Liste gewählt werden
				if (string.IsNullOrEmpty(SelectedFormat) && ExportFormatList.Count > 0)
				{
					SelectedFormat = ExportFormatList[0].Key;
				}

				// The flags are applied in order 1, 2, 3 and each true value clears the others. If
				// the host sends type 1 and type 3 as true, only type 3 stays selected.
				if (preExport.m_tsIsStlType1Selected != null)
				{
					IsStlType1Selected = (bool)preExport.m_tsIsStlType1Selected;
				}

				if (preExport.m_tsIsStlType2Selected != null)
				{
					IsStlType2Selected = (bool)preExport.m_tsIsStlType2Selected;
				}

				if (preExport.m_tsIsStlType3Selected != null)
				{
					IsStlType3Selected = (bool)preExport.m_tsIsStlType3Selected;
				}

				if (preExport.m_tsIsCasesType1Selected != null)
				{
					IsCasesType1Selected = (bool)preExport.m_tsIsCasesType1Selected;
				}

				if (preExport.m_tsIsCasesType2Selected != null)
				{
					IsCasesType2Selected = (bool)preExport.m_tsIsCasesType2Selected;
				}

				if (preExport.m_tsIsPrintCompatibleSelected != null)
				{
					IsPrintCompatibleSelected = (bool)preExport.m_tsIsPrintCompatibleSelected;
				}

				//Pfad vorbelegen
				if (!string.IsNullOrEmpty(preExport.m_sPath) && !SiSStringTemplates.IsIgnore(preExport.m_sPath))
				{
					// An empty or ignored path keeps the previous Path.
					Path = preExport.m_sPath;
				}

				//Filename vorbelegen
				if (!string.IsNullOrEmpty(preExport.m_sFileName) && !SiSStringTemplates.IsIgnore(preExport.m_sFileName))
				{
					// Applied after SelectedFormat so that a name from the host overrides the
					// default the format change just put in place.
					FileName = preExport.m_sFileName;
				}

				if (preExport.m_tsIsCheckboxVisible != null)
				{
					IsCheckboxVisible = (bool)preExport.m_tsIsCheckboxVisible;
				}
			}
		}

		/// <summary>
		/// Methode, die bei der Registrierung des CommandBindings vom ViewModel-Container zugewiesen wird.
		/// Die Bindings, die in dieser Methode angemeldet werden, müssen in der Methode UnregisterCommandBindings wieder ausgetragen werden.
		/// </summary>
		/// <param name="sender">UIElement, an das die CommandBindings gebunden werden</param>
		public void RegisterCommandBindings(UIElement sender)
		{
			// The static CultureChanged event keeps this instance referenced until
			// UnregisterCommandBindings detaches the handler.
			sender.CommandBindings.Add(new CommandBinding(FolderDialogCommand, DoFolderDialog, CanDoFolderDialog));
			SiCLanguageManager.CultureChanged += OnCultureChanged;
		}

		/// <summary>
		/// Methode, die bei der Abmeldung des CommandBindings vom ViewModel-Container zugewiesen wird.
		/// Sollte Bindings entfernen, die in der Methode RegisterCommandBindings angemeldet wurden.
		/// </summary>
		/// <param name="sender">UIElement, an das die CommandBindings gebunden werden</param>
		public void UnregisterCommandBindings(UIElement sender)
		{
			for (int i = sender.CommandBindings.Count - 1; i >= 0; i--)
			{
				if (sender.CommandBindings[i].Command == FolderDialogCommand)
				{
					sender.CommandBindings.RemoveAt(i);
				}
			}
			SiCLanguageManager.CultureChanged -= OnCultureChanged;
		}

		/// <summary>
		/// FolderDialogCommand, startet einen Folderbrowser Dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoFolderDialog(object sender, RoutedEventArgs e)
		{
			// Opens at the current Path. Cancelling leaves Path unchanged.
			System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
			folderDialog.SelectedPath = Path;
			folderDialog.ShowNewFolderButton = true;
			
			if (folderDialog.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
			{
				Path = folderDialog.SelectedPath;
			}
		}

		private void CanDoFolderDialog(object sender, CanExecuteRoutedEventArgs e)
		{
			// The folder picker is always available.
			e.CanExecute = true;
		}

		/// <summary>
		/// Fügt die ermittelten Export-Dateiformate in die Liste ein und versieht die fest ins Programm kodierten Extensions
		/// </summary>
		/// <param name="info"></param>
		private void FillExtensionList(SiSDialogPreExportInfo info)
		{
			List<SiSStringKeyValuePair> list = info.m_aExtensions;
			if (list != null)
			{
				foreach (var formatKV in list)
				{
					// The translation falls back to the raw key when no text exists for it.
					string value = TranslateFormatKey(formatKV.m_sKey);

					// füge die Formate nur ein, wenn sie nicht schon in der Liste sind 
					if (!ExportFormatList.Exists(keyValue => keyValue.Key == formatKV.m_sKey))
					{
						ExportFormatList.Add(new SiCComboBoxKeyValue() { Key = formatKV.m_sKey, Value = value });
					}

					// immer die Extensions übernehmen - evtl. wurden sie geändert
					_exportFormatExtensionDictionary[formatKV.m_sKey] = formatKV.m_sValue;
				}
			}
		}

		private string TranslateFormatKey(string key)
		{
			return SiCLanguageManager.TranslateString("IDS_eDT_PreExport_Format_" + key, key);
		}

		/// <summary>
		/// Einträge um übersetzten Wert ergänzen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCultureChanged(object sender, CultureChangeEventArgs e)
		{
			// The list is rebuilt from the extension dictionary, so every format key received so
			// far reappears exactly once with freshly translated text.
			ExportFormatList.Clear();

			foreach (string key in _exportFormatExtensionDictionary.Keys)
			{
				string value = TranslateFormatKey(key);
				ExportFormatList.Add(new SiCComboBoxKeyValue() { Key = key, Value = value });
			}
		}
	}
}
