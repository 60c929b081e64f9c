using System;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiEffects.Behavior;

namespace SiCommonGUI.Controls.Model
{
    /// <summary>
    /// The template should supply PART_BackgroundCopy as an SiCEffectLayer. If it is missing or of
    /// another type, the layer stays null and no message is sent when it hides.
    /// </summary>
    [TemplatePart(Name = TemplatePartBackgroundCopy, Type = typeof(SiCEffectLayer))]
    public class SiCAboveSceneElementPlaceholderMagnifier : SiCAboveSceneElementPlaceholderBase
    {
        #region Dependency properties

        /// <summary>
        /// Gets or sets a value indicating whether the magnifier is active or if only the background is visible.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt an, ob die Lupe aktiv ist oder ob nur ein opaker Hintergrund angezeigt werden soll.")]
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>
        /// Gets or sets the amount of time until the component is reactivated after a resize event of the main window.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Zeit in ms, bis das Control nach einem Resize-Event des Hauptfensters wieder aktiviert wird.")]
        public int ReactivationTime
        {
            get { return (int)GetValue(ReactivationTimeProperty); }
            set { SetValue(ReactivationTimeProperty, value); }
        }

        /// <summary>
        /// Identifies the IsActive dependency property.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = 
            DependencyProperty.Register("IsActive", 
                typeof(bool), typeof(SiCAboveSceneElementPlaceholderMagnifier), 
                new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Identifies the ReactivationTime dependency property.
        /// </summary>
        public static readonly DependencyProperty ReactivationTimeProperty =
            DependencyProperty.Register("ReactivationTime",
                typeof(int), typeof(SiCAboveSceneElementPlaceholderMagnifier),
                new FrameworkPropertyMetadata(400, ReactivationTimePropertyChanged));

        /// <summary>
        /// Is called when the ReactivationTime dependency property has been changed.
        /// </summary>
        /// <param name="sender">The dependency object that has changed values.</param>
        /// <param name="args">The event args that describe the new value, old value and the changed property.</param>
        private static void ReactivationTimePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Runs only on later changes; the default of 400 reaches the timer through the
            // constructor. System.Timers.Timer rejects an interval of zero or less, so
            // ReactivationTime must be positive.
            if (sender as SiCAboveSceneElementPlaceholderMagnifier is {} magnifier && args.NewValue != null)
            {
                var reactivationTimeAsInt = (int)args.NewValue;
                magnifier._reactivateTimer.Interval = reactivationTimeAsInt;
            }
        }

        #endregion

        #region Class variables and constructor

        private const string TemplatePartBackgroundCopy = "PART_BackgroundCopy";
        private System.Timers.Timer _reactivateTimer;
        private SiCEffectLayer? _backgroundCopyLayer;

