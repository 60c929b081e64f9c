using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using FenraNo;

namespace SiCommonGUI.Controls.SelectionList.ModelAnalysis
{
    /// <summary>
    /// ItemsControl für die reine Darstellung aller in diesem Modul verknüpften Markierungen (Grund, Rand, Fissur etc).
    /// Diese Klasse liest selbst keine vom Server vorgegebenen Werte zur Eklärung der einzelnen Menüpunkten aus.
    /// Sie ist eine reine Darstellung der Lage aller im Modul verknüpften Markierungen.
    /// Sofern diese Markierungen auf "sichtbar" gesetzt werden, werden sie innerhalb der Kieferdarstellung angezeigt.
    /// </summary>
    [TemplatePart(Name = "PART_ModelAnalysisBubble", Type = typeof(SiCResizeBubble))]
    public class SiCModelAnalysisControl : ItemsControl
    {
        /// <summary>
        /// Fallback size in device-independent pixels (400 wide, 500 high). It is used when the
        /// user configuration has no entry or cannot be read.
        /// </summary>
        private static readonly Size DefaultSize = new Size(400, 500);
        /// <summary>
        /// Process-wide cache of the panel size, shared by every instance of this control.
        /// Size.Empty means the configuration has not been read yet, so LoadSize reads it at most
        /// once per process unless loading fails.
        /// </summary>
        private static Size _lastSize = Size.Empty;
        /// <summary>
        /// Template part "PART_ModelAnalysisBubble". It stays null if the template lacks that part
        /// or it is not a SiCResizeBubble; every use below tolerates null.
        /// </summary>
        private SiCResizeBubble _currentResizeBubble;
        /// <summary>
        /// Per-instance guard: the stored size is pushed to the resize bubble only on the first
        /// non-null BubbleRealSizeGrid assignment.
        /// </summary>
        private bool _isConfigSizeLoad;

        #region Dependency properties

        /// <summary>
        /// Größe des Kieferschemas erhöhen oder verkleinern (je nach Schemaart).
        /// </summary>
        public static readonly DependencyProperty BubbleRealSizeGridProperty =
            DependencyProperty.Register(nameof(BubbleRealSizeGrid), typeof(FrameworkElement), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(null, BubbleRealSizeGridPropertyChanged));

