using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FenraNo.Collection;
using SiCommonGUI.ViewModel;

namespace SiCommonGUI.Controls.CompactParameters
{
    /// <summary>
    /// Shows the presets of one preset group of the compact parameters; one of them is selected.
    /// </summary>
    public class SiCCompactPresetsGroupControl : Control
    {
        public static readonly DependencyProperty SelectedPresetProperty =
            DependencyProperty.Register(nameof(SelectedPreset), typeof(SiCParameterPresetCompactViewModel), typeof(SiCCompactPresetsGroupControl), new FrameworkPropertyMetadata(null, SelectedPresetPropertyChanged));

        public SiCCompactPresetsGroupControl(string presetGroupID)
        {
            PresetGroupID = presetGroupID;
        }

        public string PresetGroupID { get; private set; }

        public SiCObservableCollection<SiCParameterPresetCompactViewModel> PresetsList { get; private set; } = new SiCObservableCollection<SiCParameterPresetCompactViewModel>();

        public SiCParameterPresetCompactViewModel SelectedPreset
        {
            get { return (SiCParameterPresetCompactViewModel)GetValue(SelectedPresetProperty); }
            set { SetValue(SelectedPresetProperty, value); }
        }

        /// <summary>
        /// Selects the given preset; without one, the selected preset while it is still in the list,
        /// else the preset marked selected, else the default, else the first.
        /// </summary>
        public void UpdateSelectedPreset(SiCParameterPresetCompactViewModel preset = null)
        {
            SelectedPreset = preset
                ?? (PresetsList.Contains(SelectedPreset) ? SelectedPreset : null)
                ?? PresetsList.FirstOrDefault(item => item.IsSelected)
                ?? PresetsList.FirstOrDefault(item => item.IsDefault)
                ?? PresetsList.FirstOrDefault();
        }

        public void ResetSelectionInSelectedPreset()
        {
            SelectedPreset?.ResetSelectedParameter();
        }

        private static void SelectedPresetPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue is SiCParameterPresetCompactViewModel oldPreset)
            {
                oldPreset.IsSelected = false;
            }
            if (args.NewValue is SiCParameterPresetCompactViewModel newPreset)
            {
                newPreset.IsSelected = true;
            }
        }
    }
}