        /// <summary>
        /// Initializes static members of the <see cref="SiCAboveSceneElementPlaceholderMagnifier"/> class.
        /// </summary>
        static SiCAboveSceneElementPlaceholderMagnifier()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCAboveSceneElementPlaceholderMagnifier),
                new FrameworkPropertyMetadata(typeof(SiCAboveSceneElementPlaceholderMagnifier)));
        }

        public SiCAboveSceneElementPlaceholderMagnifier() : base()
        {
            _elementType = EGUIElementType.Magnifier;
            // Reads the default ReactivationTime, since values from XAML or styles are set only
            // after construction and then arrive through ReactivationTimePropertyChanged.
            _reactivateTimer = new System.Timers.Timer(ReactivationTime);
            _isActive = true;

            // Window and layer subscriptions are made on Loaded and removed on Unloaded. A
            // reloaded element therefore does not subscribe twice, and the long-lived main window
            // does not keep an unloaded magnifier alive.
            this.Loaded += HandleSiCAboveSceneElementPlaceholderMagnifierLoaded;
            this.Unloaded += HandleSiCAboveSceneElementPlaceholderMagnifierUnloaded;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _backgroundCopyLayer = this.GetTemplateChild(TemplatePartBackgroundCopy) as SiCEffectLayer;
        }

        /// <summary>
        /// Handles the loaded event of this container.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">The routed event args.</param>
        private void HandleSiCAboveSceneElementPlaceholderMagnifierLoaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current?.MainWindow is not null)
            {
                Application.Current.MainWindow.SizeChanged += HandleMainWindowSizeChanged;
            }

            // Relies on OnApplyTemplate having run before Loaded; the layer is null when the
            // template lacks the part.
            if (_backgroundCopyLayer is not null)
            {
                _backgroundCopyLayer.IsVisibleChanged += HandleBackgroundCopyLayerIsVisibleChanged;
            }
        }

        /// <summary>
        /// Called when the visibility of the background copy layer has changed.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The dependency property changed event with old value, new value, metadata, ...</param>
        private void HandleBackgroundCopyLayerIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to hidden is reported, with an empty point and size; becoming
            // visible sends nothing from here.
            if (_backgroundCopyLayer is not null && !_backgroundCopyLayer.IsVisible)
            {
                // Send a message because the copy layer has become invisible
                PrepareUpdateMessage(new Point(), new Size(), true);
            }
        }

        /// <summary>
        /// Handles the unloaded event of this container.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">The routed event args.</param>
        private void HandleSiCAboveSceneElementPlaceholderMagnifierUnloaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current?.MainWindow is not null)
            {
                Application.Current.MainWindow.SizeChanged -= HandleMainWindowSizeChanged;
            }

            if (_backgroundCopyLayer is not null)
            {
                _backgroundCopyLayer.IsVisibleChanged -= HandleBackgroundCopyLayerIsVisibleChanged;
            }
        }

        /// <summary>
        /// Called after the size of the main window has changed.
        /// The return from Fullscreen Mode was too quick, therefore the component must be deactivated
        /// and a timer will reactivate it after x milliseconds. If another resize event occurs, the
        /// timer is reset so that the component activation will be delayed longer.
        /// </summary>
        /// <param name="sender">The object that has sent this change event.</param>
        /// <param name="e">The size changed event arguments.</param>
        private void HandleMainWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            DeactivateAndStartActivationTimer();
        }

        /// <summary>
        /// Called after the reactivation timer's elapsed time so that the component can be reactivated.
        /// </summary>
        /// <param name="sender">The object that has sent this change event.</param>
        /// <param name="e">The timer elapsed event arguments.</param>
        private void HandleReactivateTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed is raised on a thread-pool thread, so activation is marshalled to the UI
            // thread, which owns IsActive and the layout.
            if (Application.Current is not null)
            {
                // Activate the component on render thread so that IsVisible has been set to true in between
                Application.Current.Dispatcher.BeginInvoke(new Action(() => 
                {
                    Activate();
                }), System.Windows.Threading.DispatcherPriority.Render, null);
            
                // Ends the wait after one activation; the next main-window resize restarts the
                // timer and subscribes again.
                _reactivateTimer.Stop();
                _reactivateTimer.Elapsed -= HandleReactivateTimerElapsed;
            }
        }

        /// <summary>
        /// Deactivates the magnifier and starts the activation timer.
        /// </summary>
        private void DeactivateAndStartActivationTimer()
        {
            // Example: with ReactivationTime 400 and resize events 50 ms apart, the magnifier
            // stays inactive until 400 ms after the last event.
            IsActive = false;
            _isActive = false;
            _reactivateTimer.Stop();      // Reset timer and restart with interval
            _reactivateTimer.Start();     // so that a millisecond long resizing operation lasts x milliseconds.
            _reactivateTimer.Elapsed -= HandleReactivateTimerElapsed;
            _reactivateTimer.Elapsed += HandleReactivateTimerElapsed;
        }

        /// <summary>
        /// Activates the magnifier.
        /// </summary>
        private void Activate()
        {
            IsActive = true;
            _isActive = true;
            // Recomputes the position right after reactivation, because the resize may have moved
            // the magnifier while it was inactive.
            CalculateCurrentPositionAndSendIfRequired(true);
        }

        #endregion
    }
}