        /// <summary>
        /// Enthält den im Header angezeigten Text.
        /// Das Control setzt in OnApplyTemplate selbst am Context = SiCModelAnalysisModel.Instance.
        /// Im Model holt er sich den    Resourcenstring für HeaderText letztendlich selbst.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register(nameof(HeaderText), typeof(string), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Enthält den im Footer angezeigten Hilfetext.
        /// Das Control setzt in OnApplyTemplate selbst am Context = SiCModelAnalysisModel.Instance.
        /// Im Model holt er sich den    Resourcenstring für den Hilfetext letztendlich selbst.
        /// </summary>
        public static readonly DependencyProperty HelpTextProperty =
            DependencyProperty.Register(nameof(HelpText), typeof(string), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Dependency property for Flag, ob der Oberkiefer sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowUpperJawProperty =
            DependencyProperty.Register(nameof(ShowUpperJaw), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob der Unterkiefer sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowLowerJawProperty =
            DependencyProperty.Register(nameof(ShowLowerJaw), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für TuberculumRetromolarLeft sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowTuberculumRetromolarLeftProperty =
            DependencyProperty.Register(nameof(ShowTuberculumRetromolarLeft), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für TuberculumRetromolarRight sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowTuberculumRetromolarRightProperty =
            DependencyProperty.Register(nameof(ShowTuberculumRetromolarRight), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für den 4er im Oberkiefer links sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowFirstPremolarLeftUpperJawProperty =
            DependencyProperty.Register(nameof(ShowFirstPremolarLeftUpperJaw), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für den 4er im Oberkiefer rechts sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowFirstPremolarRightUpperJawProperty =
            DependencyProperty.Register(nameof(ShowFirstPremolarRightUpperJaw), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für den 4er im Unterkiefer links sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowFirstPremolarLeftLowerJawProperty =
            DependencyProperty.Register(nameof(ShowFirstPremolarLeftLowerJaw), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für den 4er im Unterkiefer rechts sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowFirstPremolarRightLowerJawProperty =
            DependencyProperty.Register(nameof(ShowFirstPremolarRightLowerJaw), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für den Oberkieferhöcker links sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowTuberMaxilaeLeftProperty =
            DependencyProperty.Register(nameof(ShowTuberMaxilaeLeft), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für den Oberkieferhöcker rechts sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowTuberMaxilaeRightProperty =
            DependencyProperty.Register(nameof(ShowTuberMaxilaeRight), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob de Markierung für die Rachenblaeserfalte im Oberkiefer links sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowRaphePterygomandibularisLeftProperty =
            DependencyProperty.Register(nameof(ShowRaphePterygomandibularisLeft), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für die Rachenblaeserfalte im Oberkiefer rechts sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowRaphePterygomandibularisRightProperty =
            DependencyProperty.Register(nameof(ShowRaphePterygomandibularisRight), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für Schneidezahnpapille sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowPapillaIncisivaProperty =
            DependencyProperty.Register(nameof(ShowPapillaIncisiva), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Dependency property for Flag, ob die Markierung für das Zungenbändchen sichtbar ist.
        /// </summary>
        public static readonly DependencyProperty ShowFrenulumLinguaeProperty =
            DependencyProperty.Register(nameof(ShowFrenulumLinguae), typeof(bool), typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(false));

        #endregion Dependency properties

        /// <summary>
        /// Makes WPF look up the default style keyed by this type, so the control gets its template
        /// from the theme resources instead of the ItemsControl style.
        /// </summary>
        static SiCModelAnalysisControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCModelAnalysisControl),
                new FrameworkPropertyMetadata(typeof(SiCModelAnalysisControl)));
        }

        #region Properties

        /// <summary>
        /// Größe des Bereichs der eigentlichen Kieferdarstellung skalieren.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Speichert die sichtbare Groesse des Controls")]
        public FrameworkElement BubbleRealSizeGrid
        {
            get => (FrameworkElement) GetValue(BubbleRealSizeGridProperty);
            set => SetValue(BubbleRealSizeGridProperty, value);
        }

        /// <summary>
        /// Im Header angezeigter Text.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Property fuer den im Header angezeigten Text")]
        public string HeaderText
        {
            get => (string) GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }

        /// <summary>
        /// Im Footer angezeigter Hilfetext.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Property fuer den im Footer angezeigten Hilfetext")]
        public string HelpText
        {
            get => (string) GetValue(HelpTextProperty);
            set => SetValue(HelpTextProperty, value);
        }

        /// <summary>
        /// Flag, ob der Oberkiefer sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob der Oberkiefer sichtbar ist.")]
        public bool ShowUpperJaw
        {
            get => (bool) GetValue(ShowUpperJawProperty);
            set => SetValue(ShowUpperJawProperty, value);
        }

        /// <summary>
        /// Flag, ob der Unterkiefer sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob der Unterkiefer sichtbar ist.")]
        public bool ShowLowerJaw
        {
            get => (bool) GetValue(ShowLowerJawProperty);
            set => SetValue(ShowLowerJawProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für TuberculumRetromolarLeft sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer TuberculumRetromolarLeft sichtbar ist.")]
        public bool ShowTuberculumRetromolarLeft
        {
            get => (bool) GetValue(ShowTuberculumRetromolarLeftProperty);
            set => SetValue(ShowTuberculumRetromolarLeftProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für TuberculumRetromolarRight sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer TuberculumRetromolarRight sichtbar ist.")]
        public bool ShowTuberculumRetromolarRight
        {
            get => (bool) GetValue(ShowTuberculumRetromolarRightProperty);
            set => SetValue(ShowTuberculumRetromolarRightProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für den 4er im Oberkiefer links sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer den 4er im Oberkiefer links sichtbar ist.")]
        public bool ShowFirstPremolarLeftUpperJaw
        {
            get => (bool) GetValue(ShowFirstPremolarLeftUpperJawProperty);
            set => SetValue(ShowFirstPremolarLeftUpperJawProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für den 4er im Oberkiefer rechts sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer den 4er im Oberkiefer rechts sichtbar ist.")]
        public bool ShowFirstPremolarRightUpperJaw
        {
            get => (bool) GetValue(ShowFirstPremolarRightUpperJawProperty);
            set => SetValue(ShowFirstPremolarRightUpperJawProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für den 4er im Unterkiefer links sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer den 4er im Unterkiefer links sichtbar ist.")]
        public bool ShowFirstPremolarLeftLowerJaw
        {
            get => (bool) GetValue(ShowFirstPremolarLeftLowerJawProperty);
            set => SetValue(ShowFirstPremolarLeftLowerJawProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für den 4er im Unterkiefer rechts sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer den 4er im Unterkiefer rechts sichtbar ist.")]
        public bool ShowFirstPremolarRightLowerJaw
        {
            get => (bool) GetValue(ShowFirstPremolarRightLowerJawProperty);
            set => SetValue(ShowFirstPremolarRightLowerJawProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für den Oberkieferhöcker links sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer den Oberkieferhoecker links sichtbar ist.")]
        public bool ShowTuberMaxilaeLeft
        {
            get => (bool) GetValue(ShowTuberMaxilaeLeftProperty);
            set => SetValue(ShowTuberMaxilaeLeftProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für den Oberkieferhöcker rechts sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer den Oberkieferhoecker rechts sichtbar ist.")]
        public bool ShowTuberMaxilaeRight
        {
            get => (bool) GetValue(ShowTuberMaxilaeRightProperty);
            set => SetValue(ShowTuberMaxilaeRightProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für die Rachenblaeserfalte im Oberkiefer links sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob de Markierung fuer die Rachenblaeserfalte im Oberkiefer links sichtbar ist.")]
        public bool ShowRaphePterygomandibularisLeft
        {
            get => (bool) GetValue(ShowRaphePterygomandibularisLeftProperty);
            set => SetValue(ShowRaphePterygomandibularisLeftProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für die Rachenblaeserfalte im Oberkiefer rechts sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer die Rachenblaeserfalte im Oberkiefer rechts sichtbar ist.")]
        public bool ShowRaphePterygomandibularisRight
        {
            get => (bool) GetValue(ShowRaphePterygomandibularisRightProperty);
            set => SetValue(ShowRaphePterygomandibularisRightProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für Schneidezahnpapille sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer Schneidezahnpapille sichtbar ist.")]
        public bool ShowPapillaIncisiva
        {
            get => (bool) GetValue(ShowPapillaIncisivaProperty);
            set => SetValue(ShowPapillaIncisivaProperty, value);
        }

        /// <summary>
        /// Flag, ob die Markierung für das Zungenbändchen sichtbar ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Flag, ob die Markierung fuer das Zungenbaendchen sichtbar ist.")]
        public bool ShowFrenulumLinguae
        {
            get => (bool) GetValue(ShowFrenulumLinguaeProperty);
            set => SetValue(ShowFrenulumLinguaeProperty, value);
        }

        #endregion Properties

        #region PropertyChangedCallback

        /// <summary>
        /// Propertychanged callback methode for <see cref="BubbleRealSizeGridProperty"/>.
        /// </summary>
        /// <param name="sender">origin of request</param>
        /// <param name="args">arguments</param>
        private static void BubbleRealSizeGridPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Only a non-null grid triggers restoring the size; clearing the property does
            // nothing.
            if (sender is SiCModelAnalysisControl control && args.NewValue != null)
            {
                control.SetBubbleSize();
            }
        }

        #endregion PropertyChangedCallback

        #region Methodes

        /// <summary>
        /// Restores the remembered panel size into the resize bubble the first time a size grid
        /// becomes available.
        /// </summary>
        private void SetBubbleSize()
        {
            if (!_isConfigSizeLoad)
            {
                // The flag is set before loading and applying, so the stored size is applied at
                // most once per instance. If the resize bubble is not yet known, the size is not
                // applied, and later changes of BubbleRealSizeGrid do not try again.
                _isConfigSizeLoad = true; // only once
                // Comes from the static cache after the first successful or failed load, so all
                // instances start with the same size.
                Size loadSize = LoadSize();
                SetSize(loadSize);
            }
        }

        /// <summary>
        /// Returns the remembered size, reading the user-scope ModelAnalysisView section only when
        /// the cache is still empty.
        /// </summary>
        private static Size LoadSize()
        {
            try
            {
                if (_lastSize.IsEmpty)
                {
                    // DefaultSize is passed along as the value to use when the section has no
                    // stored size.
                    Size size = SiCConfigSizeHelper.LoadSizeFromConfigurationManager(DefaultSize, SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.ModelAnalysisView);
                    // The assignment caches the loaded value and returns it in one step.
                    return _lastSize = size;
                }

                return _lastSize;
            }
            catch
            {
                // Any failure while reading the configuration falls back to 400 x 500. That
                // fallback is stored in the cache, so later instances also use it and the
                // configuration is not read again.
                return _lastSize = DefaultSize;
            }
        }

        /// <summary>
        /// Persists the panel size in the user-scope ModelAnalysisView section, the same place
        /// LoadSize reads from.
        /// </summary>
        private static void SaveSize(Size size)
        {
            // Skips the configuration write when nothing changed since the last load or save.
            // Updating the cache first means any instance created later in the same process picks
            // up the new size without reading the configuration.
            if (size != _lastSize)
            {
                _lastSize = size;
                SiCConfigSizeHelper.SaveSize(_lastSize, SiCConfigurationManager.SiEConfigScope.User,
                    SiCConfigurationManager.SiEConfigSection.ModelAnalysisView);
            }
        }

        /// <summary>
        /// Runs on application exit because the size is only persisted then, not after each drag.
        /// </summary>
        private void Current_Exit(object sender, ExitEventArgs e)
        {
            // The size is written back only if the user actually dragged the bubble. An untouched
            // panel therefore never overwrites the stored size with whatever it happened to render
            // at.
            if (BubbleRealSizeGrid != null && _currentResizeBubble != null && _currentResizeBubble.IsDragged)
            {
                // RenderSize of the grid is what gets saved. It is the measured on-screen size, so
                // it reflects what the user dragged to, not a requested Width or Height.
                SaveSize(BubbleRealSizeGrid.RenderSize);
            }
        }

        /// <summary>
        /// Hands the size to the resize bubble with the arguments false and 0. It does nothing if
        /// the template part was not found.
        /// </summary>
        private void SetSize(Size size)
        {
            _currentResizeBubble?.SetRealSize(size, false, 0);
        }

        #endregion Methodes

        #region Overrides of FrameworkElement

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            // The base call must come first so the template is applied and GetTemplateChild can
            // find the named part.
            base.OnApplyTemplate();

            // An "as" cast, so a part of a different type gives null instead of throwing.
            _currentResizeBubble = GetTemplateChild("PART_ModelAnalysisBubble") as SiCResizeBubble;

            // Das SiCModelAnalysisModel-Singleton (bzw. dessen Bool-Properties) am SiCModelAnalysisControl setzen
            DataContext = SiCModelAnalysisModel.Instance;

            // DataContext was replaced just above with the shared SiCModelAnalysisModel singleton,
            // overriding any inherited or externally set context; the visibility bindings come
            // from there. Application.Current is null when no WPF Application exists, for example
            // in the designer. In that case no exit handler is attached and the size is never
            // saved.
            if (Application.Current != null)
            {
                // Ist die applikation geschlossen, muss die Größe des Fensters gespeichert werden.
                Application.Current.Exit += Current_Exit;
            }
        }

        #endregion
    }
}
