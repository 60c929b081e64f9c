/*
 * Backs the pre-export dialog. Update receives an SiSDialogPreExportInfo and fills the format list
 * with translated display names. It also records three lookups: display name to format key, key to
 * file extension, and key to default file name. It then applies the selections, path and file
 * name. Changing SelectedFormat runs a callback that uses those lookups to swap the default file
 * name or the extension and to show or hide the case and STL panels, so the lookups must be filled
 * before SelectedFormat is set. FillResponseData maps the chosen display name back to its key and
 * copies the current state out, and RegisterCommandBindings must be paired with
 * UnregisterCommandBindings because it subscribes to a static culture event.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Update and FillResponseData move data in and out of the dialog message, and the
    /// register/unregister pair attaches the folder command; the dependency properties are the
    /// binding surface for the view, most of them two-way by default.
    /// </summary>
    public class SiCDialogPreExportViewModel : DependencyObject, SiCommonGUI.ViewModel.SiIMessageDataContainer<SiSDialogInfo>, SiCommonGUI.ViewModel.SiICommandViewModel
    {
        #region DependencyProperties

        /// <summary>
        /// Holds the translated display name, not the format key; it starts empty and every change,
        /// including those made by Update, goes through OnSelectedFormatChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedFormatProperty = DependencyProperty.Register("SelectedFormat", typeof(string), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                string.Empty,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(OnSelectedFormatChanged)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ausgewähltes Export-Format")]
        public string SelectedFormat
        {
            get
            {
                return (string)GetValue(SelectedFormatProperty);
            }
            set
            {
                SetValue(SelectedFormatProperty, value);
            }
        }

        /// <summary>
        /// Derives the file name and panel visibility from the old and new display names,
        /// translating both back to keys through the reverse lookup first.
        /// </summary>
        private static void OnSelectedFormatChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCDialogPreExportViewModel model = sender as SiCDialogPreExportViewModel;
            // On the first change the old value is the empty default, so no old key is found and
            // only a blank file name can be replaced by a default.
            string oldFormat = args.OldValue.ToString();
            string newFormat = args.NewValue.ToString();

            if (model != null)
            {
                // A display name missing from the reverse lookup leaves its key empty, so later
                // lookups for it fail unless a format was registered under an empty key.
                string oldKey = string.Empty;
                if (model._exportFormatReverseDictionary.ContainsKey(oldFormat))
                    oldKey = model._exportFormatReverseDictionary[oldFormat];

                string newKey = string.Empty;
                if (model._exportFormatReverseDictionary.ContainsKey(newFormat))
                    newKey = model._exportFormatReverseDictionary[newFormat];

                // Because && binds tighter than ||, the default is taken when the file name still
                // equals the old format's default or is blank, and only if the new format has a
                // default; e.g. old default "export_a", FileName "export_a", new default
                // "export_b" gives FileName "export_b", while any other name falls through.
                if ((model._defaultFileNames.ContainsKey(oldKey) && model.FileName == model._defaultFileNames[oldKey] || string.IsNullOrWhiteSpace(model.FileName)) &&
                    model._defaultFileNames.ContainsKey(newKey))
                {
                    model.FileName = model._defaultFileNames[newKey];
                }
                else if (model._exportFormatExtensionDictionary.ContainsKey(newKey) &&
                    model._exportFormatExtensionDictionary.ContainsKey(oldKey) &&
                    model.FileName.ToLower().EndsWith($".{model._exportFormatExtensionDictionary[oldKey].ToLower()}", StringComparison.CurrentCulture))
                {
                    // Reached when both formats have extensions and the name ends with the old
                    // one, ignoring case; everything from the last dot is replaced, so "scan.STL"
                    // with old extension "stl" and new extension "obj" becomes "scan.obj". A name
                    // matching neither rule is left untouched.
                    model.FileName = $"{model.FileName.Remove(model.FileName.LastIndexOf('.'))}.{model._exportFormatExtensionDictionary[newKey]}";
                }

                // The case comparison uses the literal names in the list. If the translated display
                // name differs from these literals, the case panel stays hidden.
                if (newFormat == "CEREC Cases" || newFormat == "Evvovik Connect Cases" || newFormat == "CEREC Ortho Cases")
                {
                    // SetCurrentValue changes the effective value without replacing a binding or
                    // local value already set on the panel property.
                    model.SetCurrentValue(ShowCaseExtensionPanelProperty, true);
                }
                else
                {
                    model.SetCurrentValue(ShowCaseExtensionPanelProperty, false);
                }
                // Unlike the case check above, the STL panel is chosen by the untranslated key, so
                // the result does not depend on the current language.
                if (newKey == "STL Files")
                {
                    model.SetCurrentValue(ShowSTLResolutionPanelProperty, true);
                }
                else
                {
                    model.SetCurrentValue(ShowSTLResolutionPanelProperty, false);
                }
            }
        }

        /// <summary>
        /// The three STL flags form a radio group kept in sync by their callbacks; the first one
        /// starts selected.
        /// </summary>
        public static readonly DependencyProperty IsStlType1SelectedProperty = DependencyProperty.Register("IsStlType1Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                true,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(OnIsStlType1Selected)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Auswahl des ersten STL RadioButtons")]
        public bool IsStlType1Selected
        {
            get
            {
                return (bool)GetValue(IsStlType1SelectedProperty);
            }
            set
            {
                SetValue(IsStlType1SelectedProperty, value);
            }
        }

        /// <summary>
        /// Only a change to true clears the other two flags; setting a flag false clears nothing,
        /// so all three can be false at once. The false writes fire the sibling callbacks, which
        /// ignore false, so the chain stops after one level.
        /// </summary>
        private static void OnIsStlType1Selected(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCDialogPreExportViewModel model = sender as SiCDialogPreExportViewModel;

            if (model != null)
            {
                if ((bool)args.NewValue)
                {
                    model.IsStlType2Selected = false;
                    model.IsStlType3Selected = false;
                }
            }
        }

        public static readonly DependencyProperty IsStlType2SelectedProperty = DependencyProperty.Register("IsStlType2Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(OnIsStlType2Selected)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Auswahl des zweiten STL RadioButtons")]
        public bool IsStlType2Selected
        {
            get
            {
                return (bool)GetValue(IsStlType2SelectedProperty);
            }
            set
            {
                SetValue(IsStlType2SelectedProperty, value);
            }
        }

        /// <summary>
        /// Same rule as OnIsStlType1Selected, clearing flags 1 and 3.
        /// </summary>
        private static void OnIsStlType2Selected(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCDialogPreExportViewModel model = sender as SiCDialogPreExportViewModel;

            if (model != null)
            {
                if ((bool)args.NewValue)
                {
                    model.IsStlType1Selected = false;
                    model.IsStlType3Selected = false;
                }
            }
        }

        public static readonly DependencyProperty IsStlType3SelectedProperty = DependencyProperty.Register("IsStlType3Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(OnIsStlType3Selected)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Auswahl des dritten STL RadioButtons")]
        public bool IsStlType3Selected
        {
            get
            {
                return (bool)GetValue(IsStlType3SelectedProperty);
            }
            set
            {
                SetValue(IsStlType3SelectedProperty, value);
            }
        }

        /// <summary>
        /// Same rule as OnIsStlType1Selected, clearing flags 1 and 2.
        /// </summary>
        private static void OnIsStlType3Selected(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCDialogPreExportViewModel model = sender as SiCDialogPreExportViewModel;

            if (model != null)
            {
                if ((bool)args.NewValue)
                {
                    model.IsStlType1Selected = false;
                    model.IsStlType2Selected = false;
                }
            }
        }

        /// <summary>
        /// Two-member radio group with the same clearing rule as the STL flags; the first starts
        /// selected.
        /// </summary>
        public static readonly DependencyProperty IsCasesType1SelectedProperty = DependencyProperty.Register("IsCasesType1Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                true,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(OnIsCasesType1Selected)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Auswahl des ersten Cases RadioButtons")]
        public bool IsCasesType1Selected
        {
            get
            {
                return (bool)GetValue(IsCasesType1SelectedProperty);
            }
            set
            {
                SetValue(IsCasesType1SelectedProperty, value);
            }
        }

        private static void OnIsCasesType1Selected(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCDialogPreExportViewModel model = sender as SiCDialogPreExportViewModel;

            if (model != null)
            {
                if ((bool)args.NewValue)
                {
                    model.IsCasesType2Selected = false;
                }
            }
        }

        public static readonly DependencyProperty IsCasesType2SelectedProperty = DependencyProperty.Register("IsCasesType2Selected", typeof(bool), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(OnIsCasesType2Selected)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Auswahl des zweiten Cases RadioButtons")]
        public bool IsCasesType2Selected
        {
            get
            {
                return (bool)GetValue(IsCasesType2SelectedProperty);
            }
            set
            {
                SetValue(IsCasesType2SelectedProperty, value);
            }
        }

        private static void OnIsCasesType2Selected(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCDialogPreExportViewModel model = sender as SiCDialogPreExportViewModel;

            if (model != null)
            {
                if ((bool)args.NewValue)
                {
                    model.IsCasesType1Selected = false;
                }
            }
        }

        /// <summary>
        /// Has no callback; its value is only read back in FillResponseData.
        /// </summary>
        public static readonly DependencyProperty IsPrintCompatibleSelectedProperty = DependencyProperty.Register("IsPrintCompatibleSelected", typeof(bool), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Auswahl von Print Compatible")]
        public bool IsPrintCompatibleSelected
        {
            get
            {
                return (bool)GetValue(IsPrintCompatibleSelectedProperty);
            }
            set
            {
                SetValue(IsPrintCompatibleSelectedProperty, value);
            }
        }

        /// <summary>
        /// Not two-way by default; set by Update and by the folder dialog, and FillResponseData
        /// writes a trimmed value back into it.
        /// </summary>
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Pfad zur Datei")]
        public string Path
        {
            get
            {
                return (string)GetValue(PathProperty);
            }
            set
            {
                SetValue(PathProperty, value);
            }
        }

        /// <summary>
        /// OnSelectedFormatChanged rewrites this when it equals the old format's default or ends
        /// with the old extension, so a name set before a format change may not survive it.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(string), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                string.Empty,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Dateiname")]
        public string FileName
        {
            get
            {
                return (string)GetValue(FileNameProperty);
            }
            set
            {
                SetValue(FileNameProperty, value);
            }
        }

        public static readonly DependencyProperty IsCheckboxVisibleProperty = DependencyProperty.Register("IsCheckboxVisible", typeof(bool), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                true));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der print compatible CheckBox")]
        public bool IsCheckboxVisible
        {
            get
            {
                return (bool)GetValue(IsCheckboxVisibleProperty);
            }
            set
            {
                SetValue(IsCheckboxVisibleProperty, value);
            }
        }

        /// <summary>
        /// Defaults to null; the constructor gives each instance its own list, which
        /// FillExtensionList and OnCultureChanged then change in place.
        /// </summary>
        public static readonly DependencyProperty ExportFormatListProperty = DependencyProperty.Register("ExportFormatList", typeof(List<string>), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(
                null));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Liste mit verfügbaren Dateiformaten")]
        public List<string> ExportFormatList
        {
            get
            {
                return (List<string>)GetValue(ExportFormatListProperty);
            }
            set
            {
                SetValue(ExportFormatListProperty, value);
            }
        }

        /// <summary>
        /// Written only through SetCurrentValue in OnSelectedFormatChanged within this class.
        /// </summary>
        public static readonly DependencyProperty ShowCaseExtensionPanelProperty = DependencyProperty.Register("ShowCaseExtensionPanel", typeof(bool), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(false));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit des CaseExtensionPanels")]
        public bool ShowCaseExtensionPanel
        {
            get
            {
                return (bool)GetValue(ShowCaseExtensionPanelProperty);
            }
            set
            {
                SetValue(ShowCaseExtensionPanelProperty, value);
            }
        }

        public static readonly DependencyProperty ShowSTLResolutionPanelProperty = DependencyProperty.Register("ShowSTLResolutionPanel", typeof(bool), typeof(SiCDialogPreExportViewModel),
            new FrameworkPropertyMetadata(false));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit des STLResolutionPanels")]
        public bool ShowSTLResolutionPanel
        {
            get
            {
                return (bool)GetValue(ShowSTLResolutionPanelProperty);
            }
            set
            {
                SetValue(ShowSTLResolutionPanelProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Format key to default file name; Update adds and overwrites entries but never clears
        /// them, so names from earlier updates remain available.
        /// </summary>
        private Dictionary<string, string> _defaultFileNames = new Dictionary<string, string>();
        /// <summary>
        /// Translated display name to format key; cleared and rebuilt on a culture change because
        /// the names depend on the language.
        /// </summary>
        private Dictionary<string, string> _exportFormatReverseDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Format key to file extension, expected without the leading dot since the callback
        /// prepends one; its keys are the source for rebuilding the list after a culture change.
        /// </summary>
        private Dictionary<string, string> _exportFormatExtensionDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Each instance owns its own command object, and UnregisterCommandBindings finds bindings
        /// by comparing against this exact instance.
        /// </summary>
        readonly RoutedUICommand _folderDialogCommand = new RoutedUICommand("FolderDialogCommand", "FolderDialogCommand", typeof(SiCDialogPreExportViewModel));
        public RoutedUICommand FolderDialogCommand
        {
            get
            {
                return _folderDialogCommand;
            }
        }

        public SiCDialogPreExportViewModel()
        {
            // Gives every instance a fresh list, which FillExtensionList and the Count check in
            // Update rely on being non-null.
            ExportFormatList = new List<string>();
        }

        /// <summary>
        /// Always replaces the response's pre-export part with a new object; if the selected
        /// display name is unknown, the format field keeps whatever the new object starts with.
        /// </summary>
        public void FillResponseData(ref SiSDialogInfo responseData)
        {
            responseData.m_preExportInfo = new SiSDialogPreExportInfo();

            if (_exportFormatReverseDictionary.ContainsKey(SelectedFormat))
                responseData.m_preExportInfo.m_sSelectedFormat = _exportFormatReverseDictionary[SelectedFormat];

            responseData.m_preExportInfo.m_tsIsStlType1Selected = IsStlType1Selected;
            responseData.m_preExportInfo.m_tsIsStlType2Selected = IsStlType2Selected;
            responseData.m_preExportInfo.m_tsIsStlType3Selected = IsStlType3Selected;
            responseData.m_preExportInfo.m_tsIsCasesType1Selected = IsCasesType1Selected;
            responseData.m_preExportInfo.m_tsIsCasesType2Selected = IsCasesType2Selected;
            responseData.m_preExportInfo.m_tsIsPrintCompatibleSelected = IsPrintCompatibleSelected;

            // All trailing backslashes are removed and the property itself is updated, so
            // "C:\Export\" becomes "C:\Export" both in the response and in the dialog.
            if (Path.EndsWith("\\"))
            {
                Path = Path.TrimEnd('\\');
            }

            responseData.m_preExportInfo.m_sPath = Path;
            responseData.m_preExportInfo.m_sFileName = FileName;
        }

        /// <summary>
        /// Nothing happens without a pre-export part. The order matters: extensions and default
        /// names are recorded before SelectedFormat is set because its callback reads them, and
        /// FileName is applied last so an explicit name overrides whatever the callback chose.
        /// </summary>
        public void Update(SiSDialogInfo info)
        {
            if (info.m_preExportInfo != null)
            {
                SiSDialogPreExportInfo preExportInfo = info.m_preExportInfo;

                FillExtensionList(preExportInfo);

                if (preExportInfo.m_aDefaultFileNames != null)
                {
                    foreach (SiSStringKeyValuePair pair in preExportInfo.m_aDefaultFileNames)
                    {
                        _defaultFileNames[pair.m_sKey] = pair.m_sValue;
                    }
                }

                // Empty or ignore-marked values keep the current selection; otherwise the key is
                // translated so it matches the display names in the list.
                if (!string.IsNullOrEmpty(preExportInfo.m_sSelectedFormat) && !SiSStringTemplates.IsIgnore(preExportInfo.m_sSelectedFormat))
                    SelectedFormat = TranslateFormatKey(preExportInfo.m_sSelectedFormat);
                // Falls back to the first listed format when nothing is selected yet; with an
                // empty list the selection stays empty.
                if (string.IsNullOrEmpty(SelectedFormat) && ExportFormatList.Count > 0)
                    SelectedFormat = ExportFormatList[0];
                // Each nullable flag is applied only when present. They are written in order 1, 2,
                // 3 and each true clears its siblings, so if type 1 and type 3 both arrive true,
                // type 3 ends selected and type 1 false.
                if (preExportInfo.m_tsIsStlType1Selected != null)
                    IsStlType1Selected = (bool)preExportInfo.m_tsIsStlType1Selected;
                if (preExportInfo.m_tsIsStlType2Selected != null)
                    IsStlType2Selected = (bool)preExportInfo.m_tsIsStlType2Selected;
                if (preExportInfo.m_tsIsStlType3Selected != null)
                    IsStlType3Selected = (bool)preExportInfo.m_tsIsStlType3Selected;
                if (preExportInfo.m_tsIsCasesType1Selected != null)
                    IsCasesType1Selected = (bool)preExportInfo.m_tsIsCasesType1Selected;
                if (preExportInfo.m_tsIsCasesType2Selected != null)
                    IsCasesType2Selected = (bool)preExportInfo.m_tsIsCasesType2Selected;
                if (preExportInfo.m_tsIsPrintCompatibleSelected != null)
                    IsPrintCompatibleSelected = (bool)preExportInfo.m_tsIsPrintCompatibleSelected;
                if (!string.IsNullOrEmpty(preExportInfo.m_sPath) && !SiSStringTemplates.IsIgnore(preExportInfo.m_sPath))
                    Path = preExportInfo.m_sPath;
                if (!string.IsNullOrEmpty(preExportInfo.m_sFileName) && !SiSStringTemplates.IsIgnore(preExportInfo.m_sFileName))
                    FileName = preExportInfo.m_sFileName;
                if (preExportInfo.m_tsIsCheckboxVisible != null)
                    IsCheckboxVisible = (bool)preExportInfo.m_tsIsCheckboxVisible;
            }
        }

        /// <summary>
        /// The static CultureChanged event keeps this instance reachable until
        /// UnregisterCommandBindings removes the handler; each call adds another binding and
        /// another handler.
        /// </summary>
        public void RegisterCommandBindings(UIElement sender)
        {
            sender.CommandBindings.Add(new CommandBinding(FolderDialogCommand, DoFolderDialog, CanDoFolderDialog));

            SiCLanguageManager.CultureChanged += new EventHandler<CultureChangeEventArgs>(OnCultureChanged);
        }

        public void UnregisterCommandBindings(UIElement sender)
        {
            // Walks backwards so RemoveAt does not shift entries that are still to be checked;
            // every binding for the command is removed.
            for (int i = sender.CommandBindings.Count - 1; i >= 0; i--)
            {
                if (sender.CommandBindings[i].Command == FolderDialogCommand)
                {
                    sender.CommandBindings.RemoveAt(i);
                }
            }

            // A new delegate removes the earlier one because delegates compare equal by target and
            // method; one handler is removed per call.
            SiCLanguageManager.CultureChanged -= new EventHandler<CultureChangeEventArgs>(OnCultureChanged);
        }

        private void DoFolderDialog(object sender, RoutedEventArgs e)
        {
            // Opens at the current Path and changes Path only when the user confirms with OK.
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.SelectedPath = Path;
            dlg.ShowNewFolderButton = true;
            if (dlg.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
            {
                Path = dlg.SelectedPath;
            }
        }

        private void CanDoFolderDialog(object sender, CanExecuteRoutedEventArgs e)
        {
            // The folder command is always enabled.
            e.CanExecute = true;
        }

        /// <summary>
        /// With a null extension list nothing changes. Nothing is cleared first, so repeated
        /// updates accumulate formats; a display name enters the list only once, while both lookups
        /// are overwritten, so two keys translating to the same name leave the reverse lookup
        /// pointing at the later key.
        /// </summary>
        private void FillExtensionList(SiSDialogPreExportInfo info)
        {
            List<SiSStringKeyValuePair> extensions = info.m_aExtensions;

            if (extensions != null)
            {
                foreach (SiSStringKeyValuePair pair in extensions)
                {
                    string name = TranslateFormatKey(pair.m_sKey);
                    if (!ExportFormatList.Contains(name))
                        ExportFormatList.Add(name);

                    _exportFormatReverseDictionary[name] = pair.m_sKey;
                    _exportFormatExtensionDictionary[pair.m_sKey] = pair.m_sValue;
                }
            }
        }

        private string TranslateFormatKey(string key)
        {
            // The resource identifier is the fixed prefix plus the raw key, and the raw key itself
            // is passed as the second argument.
            return SiCLanguageManager.TranslateString($"IDS_eDT_PreExport_Format_{key}", key);
        }

        /// <summary>
        /// Rebuilds the display names in the new language from the extension lookup's
        /// language-independent keys; the list order follows that dictionary's enumeration, and
        /// unlike FillExtensionList no duplicate names are filtered.
        /// </summary>
        private void OnCultureChanged(object sender, CultureChangeEventArgs e)
        {
            ExportFormatList.Clear();
            _exportFormatReverseDictionary.Clear();

            foreach (string key in _exportFormatExtensionDictionary.Keys)
            {
                string name = TranslateFormatKey(key);
                ExportFormatList.Add(name);
                _exportFormatReverseDictionary[name] = key;
            }
        }
    }
}
