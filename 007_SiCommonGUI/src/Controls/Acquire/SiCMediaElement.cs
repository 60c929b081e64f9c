/*
 * A MediaElement that keeps its own playback state. It exposes IsPlaying and IsPausing, the
 * position as a fraction from 0 to 1 in CurrentPosition, and the position and duration as
 * "hh:mm:ss" text, and it raises an event for each play, pause, stop, rewind and forward. The
 * standard MediaCommands are bound to these methods, and their CanExecute handlers also refresh
 * the play button tooltip. A DispatcherTimer created on Loaded and discarded on Unloaded reads
 * Position every RefreshTime milliseconds. lockCurrentPositionChanged keeps those timer writes
 * from seeking back. While the element is not loaded, a command only records itself in
 * _lastAction, and the Loaded handler replays it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.Acquire
{
    /// <summary>
    ///     Stellt das MediaElement dar, welches Videos wiedergeben kann
    ///     Es gibt automatisch die Position und Dauer an.
    /// </summary>
    public class SiCMediaElement : MediaElement
    {
        #region private const fields

        /// <summary>
        /// A fraction of the total duration: in a 10-minute video, one step is 30 seconds.
        /// </summary>
        private const double ForwardValue = .05;
        private const double RewindValue = .05;
        /// <summary>
        /// Custom TimeSpan format with escaped colons. A position of 1:02:03 prints as "01:02:03";
        /// the days part is not shown.
        /// </summary>
        private const string TimeSpanFormat = @"hh\:mm\:ss";

        #endregion private const fields

        #region private fields

        private CommandBinding playCommandBinding;
        private CommandBinding stopCommandBinding;
        private CommandBinding pauseCommandBinding;
        private CommandBinding rewindCommandBinding;
        private CommandBinding forwardCommandBinding;
        /// <summary>
        /// Null before Loaded and after Unloaded, so every use outside those two handlers must
        /// allow for null.
        /// </summary>
        private DispatcherTimer positionRefreshTimer;
        /// <summary>
        /// Set only while the refresh timer writes CurrentPosition, so that the change callback
        /// does not seek to the value just read.
        /// </summary>
        private bool lockCurrentPositionChanged;

        #endregion private fields

        #region public static DependencyProperties

        /// <summary>
        /// Read only when Loaded creates the timer, so a later change takes effect on the next
        /// load.
        /// </summary>
        public static readonly DependencyProperty RefreshTimeProperty =
            DependencyProperty.Register("RefreshTime",
                typeof(int),
                typeof(SiCMediaElement),
                new FrameworkPropertyMetadata(500, FrameworkPropertyMetadataOptions.NotDataBindable));

        /// <summary>
        /// Binds two-way by default, so a slider bound to it seeks the media through
        /// CurrentPositionChanged.
        /// </summary>
        public static readonly DependencyProperty CurrentPositionProperty = DependencyProperty.Register("CurrentPosition",
            typeof(double),
            typeof(SiCMediaElement),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, CurrentPositionChanged));

        /// <summary>
        /// TimeSpan.Zero.ToString() yields "00:00:00", which matches the text TimeSpanFormat
        /// produces.
        /// </summary>
        public static readonly DependencyProperty CurrentPositionTextProperty =
            DependencyProperty.Register("CurrentPositionText",
                typeof(string),
                typeof(SiCMediaElement),
                new FrameworkPropertyMetadata(TimeSpan.Zero.ToString()));

        public static readonly DependencyProperty TotalDurationTextProperty =
            DependencyProperty.Register("TotalDurationText",
                typeof(string),
                typeof(SiCMediaElement),
                new FrameworkPropertyMetadata(TimeSpan.Zero.ToString()));

        public static readonly DependencyProperty IsPlayingProperty = DependencyProperty.Register("IsPlaying",
            typeof(bool),
            typeof(SiCMediaElement),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsPausingProperty = DependencyProperty.Register("IsPausing",
            typeof(bool),
            typeof(SiCMediaElement),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty ButtonToolTipContentTextProperty = DependencyProperty.Register(
            "ButtonToolTipContentText",
            typeof(string),
            typeof(SiCMediaElement),
            new FrameworkPropertyMetadata(string.Empty));

        #endregion public static DependencyProperties

        #region public Events

        /// <summary>
        ///     Wird aufgerufen, wenn die Sequenz wiedergegeben wird
        /// </summary>
        public event EventHandler PlayExecuted;

        /// <summary>
        ///     Wird aufgerufen, wenn die Wiedergabe der Sequenz pausiert
        /// </summary>
        public event EventHandler PauseExecuted;

        /// <summary>
        ///     Wird aufgerufen, wenn die Wiedergabe der Sequenz gestopt wird
        /// </summary>
        public event EventHandler StopExecuted;

        /// <summary>
        ///     Wird aufgerufen, wenn die Sequenz zurückgespult wird
        /// </summary>
        public event EventHandler RewindExecuted;

        /// <summary>
        ///     Wird aufgerufen, wenn die Sequenz weitergespult wird
        /// </summary>
        public event EventHandler ForwardExecuted;

        #endregion public Events

        #region public CLR-Properties

        /// <summary>
        /// Suppresses the five events only; state changes and media calls still happen.
        /// </summary>
        public bool LockEvents { get; set; }

        /// <summary>
        ///     Bestimmt die Zeit in Millisekunden in der Werte wie z.B. die Position aktualisiert werden sollen.
        ///     Diese Property ist eine DependencyProperty.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Bestimmt die Zeit in Millisekunden in der Werte wie z.B. die Position aktualisiert werden sollen. " +
                     "Diese Property ist eine DependencyProperty.")]
        public int RefreshTime
        {
            get => (int)GetValue(RefreshTimeProperty);
            set => SetValue(RefreshTimeProperty, value);
        }

        /// <summary>
        ///     Setzt oder gibt die aktuelle prozentuale Position bei einer Wiedergabe zurück.
        ///     Diese Property ist eine DependencyProperty.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Setzt oder gibt die aktuelle prozentuale Position bei einer Wiedergabe zurück. " +
                     "Diese Property ist eine DependencyProperty.")]
        public double CurrentPosition
        {
            get => (double)GetValue(CurrentPositionProperty);
            set => SetValue(CurrentPositionProperty, value);
        }

        /// <summary>
        /// Turns the new fraction into a seek. A value of 0.25 on a 10-minute video gives 2:30,
        /// which sets Position and the text "00:02:30". The callback does nothing while the timer
        /// holds the lock or while the duration is unknown. It runs only when the value actually
        /// changes.
        /// </summary>
        private static void CurrentPositionChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var mediaElement = sender as SiCMediaElement;

            if (!mediaElement.lockCurrentPositionChanged)
            {
                if (mediaElement.NaturalDuration.HasTimeSpan)
                {
                    var newPosition = new TimeSpan((long)((double)args.NewValue * mediaElement.NaturalDuration.TimeSpan.Ticks));
                    mediaElement.Position = newPosition;
                    mediaElement.CurrentPositionText = newPosition.ToString(TimeSpanFormat);
                }
            }
        }

        /// <summary>
        ///     Gibt die Position als Text zurück.
        ///     Diese Property ist eine DependencyProperty.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt die Position als Text zurück. " + "Diese Property ist eine DependencyProperty.")]
        public string CurrentPositionText
        {
            get => (string)GetValue(CurrentPositionTextProperty);
            private set => SetValue(CurrentPositionTextProperty, value);
        }

        /// <summary>
        ///     Gibt die Dauer des aktuellen Videos als Text zurück.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt die Dauer des aktuellen Videos als Text zurück.")]
        public string TotalDurationText
        {
            get => (string)GetValue(TotalDurationTextProperty);
            private set => SetValue(TotalDurationTextProperty, value);
        }

        /// <summary>
        ///     Setzt oder gibt einen Wert zurück, der angibt, ob gerade eine Media-Datei abgespielt wird oder nicht.
        ///     Diese Property ist eine DependencyProperty.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Setzt oder gibt einen Wert zurück, der angibt, ob gerade eine Media-Datei abgespielt wird oder nicht. " +
                     "Diese Property ist eine DependencyProperty.")]
        public bool IsPlaying
        {
            get => (bool)GetValue(IsPlayingProperty);
            set => SetValue(IsPlayingProperty, value);
        }

        /// <summary>
        ///     Setzt oder gibt einen Wert zurück, der angibt, ob gerade eine Media-Datei pausiert wird oder nicht.
        ///     Diese Property ist eine DependencyProperty.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Setzt oder gibt einen Wert zurück, der angibt, ob gerade eine Media-Datei pausiert wird oder nicht. " +
                     "Diese Property ist eine DependencyProperty.")]
        public bool IsPausing
        {
            get => (bool)GetValue(IsPausingProperty);
            set => SetValue(IsPausingProperty, value);
        }


        /// <summary>
        ///     Zum Anzeigen des ToolTips innerhalb des PLay/Pause Buttons im AcquireTab.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Zum Anzeigen des ToolTips innerhalb des PLay/Pause Buttons im AcquireTab.")]
        public string ButtonToolTipContentText
        {
            get => (string)GetValue(ButtonToolTipContentTextProperty);
            set => SetValue(ButtonToolTipContentTextProperty, value);
        }

        #endregion public CLR-Properties

        #region constructors / destructors

        /// <summary>
        ///     Initialisiert eine neue Instanz der SiCMediaElement-Klasse.
        /// </summary>
        public SiCMediaElement()
        {
            Loaded += SiCMediaElement_Loaded;
            Unloaded += SiCMediaElement_Unloaded;
            MediaOpened += SiCMediaElement_MediaOpened;
        }

        #endregion constructors / destructors

        #region private methods

        /// <summary>
        ///     Initialisiert und konfiguriert alle CommandBindings
        /// </summary>
        private void InitializeCommandBindings()
        {
            // Each binding is created only once. All five share the same handlers, which dispatch
            // on the command.
            if (playCommandBinding == null)
            {
                playCommandBinding = new CommandBinding(MediaCommands.Play, CommandExecuted, CommandCanExecute);
            }

            if (stopCommandBinding == null)
            {
                stopCommandBinding = new CommandBinding(MediaCommands.Stop, CommandExecuted, CommandCanExecute);
            }

            if (pauseCommandBinding == null)
            {
                pauseCommandBinding = new CommandBinding(MediaCommands.Pause, CommandExecuted, CommandCanExecute);
            }

            if (rewindCommandBinding == null)
            {
                rewindCommandBinding = new CommandBinding(MediaCommands.Rewind, CommandExecuted, CommandCanExecute);
            }

            if (forwardCommandBinding == null)
            {
                forwardCommandBinding = new CommandBinding(MediaCommands.FastForward, CommandExecuted, CommandCanExecute);
            }

            CommandBindings.Add(playCommandBinding);
            CommandBindings.Add(stopCommandBinding);
            CommandBindings.Add(pauseCommandBinding);
            CommandBindings.Add(rewindCommandBinding);
            CommandBindings.Add(forwardCommandBinding);
        }

        #endregion private methods

        /// <summary>
        ///     Wechselt die Content Text innerhalb des Acquire Tabs vom Play Button.
        /// </summary>
        private void UpdateAcquireButtonToolTipContentText()
        {
            // The tooltip names the action the button would perform next: pause while playing,
            // play otherwise.
            if (IsPlaying)
            {
                ButtonToolTipContentText = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_AcqPause");
            }
            else
            {
                ButtonToolTipContentText = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_AcqPlay");
            }
        }

        #region public methods

        /// <summary>
        /// Only the most recent request made before Loaded is kept; earlier ones are overwritten.
        /// </summary>
        private ELastEaction _lastAction;

        private enum ELastEaction
        {
            eLA_Nothing,
            eLA_Play,
            eLA_Pause,
            eLA_Forward,
            eLA_Rewind,
            eLA_Stop
        }

        /// <summary>
        ///     Startet die Wiedergabe des Videos
        /// </summary>
        public void Play()
        {
            // Before Loaded the timer does not exist yet, so the request is deferred and replayed
            // by SiCMediaElement_Loaded.
            if (!IsLoaded)
            {
                _lastAction = ELastEaction.eLA_Play;
                return;
            }
            IsPlaying = true;
            IsPausing = false;
            // Starting the timer alongside playback keeps CurrentPosition and its text moving.
            positionRefreshTimer.Start();
            base.Play();

            // Pattern matching copies the delegate to a local before invoking it; LockEvents mutes
            // the notification.
            if (PlayExecuted is EventHandler visitor && !LockEvents)
            {
                visitor(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Pausiert die Wiedergabe des Videos
        /// </summary>
        public new void Pause()
        {
            // Declared with new, so it hides the base Pause. A call made through a
            // MediaElement-typed reference runs the base method and skips this state handling. The
            // same applies to Stop.
            if (!IsLoaded)
            {
                _lastAction = ELastEaction.eLA_Pause;
                return;
            }
            IsPlaying = false;
            IsPausing = true;
            positionRefreshTimer.Stop();
            base.Pause();

            if (PauseExecuted is EventHandler visitor && !LockEvents)
            {
                visitor(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Springt zurück im Video
        /// </summary>
        public void Rewind()
        {
            if (!IsLoaded)
            {
                _lastAction = ELastEaction.eLA_Rewind;
                return;
            }
            if (NaturalDuration.HasTimeSpan)
            {
                if (NaturalDuration.TimeSpan.Ticks != 0)
                {
                    // Despite its name, hasPaused records whether playback was running, so that
                    // the seek happens while paused and playback resumes afterwards.
                    var hasPaused = IsPlaying;

                    if (hasPaused)
                    {
                        positionRefreshTimer.Stop();
                        base.Pause();
                    }

                    // Position 1:00 of 10:00 gives 0.1; minus RewindValue that is 0.05. Results
                    // below zero are clamped to the start.
                    var newValue = (double)Position.Ticks / NaturalDuration.TimeSpan.Ticks;

                    newValue -= RewindValue;

                    if (newValue < 0)
                    {
                        newValue = 0;
                    }

                    // Setting CurrentPosition seeks through CurrentPositionChanged, because the
                    // lock is not held here. If the value is unchanged, for example 0 again at the
                    // start, no seek occurs.
                    CurrentPosition = newValue;
                    CurrentPositionText = Position.ToString(TimeSpanFormat);

                    if (hasPaused)
                    {
                        positionRefreshTimer.Start();
                        base.Play();
                    }

                    if (RewindExecuted is EventHandler visitor && !LockEvents)
                    {
                        visitor(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        ///     Springt vorwärts im Video
        /// </summary>
        public void Forward()
        {
            if (!IsLoaded)
            {
                _lastAction = ELastEaction.eLA_Forward;
                return;
            }
            if (NaturalDuration.HasTimeSpan)
            {
                if (NaturalDuration.TimeSpan.Ticks != 0)
                {
                    var hasPaused = IsPlaying;

                    if (hasPaused)
                    {
                        positionRefreshTimer.Stop();
                        base.Pause();
                    }

                    var newValue = (double)Position.Ticks / NaturalDuration.TimeSpan.Ticks;

                    newValue += ForwardValue;

                    // Jumping past the end wraps to the start: 0.97 + 0.05 = 1.02 becomes 0.
                    if (newValue >= 1)
                    {
                        newValue = 0;
                    }

                    CurrentPosition = newValue;
                    CurrentPositionText = Position.ToString(TimeSpanFormat);

                    if (hasPaused)
                    {
                        positionRefreshTimer.Start();
                        base.Play();
                    }

                    if (ForwardExecuted is EventHandler visitor && !LockEvents)
                    {
                        visitor(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        ///     Beendet die Wiedergabe des Videos
        /// </summary>
        public new void Stop()
        {
            // Deferred like Play. Once loaded, it stops and raises StopExecuted.
            if (!IsLoaded)
            {
                _lastAction = ELastEaction.eLA_Stop;
                return;
            }
            Stop(true);
        }

        /// <summary>
        ///     Beendet die Wiedergabe des Videos
        /// </summary>
        public void Stop(bool sendEvent)
        {
            // Unlike Stop(), this overload does not check IsLoaded, which is why the timer is
            // null-checked below.
            var hasPlayed = IsPlaying;
            var hasPausing = IsPausing;

            IsPlaying = false;
            IsPausing = false;

            if (positionRefreshTimer != null)
            {
                positionRefreshTimer.Stop();
            }
            // Resetting to 0 seeks to the start through the change callback, unless the refresh
            // tick holds the lock.
            CurrentPosition = 0;

            // base.Stop and StopExecuted run only when playback was running or paused, so stopping
            // an idle element raises no event.
            if (hasPlayed || hasPausing)
            {
                base.Stop();

                if (StopExecuted is EventHandler visitor && sendEvent && !LockEvents)
                {
                    visitor(this, EventArgs.Empty);
                }
            }
            CurrentPositionText = Position.ToString(TimeSpanFormat);
        }

        /// <summary>
        ///     Diese Methode wird aufgerufen, wenn das Element initialisiert wird.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            // The command bindings are attached when the element is initialized, before it is
            // loaded, so commands can be routed to it early; they are then deferred through
            // _lastAction.
            base.OnInitialized(e);

            InitializeCommandBindings();
        }

        /// <summary>
        ///     Behandelt Änderungen an allgemeinen, nicht routingfähigen Eigenschaften.
        ///     Hier werden die TotalDurationText gelöscht wenn die Source-Eigenschaft gesetzt wird.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // A new Source clears the duration text until MediaOpened fills it in again.
            if (ReferenceEquals(e.Property, SourceProperty))
            {
                ClearValue(TotalDurationTextProperty);
            }
        }

        #endregion public methods

        #region events

        private void CommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Play needs a source and no running playback. Stop and Pause need running playback,
            // and Pause also needs CanPause. Rewind and FastForward need only a source.
            if (ReferenceEquals(args.Command, MediaCommands.Play))
            {
                args.CanExecute = IsPlaying == false && Source != null;

                // WPF requeries CanExecute often, and this handler uses that to keep the tooltip
                // in step with IsPlaying.
                UpdateAcquireButtonToolTipContentText();
            }
            else if (ReferenceEquals(args.Command, MediaCommands.Stop))
            {
                args.CanExecute = IsPlaying && Source != null;

                UpdateAcquireButtonToolTipContentText();
            }
            else if (ReferenceEquals(args.Command, MediaCommands.Pause))
            {
                args.CanExecute = IsPlaying && Source != null && CanPause;

                UpdateAcquireButtonToolTipContentText();
            }
            else if (ReferenceEquals(args.Command, MediaCommands.Rewind))
            {
                args.CanExecute = Source != null;
            }
            else if (ReferenceEquals(args.Command, MediaCommands.FastForward))
            {
                args.CanExecute = Source != null;
            }
        }

        private void CommandExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            if (ReferenceEquals(args.Command, MediaCommands.Play))
            {
                Play();
            }
            else if (ReferenceEquals(args.Command, MediaCommands.Stop))
            {
                Stop();
            }
            else if (ReferenceEquals(args.Command, MediaCommands.Pause))
            {
                Pause();
            }
            else if (ReferenceEquals(args.Command, MediaCommands.Rewind))
            {
                Rewind();
            }
            else if (ReferenceEquals(args.Command, MediaCommands.FastForward))
            {
                Forward();
            }
        }

        private void SiCMediaElement_Loaded(object sender, RoutedEventArgs e)
        {
            // The DispatcherTimer constructor that takes a handler starts the timer at once. The
            // Stop that follows keeps it idle until Play or MediaOpened starts it. Send is the
            // highest dispatcher priority.
            positionRefreshTimer = new DispatcherTimer(
                new TimeSpan(0, 0, 0, 0, RefreshTime),
                DispatcherPriority.Send,
                PositionRefreshTimerTick,
                Dispatcher);

            positionRefreshTimer.Stop();

            // Replays the request deferred while unloaded. IsLoaded is already true here, so the
            // call runs normally.
            switch (_lastAction)
            {
                case ELastEaction.eLA_Play:
                    Play();
                    break;

                case ELastEaction.eLA_Pause:
                    Pause();
                    break;

                case ELastEaction.eLA_Forward:
                    Forward();
                    break;

                case ELastEaction.eLA_Rewind:
                    Rewind();
                    break;

                case ELastEaction.eLA_Stop:
                    Stop();
                    break;

                case ELastEaction.eLA_Nothing:
                default:
                    break;
            }
            // Cleared so that a later Loaded, after an unload, does not replay the same action
            // again.
            _lastAction = ELastEaction.eLA_Nothing;
        }

        private void SiCMediaElement_Unloaded(object sender, RoutedEventArgs e)
        {
            // Dropping the timer means IsLoaded-guarded commands are deferred again until the next
            // Loaded.
            positionRefreshTimer.Stop();
            positionRefreshTimer = null;
        }

        /// <summary>
        /// Converts the playback position to a fraction: 90,000 ms of 120,000 ms gives 0.75. The
        /// lock stops this write from seeking back through CurrentPositionChanged.
        /// </summary>
        private void PositionRefreshTimerTick(object sender, EventArgs args)
        {
            if (NaturalDuration.HasTimeSpan)
            {
                if (NaturalDuration.TimeSpan.TotalMilliseconds != 0)
                {
                    lockCurrentPositionChanged = true;
                    CurrentPosition = Position.TotalMilliseconds / NaturalDuration.TimeSpan.TotalMilliseconds;
                    CurrentPositionText = Position.ToString(TimeSpanFormat);

                    // Reaching the end stops playback. Stop sets CurrentPosition to 0 while the
                    // lock is still held, so that write does not seek; the requery then updates
                    // the buttons.
                    if (CurrentPosition >= 1)
                    {
                        Stop();

                        //force the CommandCanExecute method to fire
                        CommandManager.InvalidateRequerySuggested();
                    }
                    lockCurrentPositionChanged = false;
                    return;
                }
            }
            // Without a known, non-zero duration no position can be computed, so the timer stops
            // playback instead of polling.
            Stop();

            //force the CommandCanExecute method to fire
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        ///     Wird aufgerufen, wenn die Media-Datei geöffnet wurde
        /// </summary>
        private void SiCMediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            // MediaOpened fills the duration text and sets IsPlaying and IsPausing to match
            // LoadedBehavior. With Play it also starts the timer, if Loaded has created one.
            // Manual and any other behaviour leave the flags as they are.
            if (NaturalDuration.HasTimeSpan)
            {
                TotalDurationText = NaturalDuration.TimeSpan.ToString(TimeSpanFormat);
            }
            else
            {
                ClearValue(TotalDurationTextProperty);
            }

            if (LoadedBehavior == MediaState.Pause)
            {
                IsPlaying = false;
                IsPausing = true;
            }
            else if (LoadedBehavior == MediaState.Play)
            {
                IsPlaying = true;
                IsPausing = false;
                positionRefreshTimer?.Start();
            }
            else if (LoadedBehavior == MediaState.Close || LoadedBehavior == MediaState.Stop)
            {
                IsPlaying = false;
                IsPausing = false;
            }
            UpdateAcquireButtonToolTipContentText();
        }

        #endregion events
    }
}
