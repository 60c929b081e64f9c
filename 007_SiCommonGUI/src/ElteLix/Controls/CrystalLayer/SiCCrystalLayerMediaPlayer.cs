using SiCommonGUI.Controls.Acquire;
using SiCommonGUI.Managers;
using FenraNo.Collections;
using FenraNo.CustomControls;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.CrystalLayer
{
	using Media = VelleVan.Consts.SiEMediaType;
	[TemplatePart(Name = "PART_TrashButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_MediaItem", Type = typeof(SiCMediaElement))]
	[TemplatePart(Name = "PART_VideoButton", Type= typeof(Button))]
	[TemplatePart(Name = "PART_RewindButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_ForwardButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_MediaSlider", Type = typeof(Slider))]
	[TemplatePart(Name = "PART_MediaGrid", Type = typeof(Grid))]
	[TemplatePart(Name = "PART_priorityStackPanel", Type = typeof(SiCPriorityStackPanel))]
	[TemplatePart(Name = "PART_HeaderText", Type = typeof(TextBlock))]
	public class SiCCrystalLayerMediaPlayer : Control, SiIMediaPlayer
	{
		#region Visual State

		/// <summary>
		/// The visual state names fall into three groups: label, glow and status. UpdateVisualState
		/// sets one name from each group on a button, so these strings must match the state names
		/// in the control template.
		/// </summary>
		private const string LabelStateForward = "Forward";
		private const string LabelStateRewind = "Rewind";
		private const string LabelStatePlay = "Play";
		private const string LabelStatePause = "Pause";
		private const string LabelStateRecord = "Record";

		private const string GlowStateWhite = "White";
		private const string GlowStateOrange = "Orange";
		private const string GlowStateRed = "Red";

		private const string StatusStateIdle = "Idle";
		private const string StatusStateRunning = "Running";

		#endregion Visual State

		/// <summary>
		/// The command gets its binding in Loaded, and Unloaded removes that binding again.
		/// </summary>
		private readonly RoutedUICommand _mediaPathCommand = new RoutedUICommand("MediaPathCommand", "MediaPathCommand", typeof(SiCAcquireControl));
		public RoutedUICommand MediaPathCommand
		{
			get { return _mediaPathCommand; }
		}

		#region Dependency Properties

		/// <summary>
		/// Gibt oder setzt den Kontext, indem sich der MediaPlayer befindet. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty CurrentGUIMediaPlayerTargetProperty =
			DependencyProperty.Register("CurrentGUIMediaPlayerTarget",
										typeof(SiEGUIMediaPlayerTarget),
										typeof(SiCCrystalLayerMediaPlayer),
										new FrameworkPropertyMetadata(SiEGUIMediaPlayerTarget.CrystalLayer, FrameworkPropertyMetadataOptions.NotDataBindable));

		/// <summary>
		/// Gibt oder setzt den Kontext, indem sich der MediaPlayer befindet.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt den Kontext, indem sich der MediaPlayer befindet. Diese Property ist eine DependencyProperty.")]
		public SiEGUIMediaPlayerTarget CurrentGUIMediaPlayerTarget
		{
			get { return (SiEGUIMediaPlayerTarget)GetValue(CurrentGUIMediaPlayerTargetProperty); }
			set { SetValue(CurrentGUIMediaPlayerTargetProperty, value); }
		}

		/// <summary>
		/// Gibt oder setzt de Typ den der MediaPlayer darstellen soll.
		/// </summary>
		public static readonly DependencyProperty CurrentGUIMediaPlayerTypeProperty =
			DependencyProperty.Register("CurrentGUIMediaPlayerType",
				typeof(SiEGUIMediaPlayerType),
				typeof(SiCCrystalLayerMediaPlayer),
				new FrameworkPropertyMetadata(SiEGUIMediaPlayerType.Video));

		/// <summary>
		/// Gibt oder setzt de Typ den der MediaPlayer darstellen soll.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt den Typ den der MediaPlayer darstellen soll.")]
		public SiEGUIMediaPlayerType CurrentGUIMediaPlayerType
		{
			get { return (SiEGUIMediaPlayerType)GetValue(CurrentGUIMediaPlayerTypeProperty); }
			set { SetValue(CurrentGUIMediaPlayerTypeProperty, value); }
		}

		/// <summary>
		/// Gibt oder setz die Medienquell-Datei. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty SourceProperty =
			DependencyProperty.Register("Source", typeof(Uri), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Gibt oder setzt die Medienquell-Datei.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt die Medienquell-Datei. Diese Property ist eine DependencyProperty.")]
		public Uri Source
		{
			get { return (Uri)GetValue(SourceProperty); }
			set { SetValue(SourceProperty, value); }
		}

		/// <summary>
		/// Medien im Cristall
		/// </summary>
		public static readonly DependencyProperty MediaSourcesProperty =
			DependencyProperty.Register("MediaSources", typeof(SiCListDictionary<Uri, Media>), typeof(SiCCrystalLayerMediaPlayer));

		/// <summary>
		/// Medien im Cristall
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Medien")]
		public SiCListDictionary<Uri, Media> MediaSources
		{
			get { return (SiCListDictionary<Uri, Media>)GetValue(MediaSourcesProperty); }
			set { SetValue(MediaSourcesProperty, value); }
		}

		/// <summary>
		/// Setzt oder gibt einen Wert zurück, der angibt, ob aufgenommen wird oder nicht. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty IsRecordingProperty =
			DependencyProperty.Register("IsRecording", typeof(bool), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Setzt oder gibt einen Wert zurück, der angibt, ob aufgenommen wird oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Setzt oder gibt einen Wert zurück, der angibt, ob aufgenommen wird oder nicht. Diese Property ist eine DependencyProperty.")]
		public bool IsRecording
		{
			get { return (bool)GetValue(IsRecordingProperty); }
			set { SetValue(IsRecordingProperty, value); }
		}

		/// <summary>
		/// Die DependencyProperty für den Player übergreifenden PlayerWidth
		/// </summary>
		public static readonly DependencyProperty PlayerWidthProperty =
			DependencyProperty.Register("PlayerWidth", typeof(double), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(800.0d));

		/// <summary>
		/// Setz oder Ruft einen der Wert ab, der die Breite des Controls angibt.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Setz oder Ruft einen der Wert ab, der die Breite des Controls angibt.")]
		public double PlayerWidth
		{
			get { return (double)GetValue(PlayerWidthProperty); }
			set { SetValue(PlayerWidthProperty, value); }
		}

		/// <summary>
		/// Die DependencyProperty für den Player übergreifenden PlayerHeight
		/// </summary>
		public static readonly DependencyProperty PlayerHeightProperty =
			DependencyProperty.Register("PlayerHeight", typeof(double), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(600.0d));

		/// <summary>
		/// Setzt oder Ruft einen Wert ab, der die Hoehe des Controls angibt.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Setzt oder Ruft einen Wert ab, der die Hoehe des Controls angibt.")]
		public double PlayerHeight
		{
			get { return (double)GetValue(PlayerHeightProperty); }
			set { SetValue(PlayerHeightProperty, value); }
		}

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe gestartet werden darf oder nicht. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty CanPlayProperty =
			DependencyProperty.Register("CanPlay", typeof(bool), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(false, CanStateChanged));

		/// <summary>
		/// Every Can* property registered with this callback sends the change to the instance
		/// method. The new value is not read here, because the instance method looks at all flags
		/// together.
		/// </summary>
		private static void CanStateChanged(object sender, DependencyPropertyChangedEventArgs args)
		{
			SiCCrystalLayerMediaPlayer mediaPlayer = sender as SiCCrystalLayerMediaPlayer;
			mediaPlayer.CanStateChanged();
		}

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe gestartet werden darf oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe gestartet werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
		public bool CanPlay
		{
			get { return (bool)GetValue(CanPlayProperty); }
			set { SetValue(CanPlayProperty, value); }
		}

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe pausiert werden darf oder nicht. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty CanPauseProperty =
			DependencyProperty.Register("CanPause", typeof(bool), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(false, CanStateChanged));

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe pausiert werden darf oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe pausiert werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
		public bool CanPause
		{
			get { return (bool)GetValue(CanPauseProperty); }
			set { SetValue(CanPauseProperty, value); }
		}

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob aufgenommen werden darf oder nicht. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty CanRecordProperty =
			DependencyProperty.Register("CanRecord", typeof(bool), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(false, CanStateChanged));

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob aufgenommen werden darf oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob aufgenommen werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
		public bool CanRecord
		{
			get { return (bool)GetValue(CanRecordProperty); }
			set { SetValue(CanRecordProperty, value); }
		}

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob das Video gelöscht werden darf oder nicht. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty CanDeleteProperty =
			DependencyProperty.Register("CanDelete", typeof(bool), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob das Video gelöscht werden darf oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob das Video gelöscht werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
		public bool CanDelete
		{
			get { return (bool)GetValue(CanDeleteProperty); }
			set { SetValue(CanDeleteProperty, value); }
		}

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe gestoppt werden darf oder nicht. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty CanStopProperty =
			DependencyProperty.Register("CanStop", typeof(bool), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe gestoppt werden darf oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe gestoppt werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
		public bool CanStop
		{
			get { return (bool)GetValue(CanStopProperty); }
			set { SetValue(CanStopProperty, value); }
		}

		/// <summary>
		/// Identifikation für Ton, Bild oder Video
		/// Hierdurch wird die Posteraktion verursacht
		/// </summary>
		public string ID { get; set; } //für Ton, Bild oder Video

		/// <summary>
		/// Bild/Ton/Video wird gelöscht  oder Aufnahmepanel soll geschlossen werden
		/// </summary>
		public Action<SiEGUIMediaPlayerAction, SiEGUIMediaPlayerTarget, Media, string> PostAction { get; set; }

		/// <summary>
		/// Wiedergabe wird pausiert oder gestartet => Stop posten
		/// </summary>
		public Action<SiEGUIMediaPlayerAction, SiEGUIMediaPlayerTarget, string> PostInformation { get; set; }

		#region IsActivateCaptureModeEnabled

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob der Button für ActivateCaptureMode enabled ist oder nicht. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty IsActivateCaptureModeEnabledProperty =
			DependencyProperty.Register("IsActivateCaptureModeEnabled", typeof(bool), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob der Button für ActivateCaptureMode enabled ist oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob der Button für ActivateCaptureMode enabled ist oder nicht.")]
		public bool IsActivateCaptureModeEnabled
		{
			get { return (bool)GetValue(IsActivateCaptureModeEnabledProperty); }
			set { SetValue(IsActivateCaptureModeEnabledProperty, value); }
		}

		#endregion IsActivateCaptureModeEnabled

		#region IsActivateViewModeEnabled

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob der Button für ActivateViewMode enabled ist oder nicht. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty IsActivateViewModeEnabledProperty =
			DependencyProperty.Register("IsActivateViewModeEnabled", typeof(bool), typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Gibt oder setzt einen Wert, der angibt, ob der Button für ActivateViewMode enabled ist oder nicht.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob der Button für ActivateViewMode enabled ist oder nicht.")]
		public bool IsActivateViewModeEnabled
		{
			get { return (bool)GetValue(IsActivateViewModeEnabledProperty); }
			set { SetValue(IsActivateViewModeEnabledProperty, value); }
		}

		/// <summary>
		/// Gibt oder setzt den Index des angezeigten Bildes / Videos. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty MediaIndexProperty =
			DependencyProperty.Register("MediaIndex", typeof(uint), typeof(SiCCrystalLayerMediaPlayer));

		/// <summary>
		/// Gibt oder setzt den Index des angezeigten Bildes / Videos.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt den Index des angezeigten Bildes / Videos.")]
		public uint MediaIndex
		{
			get { return (uint)GetValue(MediaIndexProperty); }
			set { SetValue(MediaIndexProperty, value); }
		}

		/// <summary>
		/// Gibt oder setzt die Anzahl aller verfügbarer Bilder / Videos. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty MediaCountProperty =
			DependencyProperty.Register("MediaCount", typeof(uint), typeof(SiCCrystalLayerMediaPlayer));

		/// <summary>
		/// Gibt oder setzt die Anzahl aller verfügbarer Bilder / Videos.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt die Anzahl aller verfügbarer Bilder / Videos.")]
		public uint MediaCount
		{
			get { return (uint)GetValue(MediaCountProperty); }
			set { SetValue(MediaCountProperty, value); }
		}

		/// <summary>
		/// Gibt oder setzt den MediaType. Diese Property ist eine DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty MediaTypeProperty =
			DependencyProperty.Register("MediaType", typeof(Media), typeof(SiCCrystalLayerMediaPlayer));

		/// <summary>
		/// Gibt oder setzt den MediaType.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt oder setzt den MediaType.")]
		public Media MediaType
		{
			get { return (Media)GetValue(MediaTypeProperty); }
			set { SetValue(MediaTypeProperty, value); }
		}
		#endregion IsActivateViewModeEnabled

		#endregion Dependency Properties

		private CommandBinding recordCommandBinding;
		private CommandBinding stopCommandBinding;
		private CommandBinding deleteCommandBinding;
		private CommandBinding mediaPathCommandBinding;

		private bool lockPostMessage = false;

		private bool pausingFromSlider = false;

		private SiCMediaElement _mediaItem;
		private bool wasRecordMode = true;

		private Button _trashButton;

		private Button _videoButton;
		private Button _rewindButton;
		private Button _forwardButton;

		private Slider _mediaSlider;

		private Grid _mediaGrid;

		private DispatcherTimer debounceStopButtonTimer = null;
		private const int DebounceStopButtonRefreshTime = 1000;
		private bool lockStopping = false;

		private SiCPriorityStackPanel _priorityPanel;

		private TextBlock _headerText;

		private readonly RoutedUICommand closePlayerCommand = new RoutedUICommand("Close MediaPlayer", "ClosePlayerCommand", typeof(SiCCrystalLayerMediaPlayer));
		public RoutedUICommand ClosePlayerCommand
		{
			get
			{
				return closePlayerCommand;
			}
		}

		/// <summary>
		/// The default style key points at this type, so the control takes its look, and with it
		/// the PART_ elements, from the theme style for this class.
		/// </summary>
		static SiCCrystalLayerMediaPlayer()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCrystalLayerMediaPlayer), new FrameworkPropertyMetadata(typeof(SiCCrystalLayerMediaPlayer)));
		}

		//Konstruktuor
		public SiCCrystalLayerMediaPlayer()
		{
			// The binding is added to this control, so a button in the template that raises
			// ClosePlayerCommand reaches DoClosePlayerCommand. Its CanExecute always allows
			// the command.
			this.CommandBindings.Add(new CommandBinding(ClosePlayerCommand, DoClosePlayerCommand, CanDoClosePlayerCommand));
			this.Loaded += SiCCrystalLayerMediaPlayer_Loaded;
			this.Unloaded += SiCCrystalLayerMediaPlayer_Unloaded;
		}

		//Da die Einstellung der verschiedenen DepedencyProperties in verschiedenen Kombination geschehen kann
		//müssen immer alle beruecksichtigt werden
		private void CanStateChanged()
		{
			// The visibility from before this change decides whether the visual state can be
			// updated right away. It can only if the control was already shown.
			Visibility before = this.Visibility;
			// Playback takes precedence over recording. If CanPlay or CanPause is set, CanRecord
			// is ignored. If none of the three is set, the control is collapsed.
			if (CanPause || CanPlay)
			{
				//Showing MediaPlayer
				this.Visibility = Visibility.Visible;
				if (_headerText != null)
				{
					_headerText.Visibility = Visibility.Hidden;
				}
				if (_mediaItem == null)
				{
					// The template parts are set up once OnApplyTemplate runs.
					return;
				}
				_mediaItem.Visibility = Visibility.Visible;
				_priorityPanel.RefreshChildrenVisiblity();
				// The trash button stays hidden for the CrystalLayer target, even when deleting is
				// allowed.
				_trashButton.Visibility = (CurrentGUIMediaPlayerTarget == SiEGUIMediaPlayerTarget.CrystalLayer ? Visibility.Collapsed : Visibility.Visible);
				_mediaSlider.Visibility = Visibility.Visible;
				_mediaGrid.Background = Brushes.Black;
				// When the control has only just become visible, the state update goes through the
				// dispatcher at Input priority, not directly, so work queued at higher priority is
				// processed first.
				if (before == Visibility.Visible)
				{
					UpdateVisualState();
					// The first frame is shown only when coming from record mode or from the
					// hidden state. wasRecordMode starts out true for this reason. Switching
					// between play and pause keeps the current position.
					if (wasRecordMode)
					{
						ShowFirstFrame();
					}
				}
				else
				{
					this.Dispatcher.Invoke(new Action(
					() =>
					{
						UpdateVisualState();
						if (wasRecordMode)
						{
							ShowFirstFrame();
						}
					}), DispatcherPriority.Input);
				}
				// After the first pass in playback mode, later changes of CanPlay or CanPause no
				// longer reset the picture to the first frame.
				wasRecordMode = false;
			}
			else if (CanRecord)
			{
				//Showing CameraPlayer
				this.Visibility = Visibility.Visible;
				if (_headerText != null)
				{
					_headerText.Visibility = Visibility.Hidden;
				}
				// In record mode the media element goes back to position 0 and is collapsed. The
				// transparent grid background below lets whatever is behind the control show
				// through.
				if (_mediaItem != null)
				{
					_mediaItem.CurrentPosition = 0;
					_mediaItem.Visibility = Visibility.Collapsed;
				}
				_priorityPanel.RefreshChildrenVisiblity();
				_trashButton.Visibility = Visibility.Collapsed;
				_mediaSlider.Visibility = Visibility.Collapsed;
				_mediaGrid.Background = Brushes.Transparent;
				if (before == Visibility.Visible)
				{
					UpdateVisualState();
				}
				else
				{
					this.Dispatcher.Invoke(new Action(
					() =>
					{
						UpdateVisualState();
					}), DispatcherPriority.Input);
				}
				wasRecordMode = true;
			}
			else
			{
				//Hide everything
				this.Visibility = Visibility.Collapsed;
				// Hiding the control counts as record mode, so the next switch to playback shows
				// the first frame again.
				wasRecordMode = true;
			}
		}

		//Reset des Anzeige-Positions-Pointers nach X-Berreich durch den Browser
		private void ShowFirstFrame()
		{
			// This runs only when scrubbing is enabled and the clip is neither playing nor paused.
			// Setting the same Source again through null reloads the clip. Play followed straight
			// away by Pause then leaves the element paused, so a frame is drawn.
			if (_mediaItem != null && _mediaItem.ScrubbingEnabled)
			{
				if (Source != null && !_mediaItem.IsPlaying && !_mediaItem.IsPausing)
				{
					var uri = Source;
					Source = null;
					Source = uri;
					lockPostMessage = true;
					_mediaItem.Play();
					_mediaItem.Pause();
					lockPostMessage = false;
				}
			}
		}

		private void UpdateVisualState()
		{
			// The single video button changes its role. In playback it toggles between Play and
			// Pause and targets the media element. In record mode it toggles between Record and
			// Stop and targets this control, where CommandExecuted handles it.
			if (CanPause || CanPlay)
			{
				VisualStateManager.GoToState(_forwardButton, LabelStateForward, true);
				VisualStateManager.GoToState(_forwardButton, GlowStateWhite, true);
				VisualStateManager.GoToState(_forwardButton, StatusStateIdle, true);

				VisualStateManager.GoToState(_rewindButton, LabelStateRewind, true);
				VisualStateManager.GoToState(_rewindButton, GlowStateWhite, true);
				VisualStateManager.GoToState(_rewindButton, StatusStateIdle, true);

				if (!_mediaItem.IsPlaying)
				{
					VisualStateManager.GoToState(_videoButton, LabelStatePlay, true);
					_videoButton.Command = MediaCommands.Play;
				}
				else
				{
					VisualStateManager.GoToState(_videoButton, LabelStatePause, true);
					_videoButton.Command = MediaCommands.Pause;
				}

				VisualStateManager.GoToState(_videoButton, GlowStateWhite, true);
				VisualStateManager.GoToState(_videoButton, StatusStateIdle, true);

				_videoButton.CommandTarget = _mediaItem;
			}
			else if (CanRecord)
			{
				if (IsRecording)
				{
					VisualStateManager.GoToState(_videoButton, GlowStateRed, true);
					VisualStateManager.GoToState(_videoButton, StatusStateRunning, true);
					_videoButton.Command = MediaCommands.Stop;
				}
				else
				{
					VisualStateManager.GoToState(_videoButton, GlowStateWhite, true);
					VisualStateManager.GoToState(_videoButton, StatusStateIdle, true);
					_videoButton.Command = MediaCommands.Record;
				}

				VisualStateManager.GoToState(_videoButton, LabelStateRecord, true);
				_videoButton.CommandTarget = this;
			}
			// This asks WPF to query CanExecute again, so buttons enable and disable after a state
			// change that WPF would not see by itself.
			CommandManager.InvalidateRequerySuggested();
		}

		#region How: Preserving Command State in an Event Handler

		private void InitializeCommandBindings()
		{
			// The bindings are created only once and are added in OnInitialized. The same three
			// instances serve all three commands and are told apart in the handlers.
			if (recordCommandBinding == null)
				recordCommandBinding =
					new CommandBinding(MediaCommands.Record, CommandExecuted, CommandCanExecute);

			if (stopCommandBinding == null)
				stopCommandBinding =
					new CommandBinding(MediaCommands.Stop, CommandExecuted, CommandCanExecute);

			if (deleteCommandBinding == null)
				deleteCommandBinding =
					new CommandBinding(ApplicationCommands.Delete, CommandExecuted, CommandCanExecute);

			this.CommandBindings.Add(recordCommandBinding);
			this.CommandBindings.Add(stopCommandBinding);
			this.CommandBindings.Add(deleteCommandBinding);
		}

		/// <summary>
		/// The order of steps is: stop the element, clear Source and the clock, close the media,
		/// and only then report Delete to the host. No media type is known at this point, so the
		/// default is passed.
		/// </summary>
		public void Delete()
		{
			_mediaItem.Stop(false);
			Source = null;
			_mediaItem.Clock = null;
			_mediaItem.Close();
			if (PostAction != null)
			{
				PostAction.Invoke(SiEGUIMediaPlayerAction.Delete, CurrentGUIMediaPlayerTarget, default(Media), this.ID);
			}
		}
		#endregion How: Preserving Command State in an Event Handler

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			InitializeCommandBindings();
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			_mediaItem = GetTemplateChild("PART_MediaItem") as SiCMediaElement;
			_trashButton = GetTemplateChild("PART_TrashButton") as Button;
			_videoButton = GetTemplateChild("PART_VideoButton") as Button;
			_rewindButton = GetTemplateChild("PART_RewindButton") as Button;
			_forwardButton = GetTemplateChild("PART_ForwardButton") as Button;
			_mediaSlider = GetTemplateChild("PART_MediaSlider") as Slider;
			_mediaGrid = GetTemplateChild("PART_MediaGrid") as Grid;
			_priorityPanel = GetTemplateChild("PART_priorityStackPanel") as SiCPriorityStackPanel;
			_headerText = GetTemplateChild("PART_HeaderText") as TextBlock;

			// The timer is created stopped. It starts only with a Record command.
			debounceStopButtonTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, DebounceStopButtonRefreshTime), DispatcherPriority.Send, DebounceStopButtonTimerTick, this.Dispatcher);
			debounceStopButtonTimer.Stop();

			// When the template is applied after Loaded, the handlers are attached here;
			// otherwise Loaded attaches them. Unloaded removes them.
			if (IsLoaded)
			{
				_mediaSlider.PreviewMouseDown += MediaSlider_PreviewMouseDown;
				_mediaSlider.PreviewMouseUp += MediaSlider_PreviewMouseUp;

				_mediaItem.PlayExecuted += MediaItem_PlayExecuted;
				_mediaItem.PauseExecuted += MediaItem_PauseExecuted;
				_mediaItem.StopExecuted += MediaItem_StopExecuted;
				_mediaItem.RewindExecuted += MediaItem_RewindExecuted;
				_mediaItem.ForwardExecuted += MediaItem_ForwardExecuted;
			}

			if (CanPause || CanPlay)
			{
				CanStateChanged();
			}
		}

		private void CommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			// The rules for enabling commands are as follows. Record needs CanRecord and no
			// recording in progress. Stop needs a running recording and no debounce lock. Delete
			// needs a Source, the CanDelete flag, no recording and no playback in progress.
			if (args.Command == MediaCommands.Record)
			{
				args.CanExecute = (!IsRecording && CanRecord);
			}
			if (args.Command == MediaCommands.Stop)
			{
				args.CanExecute = (IsRecording && !lockStopping);
			}
			if (args.Command == ApplicationCommands.Delete)
			{
				args.CanExecute = !IsRecording && Source != null && !_mediaItem.IsPlaying && CanDelete;
			}
		}

		private void CommandExecuted(object sender, ExecutedRoutedEventArgs args)
		{

			if (args.Command == MediaCommands.Record)
			{
				// Stop stays disabled for DebounceStopButtonRefreshTime, which is 1000 ms, after
				// Record starts. This way a fast double click on the button cannot end the
				// recording at once.
				lockStopping = true;
				debounceStopButtonTimer.Start();
				// The local state changes first and the host is told afterwards. Host-initiated
				// calls to Record() or Stop() do not post Record or Stop.
				Record();
				if (PostAction != null)
				{
					PostAction.Invoke(SiEGUIMediaPlayerAction.Record, CurrentGUIMediaPlayerTarget, default(Media), this.ID);
				}
			}
			else if (args.Command == MediaCommands.Stop)
			{
				Stop();
				if (PostAction != null)
				{
					PostAction.Invoke(SiEGUIMediaPlayerAction.Stop, CurrentGUIMediaPlayerTarget, default(Media), this.ID);
				}
			}
			else if (args.Command == ApplicationCommands.Delete)
			{
				Delete();
			}
		}

		/// <summary>
		/// This is the counterpart to Loaded. It stops and drops the timer, detaches the slider and
		/// media handlers, removes the media path binding and unregisters from the player manager.
		/// </summary>
		private void SiCCrystalLayerMediaPlayer_Unloaded(object sender, RoutedEventArgs e)
		{
			debounceStopButtonTimer.Stop();
			debounceStopButtonTimer = null;

			if (_mediaItem != null)
			{
				_mediaSlider.PreviewMouseDown -= MediaSlider_PreviewMouseDown;
				_mediaSlider.PreviewMouseUp -= MediaSlider_PreviewMouseUp;

				_mediaItem.PlayExecuted -= MediaItem_PlayExecuted;
				_mediaItem.PauseExecuted -= MediaItem_PauseExecuted;
				_mediaItem.StopExecuted -= MediaItem_StopExecuted;
				_mediaItem.RewindExecuted -= MediaItem_RewindExecuted;
				_mediaItem.ForwardExecuted -= MediaItem_ForwardExecuted;
			}

			this.CommandBindings.Remove(mediaPathCommandBinding);
			SiCMediaPlayerManager.Instance.UnregisterMediaPlayer(this);
		}

		/// <summary>
		/// A new timer is made on each load, because Unloaded sets the field to null. The media
		/// handlers are attached only once the template parts exist.
		/// </summary>
		private void SiCCrystalLayerMediaPlayer_Loaded(object sender, RoutedEventArgs e)
		{
			debounceStopButtonTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, DebounceStopButtonRefreshTime), DispatcherPriority.Send, DebounceStopButtonTimerTick, this.Dispatcher);
			debounceStopButtonTimer.Stop();

			if (_mediaItem != null)
			{
				_mediaSlider.PreviewMouseDown += MediaSlider_PreviewMouseDown;
				_mediaSlider.PreviewMouseUp += MediaSlider_PreviewMouseUp;

				_mediaItem.PlayExecuted += MediaItem_PlayExecuted;
				_mediaItem.PauseExecuted += MediaItem_PauseExecuted;
				_mediaItem.StopExecuted += MediaItem_StopExecuted;
				_mediaItem.RewindExecuted += MediaItem_RewindExecuted;
				_mediaItem.ForwardExecuted += MediaItem_ForwardExecuted;
			}

			mediaPathCommandBinding = new CommandBinding(MediaPathCommand, DoMediaPathCommand, CanDoMediaPathCommand);
			this.CommandBindings.Add(mediaPathCommandBinding);
			SiCMediaPlayerManager.Instance.RegisterMediaPlayer(this);
		}

		/// <summary>
		/// The host is told about play, pause and stop only when the user triggered them in this
		/// control. The public Play, Pause and Stop methods set lockPostMessage so that a change
		/// the host requested is not reported back to it.
		/// </summary>
		private void MediaItem_PlayExecuted(object sender, EventArgs e)
		{
			UpdateVisualState();
			if (PostInformation != null && !lockPostMessage)
			{
				PostInformation.Invoke(SiEGUIMediaPlayerAction.Play, CurrentGUIMediaPlayerTarget, this.ID);
			}
		}

		private void MediaItem_PauseExecuted(object sender, EventArgs e)
		{
			UpdateVisualState();
			if (PostInformation != null && !lockPostMessage)
			{
				PostInformation.Invoke(SiEGUIMediaPlayerAction.Pause, CurrentGUIMediaPlayerTarget, this.ID);
			}
		}

		private void MediaItem_StopExecuted(object sender, EventArgs e)
		{
			UpdateVisualState();
			if (PostInformation != null && !lockPostMessage)
			{
				PostInformation.Invoke(SiEGUIMediaPlayerAction.Stop, CurrentGUIMediaPlayerTarget, this.ID);
			}
		}

		private void MediaItem_RewindExecuted(object sender, EventArgs e)
		{
		}

		private void MediaItem_ForwardExecuted(object sender, EventArgs e)
		{
		}

		private void MediaSlider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Playback resumes only if the slider press was what paused it. A clip that was
			// already paused stays paused after scrubbing.
			if (pausingFromSlider)
			{
				pausingFromSlider = false;
				_mediaItem.Play();
			}
		}

		/// <summary>
		/// Playback is paused while the slider thumb is held, so the position can be dragged
		/// without fighting the running clip.
		/// </summary>
		private void MediaSlider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (_mediaItem.IsPlaying)
			{
				pausingFromSlider = true;
				_mediaItem.Pause();
			}
		}

		private void DebounceStopButtonTimerTick(object sender, EventArgs args)
		{
			// On the first tick after Record, the Stop lock is released, CanExecute is queried
			// again so the Stop button enables, and the timer is stopped. It is a one-shot timer.
			if (lockStopping)
			{
				lockStopping = false;
				CommandManager.InvalidateRequerySuggested();
				debounceStopButtonTimer.Stop();
			}
		}

		private void DoClosePlayerCommand(object sender, ExecutedRoutedEventArgs e)
		{
			if (PostAction != null)
			{
				PostAction.Invoke(SiEGUIMediaPlayerAction.Close, CurrentGUIMediaPlayerTarget, default(Media), this.ID);
			}
		}

		private void CanDoClosePlayerCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void CanDoMediaPathCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void DoMediaPathCommand(object sender, ExecutedRoutedEventArgs e)
		{
			// Explorer opens only for a Source that exists as a file. The original string of the
			// Uri is used as the path.
			if (Source != null && System.IO.File.Exists(Source.OriginalString))
			{
				// combinig /e, /select should focous the given file
				Process.Start("explorer.exe", $"/e, /select, \"{Source.OriginalString}\"");
			}
		}


		// Diese Methode triggert den 'Record'-Command
		public void Record()
		{
			IsRecording = true;
			UpdateVisualState();
		}

		// Diese Methode triggert den 'Stop'-Command
		public void Stop()
		{
			if (IsRecording)
			{
				IsRecording = false;
				UpdateVisualState();
			}
			else
			{
				if (_mediaItem.IsPlaying || _mediaItem.IsPausing)
				{
					lockPostMessage = true;
					_mediaItem.Stop();
					lockPostMessage = false;
				}
			}
		}

		// Diese Methode triggert den 'Play'-Command
		public void Play()
		{
			// lockPostMessage is held around the call so that the PlayExecuted handler does not
			// echo the host's own request back through PostInformation.
			lockPostMessage = true;
			if (_mediaItem != null)
				_mediaItem.Play();
			lockPostMessage = false;
		}

		// Diese Methode triggert den 'Pause'-Command
		public void Pause()
		{
			lockPostMessage = true;
			_mediaItem.Pause();
			lockPostMessage = false;
		}

		// Diese Methode triggert den 'Rewind'-Command
		public void Rewind()
		{
			lockPostMessage = true;
			_mediaItem.Rewind();
			lockPostMessage = false;
		}

		// Diese Methode triggert den 'Forward'-Command
		public void Forward()
		{
			lockPostMessage = true;
			_mediaItem.Forward();
			lockPostMessage = false;
		}

		public void FastRewind()
		{
		}

		public void FastForward()
		{
		}

		public void Toggle()
		{
		}

		/// <summary>
		/// The interface members pass through to the control's own IsEnabled and Visibility
		/// properties.
		/// </summary>
		bool SiIMediaPlayer.IsEnabled
		{
			get { return this.IsEnabled; }
			set { this.IsEnabled = value; }
		}

		Visibility SiIMediaPlayer.Visibility
		{
			get { return this.Visibility; }
			set { this.Visibility = value; }
		}
	}
}
