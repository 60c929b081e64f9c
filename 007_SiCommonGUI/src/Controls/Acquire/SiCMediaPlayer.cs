/*
 * A WPF user control that shows, captures and browses photos, panoramas and videos, switching
 * between an overview, a browse-only View mode and three capture modes. Property-change callbacks,
 * OnPropertyChanged and coercion callbacks feed into one another. Changing the media type or the
 * CanPlay/CanRecord/CanSnapshot flags selects MediaPlayerMode, which in turn refreshes the header,
 * HasNoMediaItem, HasNavigationButton and the element layout. Class-wide routed commands go
 * through one CanExecute handler and one Executed handler, and most report to the host through
 * PostAction. With UseGUILogic set, the control builds its own file list from MediaSources and
 * steps through it.
 */
namespace SiCommonGUI.Controls.Acquire
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using VelleVan.Consts;
    using SiCommonGUI.Managers;
    using SiCommonGUI.Windows;
    using FenraNo;
    using FenraNo.Collections;
    using FenraNo.CustomControls;
    using FenraNo.Manager;
    using WPFLocalizeExtension.Engine;

    public partial class SiCMediaPlayer : System.Windows.Controls.UserControl, SiIMediaPlayer
    {
        #region constants

        /// <summary>
        /// Length in milliseconds of the opacity fade that ShowFlash runs on SnapshotBorder. The
        /// border is collapsed again when the storyboard's Completed event fires.
        /// </summary>
        private const double SnapshotAnimationDuration = 500; ///< Dauer der Snapshot-Animation
        /// <summary>
        /// Interval in milliseconds of the snapshot preview timer. Its first tick ends the preview,
        /// so a captured picture stays on screen in View mode for about 0.8 s before the mode
        /// returns to Photo.
        /// </summary>
        private const int SnapshotPreviewTime = 800;          ///< Vorschau-Zeit nach Snapshot
        /// <summary>
        /// Interval in milliseconds of the record timer. Each tick adds exactly one second to
        /// RecordingTime, so the shown recording time matches wall time only while this stays 1000.
        /// </summary>
        private const int RecordTime = 1000;                  ///< Intervall des RecordTimers

        #endregion

        #region fields

        /// <summary>
        /// Raised only around MediaItem.Stop in DoMediaStop. This lets the Play/Pause/Stop handlers
        /// skip PostInformation for a stop the control caused itself rather than the user.
        /// </summary>
        private bool lockPostMessage = false;     ///< Information nicht senden
        /// <summary>
        /// Set by MediaSlider_PreviewMouseDown when it pauses a playing item. PreviewMouseUp
        /// resumes playback only when this flag is set, so dragging the slider of an already paused
        /// video does not start it.
        /// </summary>
        private bool pausingFromSlider = false;   ///< Flag, dass Media pausiert wurde, weil der Slider previewMouseDown erhalten hat
        /// <summary>
        /// True from the start of a snapshot preview until StopSnapshotPreviewTimer runs. The
        /// MediaPlayerMode callback reads it so that the temporary switch to View does not collapse
        /// the status bar.
        /// </summary>
        private bool _isSnapShotPreviewActive = false;  ///< Preview auf Snapshot activ
        /// <summary>
        /// Files the control browses when UseGUILogic is set. SetupView rebuilds it from
        /// MediaSources, keeping only entries whose local file exists. ShowMedia, Next/Previous and
        /// Delete address it through MediaIndex.
        /// </summary>
        private List<SiCMediaFile> _fileList;
        /// <summary>
        /// Backing field for SetAutoStart. UseAutoStartPropertyChanged compares the new
        /// UseAutoStart value against it to tell a change made through SetAutoStart from one that
        /// came from a binding or another setter.
        /// </summary>
        private bool setAutoStart;                ///< Wert von SetAutoStart

        #region Routed commands

        #region ActivateViewMode

        /// <summary>
        /// ActivateViewMode
        /// </summary>
        public static RoutedCommand ActivateViewMode { get; private set; }

        #endregion ActivateViewMode

        #region ActivatePhotoMode

        /// <summary>
        /// ActivatePhotoMode
        /// </summary>
        public static RoutedCommand ActivatePhotoMode { get; private set; }

        #endregion ActivatePhotoMode

        #region ActivatePanoramaMode

        /// <summary>
        /// ActivatePanoramaMode
        /// </summary>
        public static RoutedCommand ActivatePanoramaMode { get; private set; }

        #endregion ActivatePanoramaMode

        #region ActivateVideoMode

        /// <summary>
        /// ActivateVideoMode
        /// </summary>
        public static RoutedCommand ActivateVideoMode { get; private set; }

        #endregion ActivateVideoMode

        #region PreviousMediaItem

        /// <summary>
        /// PreviousMediaItem
        /// </summary>
        public static RoutedCommand PreviousMediaItem { get; private set; }

        #endregion PreviousMediaItem

        #region NextMediaItem

        /// <summary>
        /// NextMediaItem
        /// </summary>
        public static RoutedCommand NextMediaItem { get; private set; }

        #endregion NextMediaItem

        #region SnapshotCommand

        /// <summary>
        /// SnapshotCommand
        /// </summary>
        public static RoutedCommand SnapshotCommand { get; private set; }

        #endregion SnapshotCommand

        #endregion Routed commands

        #endregion

        #region properties

        /// <summary>
        /// Getter für die Mediaelement Instanz
        /// </summary>
        public SiCMediaElement MediaElement
        {
            // Returns the XAML-named element MediaItem itself, so callers outside the control act
            // on the same instance the commands use.
            get { return this.MediaItem; }
        }

        #region ActivateAcqOverviewMode-Command

        /// <summary>
        /// ActivateAcqOverviewMode
        /// </summary>
        public static RoutedCommand ActivateAcqOverviewMode { get; private set; }

        #endregion ActivateAcqOverviewMode-Command

        #region SetAutoStart

        /// <summary>
        /// Gets or sets the SetAutoStart and applies it to UseAutoStart
        /// </summary>
        public bool SetAutoStart
        {
            get
            {
                return this.setAutoStart;
            }

            set
            {
                // The field is written before UseAutoStart changes. When the change callback then
                // runs, the new value already equals SetAutoStart, so no InterruptAutoRecord or
                // RemoveInterruptAutoRecord action is posted for this path.
                this.setAutoStart = value;
                // SetCurrentValue changes the effective value without replacing a binding that may
                // be set on UseAutoStart.
                this.SetCurrentValue(UseAutoStartProperty, this.setAutoStart);
            }
        }

        #endregion SetAutoStart

        #region MediaPlayerMode property

        /// <summary>
        /// MediaPlayerMode property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MediaPlayerModeProperty = System.Windows.DependencyProperty.Register(
            "MediaPlayerMode",
            typeof(SiEMediaPlayerModes),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(SiEMediaPlayerModes.Overview,
                new PropertyChangedCallback(MediaPlayerModePropertyChanged)));

        /// <summary>
        /// Gets or sets the mode of the media player.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der festlegt, ob ein Snapshot erstellt werden darf.")]
        public SiEMediaPlayerModes MediaPlayerMode
        {
            get { return (SiEMediaPlayerModes)GetValue(MediaPlayerModeProperty); }
            set { SetValue(MediaPlayerModeProperty, value); }
        }

        /// <summary>
        /// Called when the MediaPlayerMode changed.
        /// </summary>
        /// <param name="sender">object reference</param>
        /// <param name="args">value</param>
        private static void MediaPlayerModePropertyChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
        {
            SiCMediaPlayer mediaPlayer = sender as SiCMediaPlayer;

            // Chooses the reaction by the new mode. The three capture modes show the status bar
            // only when auto start is on. View collapses it unless a snapshot preview is running.
            // Overview resets the shown media.
            switch ((SiEMediaPlayerModes)args.NewValue)
            {
                case SiEMediaPlayerModes.Photo:
                case SiEMediaPlayerModes.Panorama:
                case SiEMediaPlayerModes.Video:
                    // For example, entering Video mode with UseAutoStart true makes the status bar
                    // Visible; with UseAutoStart false it is Collapsed.
                    mediaPlayer.SetCurrentValue(StatusBarVisibilityProperty, mediaPlayer.UseAutoStart ? Visibility.Visible : Visibility.Collapsed);
                    break;
                case SiEMediaPlayerModes.View:
                    // During a snapshot preview, Snapshot switches the mode to View for a moment;
                    // skipping the collapse keeps the status bar as it was in Photo mode.
                    if (!mediaPlayer._isSnapShotPreviewActive)
                    {
                        mediaPlayer.SetCurrentValue(StatusBarVisibilityProperty, Visibility.Collapsed);
                    } 
                    break;
                case SiEMediaPlayerModes.Overview:
                    // Clearing Source also runs the Source branch of OnPropertyChanged, which
                    // recomputes the header, ImageSource and HasNoMediaItem. PanoramaSource,
                    // MediaType and the status bar are then reset as well.
                    mediaPlayer.Source = null;
                    mediaPlayer.SetCurrentValue(PanoramaSourceProperty, DependencyProperty.UnsetValue);
                    mediaPlayer.MediaType = SiEMediaType.NONE;
                    mediaPlayer.SetCurrentValue(StatusBarVisibilityProperty, Visibility.Collapsed);
                    return;
            }
        }

        #endregion MediaPlayerMode property

        #region StatusBarVisibility property

        /// <summary>
        /// StatusBarVisibility property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty StatusBarVisibilityProperty = System.Windows.DependencyProperty.Register(
            "StatusBarVisibility",
            typeof(Visibility),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gets or sets the visibility of the statusbar
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Sichtbarkeit der Statusanzeige")]
        public Visibility StatusBarVisibility
        {
            get { return (Visibility)GetValue(StatusBarVisibilityProperty); }
            set { SetValue(StatusBarVisibilityProperty, value); }
        }

        #endregion StatusBarVisibility property

        #region CanSnapshot property

        /// <summary>
        /// CanSnapshot property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CanSnapshotProperty = System.Windows.DependencyProperty.Register(
            "CanSnapshot",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether a Snapshot may be taken.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der festlegt, ob ein Snapshot erstellt werden darf.")]
        public bool CanSnapshot
        {
            get { return (bool)GetValue(CanSnapshotProperty); }
            set { SetValue(CanSnapshotProperty, value); }
        }

        #endregion CanSnapshot property

        #region HasNoMediaItem property

        /// <summary>
        /// HasNoMediaItem property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HasNoMediaItemProperty = System.Windows.DependencyProperty.Register(
            "HasNoMediaItem",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false, null, new CoerceValueCallback(HasNoMediaItemPropertyCoerceValue)));

        /// <summary>
        /// Gets or sets a value indicating whether no media item is present in view mode.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der festlegt, ob im ViewPicture-Modus noch ein Bild vorhanden ist.")]
        public bool HasNoMediaItem
        {
            get { return (bool)GetValue(HasNoMediaItemProperty); }
            set { SetValue(HasNoMediaItemProperty, value); }
        }

        /// <summary>
        /// Called when the value to coerce.
        /// </summary>
        /// <param name="sender">object that requested the coerion</param>
        /// <param name="baseValue">base value</param>
        /// <returns>coerced value</returns>
        private static object HasNoMediaItemPropertyCoerceValue(DependencyObject sender, object baseValue)
        {
            var mediaPlayer = sender as SiCMediaPlayer;
            if (mediaPlayer != null)
            {
                // The value passed by callers is ignored. The result is true only when Source is
                // null and the mode is View, for example after Delete removed the last file. It is
                // recomputed only where CoerceValue is called for this property.
                return mediaPlayer.Source == null
                    && mediaPlayer.MediaPlayerMode.Equals(SiEMediaPlayerModes.View);
            }

            // Any object that is not a SiCMediaPlayer yields false.
            return false;
        }

        #endregion HasNoMediaItem property

        #region HasNavigationButton property

        /// <summary>
        /// HasNavigationButton property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HasNavigationButtonProperty = System.Windows.DependencyProperty.Register(
            "HasNavigationButton",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false, null, new CoerceValueCallback(HasNavigationButtonPropertyCoerceValue)));

        /// <summary>
        /// Gets or sets a value indicating whether the navigation buttons are available.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der festlegt, ob im ViewPicture-Modus noch ein Bild vorhanden ist.")]
        public bool HasNavigationButton
        {
            get { return (bool)GetValue(HasNavigationButtonProperty); }
            set { SetValue(HasNavigationButtonProperty, value); }
        }

        /// <summary>
        /// Called when the value to coerce.
        /// </summary>
        /// <param name="sender">object that requested the coerion</param>
        /// <param name="baseValue">base value</param>
        /// <returns>coerced value</returns>
        private static object HasNavigationButtonPropertyCoerceValue(DependencyObject sender, object baseValue)
        {
            var mediaPlayer = sender as SiCMediaPlayer;
            bool enabled = false;
            if (mediaPlayer != null)
            {
                // The buttons are possible only in View mode while an item is shown and at least
                // two items exist. With MediaCount 1 the result is false, so a single item cannot
                // be stepped through.
                enabled = !mediaPlayer.HasNoMediaItem
                    && mediaPlayer.MediaCount > 1
                    && mediaPlayer.MediaPlayerMode.Equals(SiEMediaPlayerModes.View);

            }

            // A set value can only narrow the result. When the conditions hold, a caller's false
            // still hides the buttons. When they fail, a caller's true has no effect.
            if (enabled && (baseValue is bool))
            {
                enabled = (bool)baseValue;
            }

            return enabled;
        }

        #endregion HasNavigationButton property

        #region IsVideo property

        /// <summary>
        /// IsVideo property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsVideoProperty = System.Windows.DependencyProperty.Register(
            "IsVideo",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false, null, new CoerceValueCallback(IsVideoPropertyCoerceValue)));

        /// <summary>
        /// Gets or sets a value indicating whether the media is a video.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der festlegt, es sich um ein Video handelt.")]
        public bool IsVideo
        {
            get { return (bool)GetValue(IsVideoProperty); }
            set { SetValue(IsVideoProperty, value); }
        }

        /// <summary>
        /// Called when the value to coerce.
        /// </summary>
        /// <param name="sender">object that requested the coerion</param>
        /// <param name="baseValue">base value</param>
        /// <returns>coerced value</returns>
        private static object IsVideoPropertyCoerceValue(System.Windows.DependencyObject sender, object baseValue)
        {
            // The incoming value is ignored. IsVideo is true only while
            // CurrentGUIMediaPlayerType is Video, so setting IsVideo directly has no lasting
            // effect.
            bool b;
            var mediaPlayer = sender as SiCMediaPlayer;

            // This coercion is re-run at the end of the OnPropertyChanged branch for type and
            // capability changes. Because ShowMedia assigns CurrentGUIMediaPlayerType before
            // IsVideo, its IsVideo = true for a Video item agrees with the coerced result.
            if (mediaPlayer != null && mediaPlayer.CurrentGUIMediaPlayerType == SiEGUIMediaPlayerType.Video)
            {
                b = true;
            }
            else
            {
                b = false;
            }

            return b;
        }

        #endregion IsVideo property

        #region RecordingTime property

        /// <summary>
        /// RecordingTime property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty RecordingTimeProperty = System.Windows.DependencyProperty.Register(
            "RecordingTime",
            typeof(DateTime),
            typeof(SiCMediaPlayer));

        /// <summary>
        /// Gets or sets the current recording time.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der die aktuelle Recording-Zeit anzeigt.")]
        public DateTime RecordingTime
        {
            // Holds elapsed recording time counted from tick zero. RestartRecordTimer sets it to
            // new DateTime(0) and every tick adds one second, so after 75 ticks it reads 00:01:15.
            get { return (DateTime)GetValue(RecordingTimeProperty); }
            set { SetValue(RecordingTimeProperty, value); }
        }

        #endregion RecordingTime property

        #region IsMouseOverMediaItem property

        /// <summary>
        /// IsMouseOverMediaItem property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsMouseOverMediaItemProperty = System.Windows.DependencyProperty.Register(
            "IsMouseOverMediaItem",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether the mous is over the media element.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der festlegt, ob die Maus über dem MediaItem ist.")]
        public bool IsMouseOverMediaItem
        {
            // Written by MainWindow_MouseMove on every mouse move in the main window, including
            // moves outside this control.
            get { return (bool)GetValue(IsMouseOverMediaItemProperty); }
            set { SetValue(IsMouseOverMediaItemProperty, value); }
        }

        #endregion IsMouseOverMediaItem property

        #region Header property

        /// <summary>
        /// Header property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HeaderProperty = System.Windows.DependencyProperty.Register(
            "Header",
            typeof(string),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the header to display.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt den Header, der angezeigt werden soll.")]
        public string Header
        {
            // Set by InvalidateHeader from a translated key built from the current mode name.
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        #endregion Header property

        #region MediaFilePath property

        /// <summary>
        /// MediaFilePath property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MediaFilePathProperty = System.Windows.DependencyProperty.Register(
            "MediaFilePath",
            typeof(string),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the MediaFilePath to display.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt den MediaFilePath, der angezeigt werden soll.")]
        public string MediaFilePath
        {
            // In View mode with a source, this holds the part of the source path before the last
            // separator. While recording it holds the translated recording text. Otherwise
            // InvalidateHeader sets it to null.
            get { return (string)GetValue(MediaFilePathProperty); }
            set { SetValue(MediaFilePathProperty, value); }
        }

        #endregion MediaFilePath property

        #region MediaFileName property

        /// <summary>
        /// MediaFileName property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MediaFileNameProperty = System.Windows.DependencyProperty.Register(
            "MediaFileName",
            typeof(string),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the MediaFileName to display.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt den MediaFileName, der angezeigt werden soll.")]
        public string MediaFileName
        {
            // Holds the file-name part of the source including its leading separator, e.g.
            // "\a.jpg". It is empty while recording, outside View mode, or when the path has no
            // separator.
            get { return (string)GetValue(MediaFileNameProperty); }
            set { SetValue(MediaFileNameProperty, value); }
        }

        #endregion MediaFileName property

        #region CurrentGUIMediaPlayerTarget property

        /// <summary>
        /// CurrentGUIMediaPlayerTarget property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CurrentGUIMediaPlayerTargetProperty = System.Windows.DependencyProperty.Register(
            "CurrentGUIMediaPlayerTarget",
            typeof(SiEGUIMediaPlayerTarget),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(SiEGUIMediaPlayerTarget.Default, FrameworkPropertyMetadataOptions.NotDataBindable));

        /// <summary>
        /// Gets or sets the target of a GUIMediaPlayer. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt den Kontext, indem sich der MediaPlayer befindet. Diese Property ist eine DependencyProperty.")]
        public SiEGUIMediaPlayerTarget CurrentGUIMediaPlayerTarget
        {
            get
            {
                // Passed unchanged as the target argument of every PostAction and PostInformation
                // call made by this control. The metadata marks the property NotDataBindable.
                return (SiEGUIMediaPlayerTarget)GetValue(CurrentGUIMediaPlayerTargetProperty);
            }

            set
            {
                SetValue(CurrentGUIMediaPlayerTargetProperty, value);
            }
        }

        #endregion CurrentGUIMediaPlayerTarget property

        #region CurrentGUIMediaPlayerType property

        /// <summary>
        /// CurrentGUIMediaPlayerType property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CurrentGUIMediaPlayerTypeProperty = System.Windows.DependencyProperty.Register(
            "CurrentGUIMediaPlayerType",
            typeof(SiEGUIMediaPlayerType),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(SiEGUIMediaPlayerType.Ignore, new PropertyChangedCallback(CurrentGUIMediaPlayerTypePropertyChanged)));

        /// <summary>
        /// Gets or sets the type of a GUIMediaPlayer. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt den Typ den der MediaPlayer darstellen soll.")]
        public SiEGUIMediaPlayerType CurrentGUIMediaPlayerType
        {
            get
            {
                return (SiEGUIMediaPlayerType)GetValue(CurrentGUIMediaPlayerTypeProperty);
            }

            set
            {
                SetValue(CurrentGUIMediaPlayerTypeProperty, value);
            }
        }

        /// <summary>
        /// Shared entry point for type changes. CanStateChanged and ShowMedia call the instance
        /// overload directly as well, so the layout is rebuilt after capability changes and after
        /// every item switch.
        /// </summary>
        private static void CurrentGUIMediaPlayerTypePropertyChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var mediaPlayer = sender as SiCMediaPlayer;

            if (mediaPlayer != null)
            {
                mediaPlayer.CurrentGUIMediaPlayerTypePropertyChanged();
            }
        }

        /// <summary>
        /// Rebuilds the layout of the picture element, the video element, the slider and the slider
        /// text, then the panorama visibility. It reads CanRecord, IsRecording, CanPlay, IsVideo
        /// and the mode, so it must run again whenever any of these change.
        /// </summary>
        private void CurrentGUIMediaPlayerTypePropertyChanged()
        {
            // Unknown means there is nothing to show. Delete sets it after the last file is
            // removed, and the overview command sets it with GUI logic.
            if (this.CurrentGUIMediaPlayerType != SiEGUIMediaPlayerType.Unknown)
            {
                // The header goes first so MediaFilePath, MediaFileName and the index counter
                // match the new type before the layout changes.
                this.InvalidateHeader();

                // The capture state takes precedence over the playback state. With CanRecord true,
                // all four elements are collapsed even if CanPlay and IsVideo are also true.
                if (this.CanRecord || this.IsRecording)
                {
                    this.MediaItem.Visibility = Visibility.Collapsed;
                    this.PictureItem.Visibility = Visibility.Collapsed;
                    this.MediaSlider.Visibility = Visibility.Collapsed;
                    this.MediaSliderText.Visibility = Visibility.Collapsed;
                }
                else if (this.CanPlay && this.IsVideo)
                {
                    // A playable video shows the video element with its slider and time text, and
                    // hides the still picture.
                    this.MediaItem.Visibility = Visibility.Visible;
                    this.MediaSlider.Visibility = Visibility.Visible;
                    this.PictureItem.Visibility = Visibility.Collapsed;
                    this.MediaSliderText.Visibility = Visibility.Visible;
                }
                else
                {
                    // Pictures, audio, panoramas and non-playable videos fall through to here and
                    // show only the picture element.
                    this.PictureItem.Visibility = Visibility.Visible;
                    this.MediaItem.Visibility = Visibility.Collapsed;
                    this.MediaSlider.Visibility = Visibility.Collapsed;
                    this.MediaSliderText.Visibility = Visibility.Collapsed;
                }

                // Outside the capture state, a video is paused on its first frame so the element
                // shows a still image instead of staying blank.
                if (!this.CanRecord && !this.IsRecording)
                {
                    this.ShowFirstFrame();
                }

                // CanExecute of the commands depends on playback and capture state, so WPF is
                // asked to query all commands again.
                CommandManager.InvalidateRequerySuggested();

                // HasNoMediaItem depends on Source and mode and is only recomputed on request, so
                // it is refreshed after each layout change.
                this.CoerceValue(SiCMediaPlayer.HasNoMediaItemProperty);
            }
            else
            {
                // With type Unknown, the elements are hidden only outside View mode and when
                // IsVideo is false. In View mode the previous layout is left unchanged.
                if (!this.MediaPlayerMode.Equals(SiEMediaPlayerModes.View) && !this.IsVideo)
                {
                    this.MediaItem.Visibility = Visibility.Collapsed;
                    this.PictureItem.Visibility = Visibility.Collapsed;
                    this.MediaSlider.Visibility = Visibility.Collapsed;
                    this.MediaSliderText.Visibility = Visibility.Collapsed;
                }
            }

            // The panorama view needs all four conditions: type Panorama, UsePanorama on, no
            // capture state, and a visible control. For example, a hidden control showing a
            // panorama gets PanoramaVisibility Collapsed.
            if (this.CurrentGUIMediaPlayerType.Equals(SiEGUIMediaPlayerType.Panorama) && UsePanorama && !this.CanRecord && this.Visibility == Visibility.Visible)
            {
                SetCurrentValue(SiCMediaPlayer.PanoramaVisibilityProperty, Visibility.Visible);
            }
            else
            {
                SetCurrentValue(SiCMediaPlayer.PanoramaVisibilityProperty, Visibility.Collapsed);
            }
        }

        #endregion CurrentGUIMediaPlayerType property

        #region Source property

        /// <summary>
        /// Source property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SourceProperty = System.Windows.DependencyProperty.Register(
            "Source",
            typeof(Uri),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the media source file. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt die Medienquell-Datei. Diese Property ist eine DependencyProperty.")]
        public Uri Source
        {
            get
            {
                // A change of Source runs the Source branch of OnPropertyChanged, which refreshes
                // the header, loads the first video frame for videos, and recomputes ImageSource
                // and HasNoMediaItem.
                return (Uri)GetValue(SourceProperty);
            }

            set
            {
                SetValue(SourceProperty, value);
            }
        }

        #endregion Source property

        #region PanoramaSource property

        /// <summary>
        /// PanoramaSource property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PanoramaSourceProperty = System.Windows.DependencyProperty.Register(
            "PanoramaSource",
            typeof(Uri),
            typeof(SiCMediaPlayer));

        /// <summary>
        /// Gets or sets the panorama source file. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Source von Panorama file")]
        public Uri PanoramaSource
        {
            get
            {
                // ShowMedia sets this to the file path for a panorama item and resets it for every
                // other item type.
                return (Uri)GetValue(SiCMediaPlayer.PanoramaSourceProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.PanoramaSourceProperty, value);
            }
        }

        #endregion PanoramaSource property

        #region PanoramaVisibility property

        /// <summary>
        ///  PanoramaVisibility property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PanoramaVisibilityProperty = System.Windows.DependencyProperty.Register(
            "PanoramaVisibility",
            typeof(Visibility),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gets or sets the visibility of the panorama
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Sichtbarkeit der Panoramaaufnahme")]
        public Visibility PanoramaVisibility
        {
            get { return (Visibility)GetValue(PanoramaVisibilityProperty); }
            set { SetValue(PanoramaVisibilityProperty, value); }
        }

        #endregion PanoramaVisibility property

        #region MediaSources property

        /// <summary>
        /// MediaSources property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MediaSourcesProperty = System.Windows.DependencyProperty.Register(
            "MediaSources",
            typeof(SiCListDictionary<Uri, SiEMediaType>),
            typeof(SiCMediaPlayer));

        /// <summary>
        /// Gets or sets the media sources. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Medien")]
        public SiCListDictionary<Uri, SiEMediaType> MediaSources
        {
            get
            {
                // The constructor gives every instance its own empty dictionary. A reference-type
                // default in the metadata would instead be one object shared by all instances.
                return (SiCListDictionary<Uri, SiEMediaType>)GetValue(MediaSourcesProperty);
            }

            set
            {
                SetValue(MediaSourcesProperty, value);
            }
        }

        #endregion MediaSources property

        #region ImageSource property

        /// <summary>
        /// ImageSource property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ImageSourceProperty = System.Windows.DependencyProperty.Register(
            "ImageSource",
            typeof(ImageSource),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(null, null, new CoerceValueCallback(ImageSourceCoerceValue)));

        /// <summary>
        /// Gets or sets the image source. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt die Bildquelle. Diese Property ist eine DependencyProperty.")]
        public ImageSource ImageSource
        {
            // The private setter is never used here; the value comes only from
            // ImageSourceCoerceValue when CoerceValue is called for this property.
            get
            {
                return (ImageSource)GetValue(ImageSourceProperty);
            }

            private set
            {
                SetValue(ImageSourceProperty, value);
            }
        }

        /// <summary>
        /// Ignores the base value and builds the image from Source. The result is null when there
        /// is no source, the item is a video, or the local file does not exist.
        /// </summary>
        private static object ImageSourceCoerceValue(DependencyObject d, object baseValue)
        {
            ImageSource imageSource = null;

            var mediaPlayer = d as SiCMediaPlayer;

            // LocalPath with File.Exists means only an existing local file is loaded. A missing
            // file yields null instead of a load error.
            if (mediaPlayer.Source != null && !mediaPlayer.IsVideo && File.Exists(mediaPlayer.Source.LocalPath))
            {
                try
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    imageSource = bitmapImage;

                    bitmapImage.BeginInit();
                    // OnLoad reads the whole image during EndInit, so the bitmap does not keep the
                    // file open afterwards.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.UriSource = mediaPlayer.Source;
                    bitmapImage.EndInit();

                    bitmapImage.StreamSource?.Dispose();
                }
                catch (Exception)
                {
                }
            }

            return imageSource;
        }

        #endregion ImageSource property

        #region AutoStartTextVisibility property

        /// <summary>
        ///  AutoStartTextVisibility property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AutoStartTextVisibilityProperty = System.Windows.DependencyProperty.Register(
            "AutoStartTextVisibility",
            typeof(Visibility),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gets or sets the AutoStartTextVisibility
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Sichtbarkeit des AutoStart Benachrichtigungstexts")]
        public Visibility AutoStartTextVisibility
        {
            // Shown when a capture ends or a capture mode starts in auto-start mode. Hidden when
            // recording starts or when the View or Overview command runs.
            get { return (Visibility)GetValue(AutoStartTextVisibilityProperty); }
            set { SetValue(AutoStartTextVisibilityProperty, value); }
        }

        #endregion AutoStartTextVisibility property

        #region IsAutoRecording property

        /// <summary>
        ///  IsAutoRecording property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsAutoRecordingProperty = System.Windows.DependencyProperty.Register(
            "IsAutoRecording",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets an auto record mode
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("AutoRecordModus on / off")]
        public bool IsAutoRecording
        {
            // Set to true by the Record command in auto-start mode and to false after a snapshot,
            // a stop, or entering a capture mode. The Stop command can also be executed while it
            // is true.
            get { return (bool)GetValue(IsAutoRecordingProperty); }
            set { SetValue(IsAutoRecordingProperty, value); }
        }

        #endregion IsAutoRecording property

        #region IsRecording property

        /// <summary>
        /// IsRecording property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsRecordingProperty = System.Windows.DependencyProperty.Register(
            "IsRecording",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether recording ist currently active. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Setzt oder gibt einen Wert zurück, der angibt, ob aufgenommen wird oder nicht. Diese Property ist eine DependencyProperty.")]
        public bool IsRecording
        {
            get
            {
                // Every change starts or stops the record timer, triggers a command requery and
                // refreshes the header, all through OnPropertyChanged.
                return (bool)GetValue(SiCMediaPlayer.IsRecordingProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.IsRecordingProperty, value);
            }
        }

        #endregion IsRecording property

        #region MediaItemVisibility property

        /// <summary>
        ///  MediaItemVisibility property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MediaItemVisibilityProperty = System.Windows.DependencyProperty.Register(
            "MediaItemVisibility",
            typeof(Visibility),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gets or sets the MediaItemVisibility
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Sichtbarkeit der MediaItemText Anzeige und next prev")]
        public Visibility MediaItemVisibility
        {
            // Set by InvalidateHeader: Visible in View mode with a source, at least one item and
            // an enabled control; Collapsed otherwise.
            get { return (Visibility)GetValue(MediaItemVisibilityProperty); }
            set { SetValue(MediaItemVisibilityProperty, value); }
        }

        #endregion MediaItemVisibility property

        #region MediaItemText property

        /// <summary>
        /// MediaItemText property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MediaItemTextProperty = System.Windows.DependencyProperty.Register(
            "MediaItemText",
            typeof(string),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the MediaItemText
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Textanzeige zum index / Count")]
        public string MediaItemText
        {
            // Set by InvalidateHeader to the one-based position and the count, e.g. MediaIndex 0
            // with MediaCount 3 gives "1/3".
            get { return (string)GetValue(MediaItemTextProperty); }
            set { SetValue(MediaItemTextProperty, value); }
        }

        #endregion MediaItemText property

        #region UseGUILogic property

        /// <summary>
        ///  UseGUILogic property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty UseGUILogicProperty = System.Windows.DependencyProperty.Register(
            "UseGUILogic",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether the control manages the media logic itself
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Logicverwaltung aktiv")]
        public bool UseGUILogic
        {
            // When true, the command handlers set the Can flags, the mode and the browsed file
            // themselves. When false, most commands only post actions and the host is expected to
            // set this state.
            get { return (bool)GetValue(UseGUILogicProperty); }
            set { SetValue(UseGUILogicProperty, value); }
        }

        #endregion UseGUILogic property

        #region UseAutoStart property

        /// <summary>
        ///  UseAutoStart property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty UseAutoStartProperty = System.Windows.DependencyProperty.Register(
            "UseAutoStart",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false, UseAutoStartPropertyChanged));

        /// <summary>
        /// UseAutoStartPropertyChanged
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="args">args</param>
        private static void UseAutoStartPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Reports auto-start changes to the host: turning it on posts InterruptAutoRecord and
            // turning it off posts RemoveInterruptAutoRecord, with the media type of the current
            // mode.
            var mediaPlayer = sender as SiCMediaPlayer;
            if (mediaPlayer != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                // A post happens only when the new value differs from the SetAutoStart field.
                // SetAutoStart = true writes the field first, so nothing is posted. A binding that
                // sets UseAutoStart to true while the field is false posts InterruptAutoRecord.
                if (mediaPlayer.PostAction != null && !value.Equals(mediaPlayer.SetAutoStart))
                {
                    mediaPlayer.PostAction(value ? SiEGUIMediaPlayerAction.InterruptAutoRecord : SiEGUIMediaPlayerAction.RemoveInterruptAutoRecord, mediaPlayer.CurrentGUIMediaPlayerTarget, mediaPlayer.ConvertMediaModeToMediaType(), mediaPlayer.ID);
                }
            }
        }

        /// <summary>
        /// Gets or sets an auto start mode
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("AutoStartModus")]
        public bool UseAutoStart
        {
            get { return (bool)GetValue(UseAutoStartProperty); }
            set { SetValue(UseAutoStartProperty, value); }
        }

        #endregion UseAutoStart property

        #region IsAutoStartStopVisibile property

        /// <summary>
        /// IsAutoStartStopVisibile property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsAutoStartStopVisibileProperty = System.Windows.DependencyProperty.Register(
            "IsAutoStartStopVisibile",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether the auto start stop element is visible or not.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("MyDescription")]
        public bool IsAutoStartStopVisibile
        {
            get { return (bool)GetValue(IsAutoStartStopVisibileProperty); }
            set { SetValue(IsAutoStartStopVisibileProperty, value); }
        }

        #endregion IsAutoStartStopVisibile property

        #region UsePanorama property

        /// <summary>
        /// UsePanorama property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty UsePanoramaProperty = System.Windows.DependencyProperty.Register(
            "UsePanorama",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether panorama is used or not.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("use Panorama")]
        public bool UsePanorama
        {
            // Gates both the CanExecute of ActivatePanoramaMode and whether the panorama view can
            // be made visible.
            get { return (bool)GetValue(UsePanoramaProperty); }
            set { SetValue(UsePanoramaProperty, value); }
        }

        #endregion UsePanorama property

        #region VideoRecordButtonText property

        /// <summary>
        /// VideoRecordButtonText property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty VideoRecordButtonTextProperty = System.Windows.DependencyProperty.Register(
            "VideoRecordButtonText",
            typeof(string),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the Record/Stop the VideoRecordButtonContent
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Liefert den String für den Record/Stop VideoRecordButtonContent.")]
        public string VideoRecordButtonText
        {
            // Refreshed on every command CanExecute query to the translated stop or record text,
            // depending on IsRecording.
            get { return (string)GetValue(VideoRecordButtonTextProperty); }
            set { SetValue(VideoRecordButtonTextProperty, value); }
        }
        #endregion VideoRecordButtonText property

        #region CurrentCulture property

        /// <summary>
        /// CurrentCulture property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CurrentCultureProperty = System.Windows.DependencyProperty.Register(
            "CurrentCulture",
            typeof(CultureInfo),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(CultureInfo.InstalledUICulture));

        /// <summary>
        /// Gets or sets the current Culture
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Liefert die aktuelle Spracheinstellung")]
        public CultureInfo CurrentCulture
        {
            // Starts as the installed UI culture and is overwritten from the localization
            // dictionary on every command CanExecute query.
            get { return (CultureInfo)GetValue(CurrentCultureProperty); }
            set { SetValue(CurrentCultureProperty, value); }
        }
        #endregion CurrentCulture property

        #region OverlayContent property

        /// <summary>
        /// OverlayContentProperty
        /// </summary>
        public static readonly System.Windows.DependencyProperty OverlayContentProperty = System.Windows.DependencyProperty.Register(
            "OverlayContent",
            typeof(object),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the content that will be displayed in between the media player image and the standard interaction elements 
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Inhalte die zwischen MediaPlayer-Bild und den Standard-Interaktionselementen angezeigt werden sollen")]
        public object OverlayContent
        {
            get
            {
                return GetValue(OverlayContentProperty);
            }

            set
            {
                SetValue(OverlayContentProperty, value);
            }
        }

        #endregion
        #endregion

        #region internals

        /// <summary>
        /// Created on demand by RestartRecordTimer and dropped by StopRecordTimer, so a new timer
        /// exists only while recording. It ticks at Send priority on this control's dispatcher.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _RecordDispatcherTimer; ///< DispatcherTimer zur Anzeige der Recording-Zeit
        /// <summary>
        /// Created by StartSnapshotPreviewTimer and dropped after its first tick, so each preview
        /// lasts one interval.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _SnapshotPreviewDispatcherTimer; ///< DispatcherTimer Snapshot Preview

        #region CanPlay property

        /// <summary>
        /// CanPlay property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CanPlayProperty = System.Windows.DependencyProperty.Register(
            "CanPlay",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false, CanStateChanged));

        /// <summary>
        /// Gets or sets a value indicating whether the media can be played. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe gestartet werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
        public bool CanPlay
        {
            get
            {
                // A change runs CanStateChanged and also the type/capability branch of
                // OnPropertyChanged, which can change the mode.
                return (bool)GetValue(SiCMediaPlayer.CanPlayProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.CanPlayProperty, value);
            }
        }

        /// <summary>
        /// Shared change callback of CanPlay, CanPause and CanRecord. It forwards to the instance
        /// method, which refreshes the header and layout and keeps CanSnapshot in step with
        /// CanRecord.
        /// </summary>
        private static void CanStateChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var mediaPlayer = sender as SiCMediaPlayer;
            
            mediaPlayer.CanStateChanged();
        }

        #endregion CanPlay property

        #region CanPause property

        /// <summary>
        /// CanPause property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CanPauseProperty = System.Windows.DependencyProperty.Register(
            "CanPause",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false, CanStateChanged));

        /// <summary>
        /// Gets or sets a value indicating whether the media can be paused. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe pausiert werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
        public bool CanPause
        {
            get
            {
                return (bool)GetValue(SiCMediaPlayer.CanPauseProperty);
            }

            set
            {
                // A change runs the same CanStateChanged callback as CanPlay and CanRecord.
                SetValue(SiCMediaPlayer.CanPauseProperty, value);
            }
        }

        #endregion CanPause property

        #region CanRecord property

        /// <summary>
        /// CanRecord property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CanRecordProperty = System.Windows.DependencyProperty.Register(
            "CanRecord",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false, CanStateChanged));

        /// <summary>
        /// Gets or sets a value indicating whether the media can be recorded. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob aufgenommen werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
        public bool CanRecord
        {
            get
            {
                // Acts as the capture-state switch. When true, the playback layout is hidden,
                // Record and Snapshot can be executed and navigation is disabled. When false,
                // CanSnapshot is cleared.
                return (bool)GetValue(SiCMediaPlayer.CanRecordProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.CanRecordProperty, value);
            }
        }

        #endregion CanRecord property

        #region CanDelete property

        /// <summary>
        /// CanDelete property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CanDeleteProperty = System.Windows.DependencyProperty.Register(
            "CanDelete",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether the media can be deleted. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob das Video gelöscht werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
        public bool CanDelete
        {
            get
            {
                // Alone decides whether the Delete command can be executed.
                return (bool)GetValue(SiCMediaPlayer.CanDeleteProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.CanDeleteProperty, value);
            }
        }

        #endregion CanDelete property

        #region CanStop property

        /// <summary>
        /// CanStop property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CanStopProperty = System.Windows.DependencyProperty.Register(
            "CanStop",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether the media can be stopped. This is a dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob die Wiedergabe gestoppt werden darf oder nicht. Diese Property ist eine DependencyProperty.")]
        public bool CanStop
        {
            get
            {
                // Needed together with IsRecording for the Stop command. The public Stop method
                // does nothing at all while it is false.
                return (bool)GetValue(SiCMediaPlayer.CanStopProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.CanStopProperty, value);
            }
        }

        #endregion CanStop property

        #region IsActivateCaptureModeEnabled property

        /// <summary>
        /// IsActivateCaptureModeEnabled property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsActivateCaptureModeEnabledProperty = System.Windows.DependencyProperty.Register(
            "IsActivateCaptureModeEnabled",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether the button for ActivateCaptureMode is enabled or not
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob der Button für ActivateCaptureMode enabled ist oder nicht.")]
        public bool IsActivateCaptureModeEnabled
        {
            get
            {
                // Part of the CanExecute condition shared by Record and Snapshot. A change
                // triggers a command requery.
                return (bool)GetValue(SiCMediaPlayer.IsActivateCaptureModeEnabledProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.IsActivateCaptureModeEnabledProperty, value);
            }
        }
        #endregion IsActivateCaptureModeEnabled property

        #region IsActivateViewModeEnabled property

        /// <summary>
        /// IsActivateViewModeEnabled property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsActivateViewModeEnabledProperty = System.Windows.DependencyProperty.Register(
            "IsActivateViewModeEnabled",
            typeof(bool),
            typeof(SiCMediaPlayer),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether the button for ActivateViewMode is enabled or not
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt einen Wert, der angibt, ob der Button für ActivateViewMode enabled ist oder nicht.")]
        public bool IsActivateViewModeEnabled
        {
            get
            {
                // A change triggers a command requery; no CanExecute branch here reads it.
                return (bool)GetValue(SiCMediaPlayer.IsActivateViewModeEnabledProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.IsActivateViewModeEnabledProperty, value);
            }
        }

        #endregion IsActivateViewModeEnabled property

        #region MediaIndex property

        /// <summary>
        /// MediaIndex property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MediaIndexProperty = System.Windows.DependencyProperty.Register(
            "MediaIndex",
            typeof(uint),
            typeof(SiCMediaPlayer));

        /// <summary>
        /// Gets or sets the index of the photo / video displayed.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt den Index des angezeigten Bildes / Videos.")]
        public uint MediaIndex
        {
            get
            {
                // Zero-based position in _fileList. Next and Previous wrap it around, and Delete
                // moves it back one place.
                return (uint)GetValue(SiCMediaPlayer.MediaIndexProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.MediaIndexProperty, value);
            }
        }

        #endregion MediaIndex property

        #region MediaCount property

        /// <summary>
        /// MediaCount property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MediaCountProperty = System.Windows.DependencyProperty.Register(
            "MediaCount",
            typeof(uint),
            typeof(SiCMediaPlayer));

        /// <summary>
        /// Gets or sets the count of all avaibale photos / videos.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt die Anzahl aller verfügbarer Bilder / Videos.")]
        public uint MediaCount
        {
            get
            {
                // ShowMedia recomputes it from _fileList, and Delete decrements it. Navigation
                // needs it above 1, and the index counter needs it at least 1.
                return (uint)GetValue(SiCMediaPlayer.MediaCountProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.MediaCountProperty, value);
            }
        }

        #endregion MediaCount property

        #region MediaType property

        /// <summary>
        /// MediaType property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MediaTypeProperty = System.Windows.DependencyProperty.Register(
            "MediaType",
            typeof(SiEMediaType),
            typeof(SiCMediaPlayer),
            new PropertyMetadata(SiEMediaType.NONE));

        /// <summary>
        /// Gets or sets the media type.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt oder setzt den MediaType.")]
        public SiEMediaType MediaType
        {
            get
            {
                return (SiEMediaType)GetValue(SiCMediaPlayer.MediaTypeProperty);
            }

            set
            {
                SetValue(SiCMediaPlayer.MediaTypeProperty, value);
            }
        }

        #endregion MediaType property

        #region ID

        /// <summary>
        /// Gibt oder setzt einen beliebigen Wert, der als Identifier verwendet werden kann.
        /// </summary>
        public string ID { get; set; }

        #endregion ID

        #region PostAction

        /// <summary>
        /// Gets or sets the Delegate
        /// </summary>
        public Action<SiEGUIMediaPlayerAction, SiEGUIMediaPlayerTarget, SiEMediaType, string> PostAction { get; set; }

        #endregion PostAction

        #region PostInformation

        /// <summary>
        /// Gets or sets the Delegate PostInformation
        /// </summary>
        public Action<SiEGUIMediaPlayerAction, SiEGUIMediaPlayerTarget, string> PostInformation { get; set; }

        #endregion PostInformation

        #region SiIMediaPlayer

        /// <summary>
        /// Sets the enabled state of the media player.
        /// </summary>
        bool SiIMediaPlayer.IsEnabled
        {
            // Explicit interface member that forwards to UIElement.IsEnabled. A change triggers a
            // command requery through OnPropertyChanged.
            get { return this.IsEnabled; }
            set
            {
                this.IsEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the media player.
        /// </summary>
        Visibility SiIMediaPlayer.Visibility
        {
            get
            {
                return this.Visibility;
            }

            set
            {
                // Setting any value other than Visible stops recording or playback and clears
                // CanPlay, through the Visibility branch of OnPropertyChanged.
                this.Visibility = value;
            }
        }

        #endregion SiIMediaPlayer

        #endregion

        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the SiCMediaPlayer class.
        /// </summary>
        public SiCMediaPlayer()
        {
            // The named elements MediaItem, PictureItem, MediaSlider and SnapshotBorder come from
            // the XAML, so they exist only after InitializeComponent has run.
            this.InitializeComponent();

            // A separate dictionary for each instance, so adding or removing sources in one player
            // does not affect the others.
            SetCurrentValue(MediaSourcesProperty, new SiCListDictionary<Uri, SiEMediaType>());
            _fileList = new List<SiCMediaFile>();
            // Subscriptions to the main window and the child elements are made in Loaded and
            // undone in Unloaded, so the long-lived main window does not keep a reference to an
            // unloaded control.
            this.Loaded += this.SiCMediaPlayer_Loaded;
            this.Unloaded += this.SiCMediaPlayer_Unloaded;
        }
        #endregion

        #region methods

        /// <summary>
        /// Static ctor.
        /// </summary>
        static SiCMediaPlayer()
        {
            #region Routed commands

            #region ActivateViewMode

            /// <summary>
            /// ActivateViewMode
            /// </summary>
            ActivateViewMode = new RoutedCommand("ActivateViewMode", typeof(SiCMediaPlayer));

            #endregion ActivateViewMode

            #region ActivatePhotoMode

            /// <summary>
            /// ActivatePhotoMode
            /// </summary>
            ActivatePhotoMode = new RoutedCommand("ActivatePhotoMode", typeof(SiCMediaPlayer));

            #endregion ActivatePhotoMode

            #region ActivatePanoramaMode

            /// <summary>
            /// ActivatePanoramaMode
            /// </summary>
            ActivatePanoramaMode = new RoutedCommand("ActivatePanoramaMode", typeof(SiCMediaPlayer));

            #endregion ActivatePanoramaMode

            #region ActivateVideoMode

            /// <summary>
            /// ActivateVideoMode
            /// </summary>
            ActivateVideoMode = new RoutedCommand("ActivateVideoMode", typeof(SiCMediaPlayer));

            #endregion ActivateVideoMode

            #region NextMediaItem

            /// <summary>
            /// NextMediaItem
            /// </summary>
            NextMediaItem = new RoutedCommand("NextMediaItem", typeof(SiCMediaPlayer));

            #endregion NextMediaItem

            #region PreviousMediaItem

            /// <summary>
            /// PreviousMediaItem
            /// </summary>
            PreviousMediaItem = new RoutedCommand("PreviousMediaItem", typeof(SiCMediaPlayer));

            #endregion PreviousMediaItem

            #region SnapshotCommand

            /// <summary>
            /// SnapshotCommand
            /// </summary>
            SnapshotCommand = new RoutedCommand("SnapshotCommand", typeof(SiCMediaPlayer));

            #endregion SnapshotCommand

            #region ActivateAcqOverviewMode

            /// <summary>
            /// ActivateAcqOverviewMode
            /// </summary>
            ActivateAcqOverviewMode = new RoutedCommand("ActivateAcqOverviewMode", typeof(SiCMediaPlayer));

            #endregion ActivateAcqOverviewMode

            #endregion Routed commands

            // Class command bindings apply to every instance. All commands share the same two
            // static handlers, which pick the action by comparing the command instance.
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(ApplicationCommands.Delete, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(MediaCommands.Record, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(MediaCommands.Stop, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(SiCMediaPlayer.ActivateViewMode, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(SiCMediaPlayer.ActivatePhotoMode, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(SiCMediaPlayer.ActivatePanoramaMode, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(SiCMediaPlayer.ActivateVideoMode, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(SiCMediaPlayer.NextMediaItem, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(SiCMediaPlayer.PreviousMediaItem, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(SiCMediaPlayer.SnapshotCommand, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(SiCMediaPlayer.ActivateAcqOverviewMode, new ExecutedRoutedEventHandler(CommandExecuted), new CanExecuteRoutedEventHandler(CommandCanExecute)));
        }

        /// <summary>
        /// Invalidate the header.
        /// </summary>
        private void InvalidateHeader()
        {
            // The resource key is built from the mode name, e.g. View gives "IDS_AcqViewHeader".
            this.Header = SiCLanguageManager.TranslateString("IDS_Acq" + this.MediaPlayerMode.ToString() + "Header", "");

            // Recording takes precedence over everything else. The path line shows the translated
            // recording text, the name is empty, and MediaItemVisibility is left unchanged.
            if (this.IsRecording)
            {
                this.MediaFilePath = SiCLanguageManager.TranslateString("IDS_AcqRecordingHeader", "");
                this.MediaFileName = string.Empty;
            }
            else if (this.MediaPlayerMode == SiEMediaPlayerModes.View && this.Source != null)
            {
                string mediaPaths;
                if (this.Source.OriginalString != null)
                {
                    // UnescapeDataString decodes percent escapes, so "a%20b.jpg" is shown as "a
                    // b.jpg".
                    mediaPaths = Uri.UnescapeDataString(this.Source.OriginalString);
                }
                else
                {
                    mediaPaths = Uri.UnescapeDataString(this.Source.ToString());
                }

                // The backslash is tested first, so "C:\pics\a.jpg" gives path "C:\pics" and name
                // "\a.jpg". A string containing both separators is split at the last backslash.
                if (mediaPaths.Contains("\\"))
                {
                    this.MediaFilePath = mediaPaths.Substring(0, mediaPaths.LastIndexOf("\\"));
                    this.MediaFileName = mediaPaths.Substring(mediaPaths.LastIndexOf("\\"));
                }
                else if (mediaPaths.Contains("/"))
                {
                    this.MediaFilePath = mediaPaths.Substring(0, mediaPaths.LastIndexOf("/"));
                    this.MediaFileName = mediaPaths.Substring(mediaPaths.LastIndexOf("/"));
                }
                else
                {
                    // A path without any separator is shown whole as the path, with an empty name.
                    this.MediaFilePath = mediaPaths;
                    this.MediaFileName = string.Empty;
                }

                // The counter is shown only when at least one item exists and the control is
                // enabled.
                if ((this.MediaCount >= 1) && this.IsEnabled)
                {
                    this.SetCurrentValue(MediaItemVisibilityProperty, Visibility.Visible);
                    // For example, MediaIndex 1 with MediaCount 4 gives "2/4".
                    this.SetCurrentValue(MediaItemTextProperty, (this.MediaIndex + 1).ToString() + "/" + this.MediaCount);
                }
                else
                {
                    this.SetCurrentValue(MediaItemVisibilityProperty, Visibility.Collapsed);
                }
            }
            else
            {
                // Capture modes, Overview, and View without a source clear the counter, the path
                // and the name.
                this.SetCurrentValue(MediaItemVisibilityProperty, Visibility.Collapsed);
                this.MediaFilePath = null;
                this.MediaFileName = string.Empty;
            }

            // The header state feeds CanExecute conditions indirectly, so a requery follows every
            // refresh.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Will called when CanPlay, CanPause or CanRecord changed.
        /// </summary>
        private void CanStateChanged()
        {
            // The header and layout are refreshed first. CanSnapshot then follows CanRecord, and
            // its change runs the OnPropertyChanged branch that may switch a Picture item between
            // Photo and View mode.
            InvalidateHeader();
            CurrentGUIMediaPlayerTypePropertyChanged();

            if (this.CanRecord)
            {
                this.CanSnapshot = true;

                // Entering the capture state rewinds the media element to position 0.
                this.MediaItem.CurrentPosition = 0;
            }
            else
            {
                this.CanSnapshot = false;
            }
        }

        /// <summary>
        /// Stelle den ersten Frame des Videos im Pausenmodus dar.
        /// </summary>
        private void ShowFirstFrame()
        {
            // With scrubbing enabled, a paused media element renders the frame at its current
            // position. Playing and pausing at once therefore shows the first frame without
            // running the video.
            if (this.MediaItem.ScrubbingEnabled && this.Source != null)
            {
                // An item that is already playing is left alone, so a running video is not
                // interrupted.
                if (!this.MediaItem.IsPlaying)
                {
                    // LockEvents is held only for the Play/Pause pair and lowered right after it,
                    // in the same way lockPostMessage brackets Stop in DoMediaStop.
                    this.MediaItem.LockEvents = true;

                    this.MediaItem.Play();
                    this.MediaItem.Pause();

                    this.MediaItem.LockEvents = false;
                }
            }
        }

        /// <summary>
        /// The button label follows IsRecording: the stop text while recording, the record text
        /// otherwise. Running on every CanExecute query keeps it current after language changes.
        /// </summary>
        private void UpdateVideoRecordButtonText()
        {
            if (IsRecording)
            {
                VideoRecordButtonText = SiCLanguageManager.TranslateString("IDS_AcqStop", "");
            }
            else
            {
                VideoRecordButtonText = SiCLanguageManager.TranslateString("IDS_AcqRecord", "");
            }
        }

        private void UpdateCurrentCulture()
        {
            // Copies the culture of the localization dictionary, so bindings that format with
            // CurrentCulture follow language changes.
            CurrentCulture = LocalizeDictionary.Instance.Culture;
        }

        /// <summary>
        /// Delete the current photo or media item / Videos
        /// </summary>
        public void Delete()
        {
            // Asks a Yes/No question on the main window. The result is read from
            // messageBox.eResult right after Show returns, and only Yes goes on.
            var messageBox = new SiSMessageBoxData();
            messageBox.eType = EMessageBoxType.YesNo;
            string translate = SiCLanguageManager.TranslateString("IDS_AcqDeleteMediaItemMsg", "");
            // A missing translation gives an empty message text instead of null.
            messageBox.sText = translate ?? string.Empty;

            SiCMessageBoxWindow.Show(Application.Current.MainWindow, messageBox, IntPtr.Zero, false, null);
            if (messageBox.eResult == EMessageBoxResult.Yes)
            {
                // The media element is stopped, its clock dropped, closed and its source cleared
                // before any list change or host notification.
                this.MediaElement.Stop(false);
                this.MediaElement.Clock = null;
                this.MediaElement.Close();
                this.MediaElement.ClearValue(SourceProperty);

                // Stays empty unless the GUI logic finds the current item, so without GUI logic
                // the host receives an empty identifier.
                var deleteID = string.Empty;

                if (this.UseGUILogic)
                {
                    // Searches for the entry whose path equals the media element's source. The
                    // loop breaks right after removing the entry, because changing a List while a
                    // foreach enumerates it throws on the next step.
                    foreach (SiCMediaFile mediaData in _fileList)
                    {
                        if (mediaData._path.Equals(this.MediaItem.Source))
                        {
                            _fileList.Remove(mediaData);
                            if (this.MediaSources.ContainsKey(mediaData._path))
                            {
                                //remove Image at Mediasource
                                this.MediaSources.Remove(mediaData._path);
                            }

                            // MediaCount is decremented here, and ShowMedia recomputes it from the
                            // list afterwards.
                            this.MediaCount--;
                            deleteID = this.MediaItem.Source.OriginalString;
                            break;
                        }
                    }

                    // Clearing Source refreshes the header and HasNoMediaItem before the next
                    // item, if any, is shown.
                    this.SetCurrentValue(SourceProperty, null);
                    // The index moves back one place and stops at 0. Deleting index 1 of 3 shows
                    // index 0. Deleting index 0 keeps 0, which now holds the former second item.
                    if (MediaIndex > 0)
                    {
                        MediaIndex--;
                    }

                    if (this.MediaCount > 0)
                    {
                        this.ShowMedia();
                    }
                    else
                    {
                        // After the last item is removed, the control enters the empty state: no
                        // item, type Unknown, and no play, delete or video flags.
                        this.HasNoMediaItem = true;
                        this.InvalidateHeader();
                        this.CurrentGUIMediaPlayerType = SiEGUIMediaPlayerType.Unknown;
                        this.IsVideo = false;
                        this.CanPlay = false;
                        this.CanDelete = false;
                    }
                }

                // The Delete action is queued on the dispatcher at Render priority, so it reaches
                // the host after this method and the property changes above have finished.
                this.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        if (this.PostAction != null)
                        {
                            this.PostAction(SiEGUIMediaPlayerAction.Delete, this.CurrentGUIMediaPlayerTarget, SiEMediaType.NONE, deleteID);
                        }
                    }), DispatcherPriority.Render);

            }
        }

        /// <summary>
        /// Called when a property on a UI element changed.
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The base class runs first, then the reactions that keep the dependent properties and
            // the mode in step with each change.
            base.OnPropertyChanged(e);

            if (e.Property == SiCMediaPlayer.MediaPlayerModeProperty)
            {
                // A mode change affects the header, whether an item is missing, and whether
                // navigation buttons appear.
                this.InvalidateHeader();
                this.CoerceValue(SiCMediaPlayer.HasNoMediaItemProperty);
                this.CoerceValue(SiCMediaPlayer.HasNavigationButtonProperty);
            }
            else if (e.Property == SiCMediaPlayer.IsVideoProperty)
            {
                // ImageSource is null for videos, so a change of IsVideo has to recompute it.
                this.CoerceValue(SiCMediaPlayer.ImageSourceProperty);
            }
            else if (e.Property == SiCMediaPlayer.SourceProperty)
            {
                this.InvalidateHeader();

                // A new video source is paused on its first frame, so the element shows a still
                // image right away.
                if (this.CurrentGUIMediaPlayerType == SiEGUIMediaPlayerType.Video)
                {
                    this.ShowFirstFrame();
                }

                this.CoerceValue(SiCMediaPlayer.ImageSourceProperty);
                this.CoerceValue(SiCMediaPlayer.HasNoMediaItemProperty);
            }
            else if (e.Property == SiCMediaPlayer.CurrentGUIMediaPlayerTypeProperty
                || e.Property == SiCMediaPlayer.CanPlayProperty
                || e.Property == SiCMediaPlayer.CanRecordProperty
                || e.Property == SiCMediaPlayer.CanSnapshotProperty)
            {
                // Derives the mode from type and capabilities: Picture gives Photo if CanSnapshot,
                // else View. Video and Panorama give their capture mode if CanRecord, else View.
                // Audio, Unknown and Ignore leave the mode unchanged.
                if (this.CurrentGUIMediaPlayerType == SiEGUIMediaPlayerType.Picture)
                {
                    if (this.CanSnapshot)
                    {
                        // Since CanStateChanged keeps CanSnapshot equal to CanRecord, a Picture
                        // item in the capture state ends up in Photo mode.
                        this.MediaPlayerMode = SiEMediaPlayerModes.Photo;
                    }
                    else
                    {
                        this.MediaPlayerMode = SiEMediaPlayerModes.View;
                    }
                }
                else if (this.CurrentGUIMediaPlayerType == SiEGUIMediaPlayerType.Video)
                {
                    if (this.CanRecord)
                    {
                        this.MediaPlayerMode = SiEMediaPlayerModes.Video;
                    }
                    else
                    {
                        this.MediaPlayerMode = SiEMediaPlayerModes.View;
                    }
                }
                else if (this.CurrentGUIMediaPlayerType == SiEGUIMediaPlayerType.Panorama)
                {
                    if (this.CanRecord)
                    {
                        this.MediaPlayerMode = SiEMediaPlayerModes.Panorama;
                    }
                    else
                    {
                        this.MediaPlayerMode = SiEMediaPlayerModes.View;
                    }
                }

                // IsVideo is recomputed from the type, because its coercion ignores the set value.
                this.CoerceValue(SiCMediaPlayer.IsVideoProperty);
            }
            else if (e.Property == SiCMediaPlayer.IsRecordingProperty)
            {
                // Starting a recording resets the time to zero and starts the one-second timer.
                // Ending it drops the timer, and RecordingTime keeps its last value.
                if (this.IsRecording)
                {
                    this.RestartRecordTimer();
                }
                else
                {
                    this.StopRecordTimer();
                }

                CommandManager.InvalidateRequerySuggested();

                this.InvalidateHeader();
            }
            else if (e.Property == SiCMediaPlayer.HasNoMediaItemProperty || e.Property == SiCMediaPlayer.MediaCountProperty)
            {
                // Both inputs of the HasNavigationButton coercion can change here.
                this.CoerceValue(SiCMediaPlayer.HasNavigationButtonProperty);
            }
            else if (e.Property == VisibilityProperty)
            {
                // Hiding the control stops any recording or playback and disables play. Showing it
                // again does not restore CanPlay.
                if (this.Visibility != Visibility.Visible)
                {
                    this.DoMediaStop();
                    this.CanPlay = false;
                }
            }

            // These properties feed CanExecute conditions, so any change triggers a requery. This
            // check runs in addition to the branches above.
            if (e.Property == SiCMediaPlayer.MediaCountProperty
                || e.Property == SiCMediaPlayer.MediaIndexProperty
                || e.Property == SiCMediaPlayer.IsActivateCaptureModeEnabledProperty
                || e.Property == SiCMediaPlayer.IsActivateViewModeEnabledProperty
                || e.Property == IsEnabledProperty)
            {
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Will called when a Command should be checked about the can execute.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        private static void CommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Static handler used by every class binding; it forwards to the instance for a
            // SiCMediaPlayer sender.
            var mediaPlayer = sender as SiCMediaPlayer;
            if (mediaPlayer != null)
            {
                mediaPlayer.CommandCanExecute(args);
            }
        }

        private void CommandCanExecute(CanExecuteRoutedEventArgs args)
        {
            // A disabled control can execute no command at all, whatever the other flags say.
            if (this.IsEnabled == false)
            {
                args.CanExecute = false;
                return;
            }

            if (args.Command == MediaCommands.Record || args.Command == SnapshotCommand)
            {
                // Record and Snapshot share one condition: capture state, not recording, capture
                // enabled, and auto start off. In auto-start mode the public Record, Snapshot and
                // Toggle methods take over.
                args.CanExecute = this.CanRecord && this.IsRecording == false && this.IsActivateCaptureModeEnabled == true && !UseAutoStart;
            }
            else if (args.Command == MediaCommands.Stop)
            {
                // For example, CanStop true, IsRecording false, IsAutoRecording true and
                // UseAutoStart false gives true. With UseAutoStart on the result is always false.
                args.CanExecute = ((this.CanStop == true && this.IsRecording == true) || IsAutoRecording) && !UseAutoStart;
            }
            else if (args.Command == ApplicationCommands.Delete)
            {
                args.CanExecute = this.CanDelete == true;
            }
            else if (args.Command == SiCMediaPlayer.ActivateViewMode)
            {
                args.CanExecute = this.IsRecording == false;
            }
            else if (args.Command == SiCMediaPlayer.ActivatePhotoMode)
            {
                // Switching to a capture mode is blocked while the media element is playing. Photo
                // and Panorama mode are also blocked while recording, and Panorama needs
                // UsePanorama.
                args.CanExecute = this.MediaItem != null && !this.MediaItem.IsPlaying  && this.IsRecording == false;
            }
            else if (args.Command == SiCMediaPlayer.ActivatePanoramaMode)
            {
                args.CanExecute = this.MediaItem != null && !this.MediaItem.IsPlaying && this.IsRecording == false && this.UsePanorama == true;
            }
            else if (args.Command == SiCMediaPlayer.ActivateVideoMode)
            {
                args.CanExecute = this.MediaItem != null && !this.MediaItem.IsPlaying;
            }
            else if (args.Command == SiCMediaPlayer.NextMediaItem)
            {
                // Navigation needs at least two items and no capture or recording. A paused item
                // (IsPausing) allows it even while the element still reports IsPlaying.
                args.CanExecute = this.MediaCount > 1 
                    && this.MediaItem != null 
                    && (!this.MediaItem.IsPlaying || this.MediaItem.IsPausing)
                    && !CanRecord
                    && !IsRecording;
            }
            else if (args.Command == SiCMediaPlayer.PreviousMediaItem)
            {
                args.CanExecute = this.MediaCount > 1 
                    && this.MediaItem != null 
                    && (!this.MediaItem.IsPlaying || this.MediaItem.IsPausing)
                    && !CanRecord
                    && !IsRecording;
            }
            else if (args.Command == SiCMediaPlayer.ActivateAcqOverviewMode)
            {
                args.CanExecute = true;
            }

            // Each query also refreshes the culture and the record button text, so both follow
            // state and language changes whenever WPF queries the commands.
            UpdateCurrentCulture();
            UpdateVideoRecordButtonText();
        }

        /// <summary>
        /// Will called when a Command should be executed.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        private static void CommandExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            // Static handler used by every class binding; it forwards only the command to the
            // instance method, which the public methods also call directly.
            var mediaPlayer = sender as SiCMediaPlayer;
            if (mediaPlayer != null)
            {
                mediaPlayer.CommandExecuted(args.Command);
            }
        }

        private void CommandExecuted(ICommand command)
        {
            if (command == MediaCommands.Record)
            {
                // Without auto start, Record sets IsRecording, which starts the timer and updates
                // the header. With auto start it only marks auto recording and hides the
                // auto-start text. In both cases the host gets Record with the type of the current
                // mode.
                if (!UseAutoStart)
                {
                    ShowRecording();
                }
                else
                {
                    SetCurrentValue(IsAutoRecordingProperty, true);
                    SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Collapsed);
                }

                if (this.PostAction != null)
                {
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.Record, this.CurrentGUIMediaPlayerTarget, ConvertMediaModeToMediaType(), this.ID);
                }
            }

            else if (command == MediaCommands.Stop)
            {
                // Stops recording or playback first. In auto-start mode the hint text comes back
                // and auto recording ends, then the host is told to stop.
                DoMediaStop();
                if (UseAutoStart)
                {
                    SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Visible);
                    SetCurrentValue(IsAutoRecordingProperty, false);
                }

                if (this.PostAction != null)
                {
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.Stop, this.CurrentGUIMediaPlayerTarget, ConvertMediaModeToMediaType(), this.ID);
                }
            }
            else if (command == SiCMediaPlayer.ActivateViewMode)
            {
                if (UseGUILogic)
                {
                    // With GUI logic, the View command enables the control, hides the hint,
                    // rebuilds the file list showing its last entry, and only then sets the mode
                    // to View.
                    SetCurrentValue(IsEnabledProperty, true);
                    SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Collapsed);
                    SetupView();
                    MediaPlayerMode = SiEMediaPlayerModes.View;
                }

                // The host is told about the View switch only while the media element is not
                // playing.
                if (this.PostAction != null && !MediaItem.IsPlaying && !MediaItem.IsPlaying)
                {
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.ActivateViewMode, this.CurrentGUIMediaPlayerTarget, SiEMediaType.NONE, this.ID);
                }
            }
            else if (command == SiCMediaPlayer.ActivatePhotoMode)
            {
                if (this.PostAction != null && !IsRecording)
                {
                    // The capture mode is requested from the host only while not recording. The
                    // same rule applies to the Panorama and Video commands below.
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.ActivateCaptureMode, this.CurrentGUIMediaPlayerTarget, SiEMediaType.IMAGE, this.ID);
                }

                if (UseGUILogic)
                {
                    // Photo mode allows delete and record but no play, pause or stop. Setting
                    // CanRecord true also sets CanSnapshot and rewinds the element through
                    // CanStateChanged.
                    CanDelete = true;
                    CanPause = false;
                    CanPlay = false;
                    CanRecord = true;
                    CanStop = false;

                    MediaType = SiEMediaType.IMAGE;
                    MediaPlayerMode = SiEMediaPlayerModes.Photo;
                    if (UseAutoStart)
                    {
                        // In auto-start mode a snapshot is requested as soon as Photo mode is
                        // entered, and the auto-start hint is shown.
                        PostAction(SiEGUIMediaPlayerAction.Snapshot, CurrentGUIMediaPlayerTarget, SiEMediaType.IMAGE, ID);
                        SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Visible);
                        SetCurrentValue(IsAutoRecordingProperty, false);
                    }
                }
            }
            else if (command == SiCMediaPlayer.ActivatePanoramaMode)
            {
                if (this.PostAction != null && !IsRecording)
                {
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.ActivateCaptureMode, this.CurrentGUIMediaPlayerTarget, SiEMediaType.PANORAMA, this.ID);
                }

                if (UseGUILogic)
                {
                    // Panorama mode differs from Photo mode by allowing Stop, because a panorama
                    // capture is started and ended like a recording.
                    CanDelete = true;
                    CanPause = false;
                    CanPlay = false;
                    CanRecord = true;
                    CanStop = true;

                    MediaType = SiEMediaType.IMAGE;
                    MediaPlayerMode = SiEMediaPlayerModes.Panorama;
                    if (UseAutoStart)
                    {
                        // In auto-start mode Panorama and Video mode request Record on entry,
                        // where Photo mode requests Snapshot.
                        this.PostAction(SiEGUIMediaPlayerAction.Record, this.CurrentGUIMediaPlayerTarget, SiEMediaType.PANORAMA, this.ID);
                        SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Visible);
                        SetCurrentValue(IsAutoRecordingProperty, false);
                    }
                }
            }
            else if (command == ActivateVideoMode)
            {
                if (this.PostAction != null && !IsRecording)
                {
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.ActivateCaptureMode, this.CurrentGUIMediaPlayerTarget, SiEMediaType.VIDEO, this.ID);
                }

                if (UseGUILogic)
                {
                    CanDelete = true;
                    // Video mode is the only capture mode that allows pausing.
                    CanPause = true;
                    CanPlay = false;
                    CanRecord = true;
                    CanStop = true;

                    MediaType = SiEMediaType.VIDEO;
                    MediaPlayerMode = SiEMediaPlayerModes.Video;
                    if (UseAutoStart)
                    {
                        PostAction(SiEGUIMediaPlayerAction.Record, CurrentGUIMediaPlayerTarget, SiEMediaType.VIDEO, ID);
                        SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Visible);
                        SetCurrentValue(IsAutoRecordingProperty, false);
                    }
                }
            }
            else if (command == NextMediaItem)
            {
                if (UseGUILogic)
                {
                    if (_fileList != null)
                    {
                        // Next wraps at the end: with 3 files, index 0 goes to 1, 1 to 2, and 2
                        // back to 0.
                        if (this.MediaIndex < this._fileList.Count - 1)
                        {
                            this.MediaIndex++;
                        }
                        else
                        {
                            this.MediaIndex = 0;
                        }
                    }

                    ShowMedia();
                }

                if (this.PostAction != null)
                {
                    //hier muss gestoppt werden da der Clock der MediaItem neu gesetzt wird!
                    DoMediaStop();
                    // With GUI logic the new item is already shown when the host receives
                    // NextMediaItem.
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.NextMediaItem, this.CurrentGUIMediaPlayerTarget, SiEMediaType.NONE, this.ID);
                }
            }
            else if (command == PreviousMediaItem)
            {
                if (UseGUILogic)
                {
                    if (_fileList != null)
                    {
                        // Previous wraps at the start: with 3 files, index 0 goes to 2.
                        if (this.MediaIndex > 0)
                        {
                            this.MediaIndex--;
                        }
                        else
                        {
                            this.MediaIndex = (uint)_fileList.Count - 1;
                        }
                    }

                    ShowMedia();
                }

                if (this.PostAction != null)
                {
                    //hier muss gestoppt werden da der Clock der MediaItem neu gesetzt wird!
                    DoMediaStop();
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.PreviousMediaItem, this.CurrentGUIMediaPlayerTarget, SiEMediaType.NONE, this.ID);
                }
            }
            else if (command == SnapshotCommand)
            {
                if (!UseAutoStart)
                {
                    // Without auto start the flash is shown at once. With auto start only the auto
                    // flags are reset and the hint shown; the host receives Snapshot in both
                    // cases.
                    ShowFlash();
                }
                else
                {
                    SetCurrentValue(IsAutoRecordingProperty, false);
                    SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Visible);
                }

                if (this.PostAction != null)
                {
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.Snapshot, this.CurrentGUIMediaPlayerTarget, SiEMediaType.NONE, this.ID);
                }
            }
            else if (command == ApplicationCommands.Delete)
            {
                // A playing item is paused before the confirmation question, and Delete then stops
                // and closes it if the user answers Yes.
                if (this.MediaElement != null)
                {
                    if (this.MediaElement.IsPlaying)
                    {
                        this.Pause();
                    }
                }

                this.Delete();
            }
            else if (command == SiCMediaPlayer.ActivateAcqOverviewMode)
            {
                // With GUI logic, leaving for the overview clears every capability and the hint,
                // stops and reports a running recording, stops playback, and clears the source and
                // type.
                if (UseGUILogic)
                {
                    CanDelete = false;
                    CanPause = false;
                    CanPlay = false;
                    CanRecord = false;
                    CanStop = false;
                    SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Collapsed);

                    if (IsRecording)
                    {
                        DoMediaStop();

                        if (PostAction != null)
                        {
                            PostAction(SiEGUIMediaPlayerAction.Stop, CurrentGUIMediaPlayerTarget, ConvertMediaModeToMediaType(), ID);
                        }
                    }

                    if (this.MediaElement != null)
                    {
                        if (this.MediaElement.IsPlaying || this.MediaElement.IsPausing)
                        {
                            this.MediaElement.Stop();
                        }
                    }

                    this.Source = null;
                    this.CurrentGUIMediaPlayerType = SiEGUIMediaPlayerType.Unknown;
                    this.SetCurrentValue(PanoramaSourceProperty, DependencyProperty.UnsetValue);
                }

                // Runs with or without GUI logic. Setting the mode to Overview runs the mode
                // callback, which clears Source, PanoramaSource and the status bar.
                this.MediaType = SiEMediaType.NONE;
                this.MediaPlayerMode = SiEMediaPlayerModes.Overview;

                if (this.PostAction != null)
                {
                    // Overview is reported as ActivateCaptureMode with media type NONE.
                    this.PostAction.Invoke(SiEGUIMediaPlayerAction.ActivateCaptureMode, this.CurrentGUIMediaPlayerTarget, SiEMediaType.NONE, this.ID);
                }
            }
        }

        /// <summary>
        /// Zeige eine "Blitz" Animation für den Snapshot an.
        /// </summary>
        private void ShowFlash()
        {
            // The border is made visible and its opacity is faded from the current value to 0 over
            // 500 ms.
            this.SnapshotBorder.Visibility = Visibility.Visible;

            /// Create a storyboard to contain the animation. 
            var fadeInAnimationStoryboard = new Storyboard { FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop };
            // FillBehavior.Stop returns the opacity to its base value when the animation ends, so
            // the next flash starts from the same value. Completed then collapses the border.
            fadeInAnimationStoryboard.Completed += new EventHandler(fadeInAnimationStoryboard_Completed);

            /// Create a DoubleAnimation to fade the rect out.
            var fadeInAnimation = new DoubleAnimation(
                this.SnapshotBorder.Opacity,
                0,
                new Duration(TimeSpan.FromMilliseconds(SnapshotAnimationDuration)));

            Storyboard.SetTarget(fadeInAnimation, this.SnapshotBorder);
            Storyboard.SetTargetProperty(
                fadeInAnimation,
                new PropertyPath(OpacityProperty));

            fadeInAnimationStoryboard.Children.Add(fadeInAnimation);
            fadeInAnimationStoryboard.Begin();
        }

        /// <summary>
        /// Punkt wird in der Timeline angezeigt solange der Video aufgenommen wird.
        /// </summary>
        private void ShowRecording()
        {
            // Setting IsRecording is enough, because OnPropertyChanged starts the timer, requeries
            // the commands and refreshes the header.
            this.IsRecording = true;
        }

        /// <summary>
        /// Maps the capture modes to media types; View and Overview give NONE.
        /// </summary>
        private SiEMediaType ConvertMediaModeToMediaType()
        {
            var mediaType = SiEMediaType.NONE;
            switch (this.MediaPlayerMode)
            {
                case SiEMediaPlayerModes.Panorama:
                    mediaType = SiEMediaType.PANORAMA;
                    break;
                case SiEMediaPlayerModes.Video:
                    mediaType = SiEMediaType.VIDEO;
                    break;
                case SiEMediaPlayerModes.Photo:
                    mediaType = SiEMediaType.IMAGE;
                    break;
                case SiEMediaPlayerModes.View:
                    break;
                case SiEMediaPlayerModes.Overview:
                    break;
            }
            return mediaType;
        }

        /// <summary>
        /// Stelllt die Elemente für die View entsprechend ein, wenn der Ansichtsmodus gesetzt wird.
        /// </summary>
        private void SetupView()
        {
            // Capabilities are cleared before the list is rebuilt, so the control is in browse
            // state even when no source exists.
            this.IsVideo = false;
            this.CanPlay = false;
            this.CanDelete = false;
            this.CanRecord = false;

            // When MediaSources is empty, the previous _fileList and MediaIndex are kept and
            // nothing is shown.
            if (MediaSources.Count > 0)
            {
                _fileList = new List<SiCMediaFile>();

                foreach (KeyValuePair<Uri, SiEMediaType> pair in MediaSources)
                {
                    // Sources whose local file no longer exists are skipped, so MediaCount can be
                    // lower than MediaSources.Count.
                    if (File.Exists(pair.Key.LocalPath))
                    {
                        _fileList.Add(new SiCMediaFile(pair.Key, pair.Value));
                    }
                }

                // Browsing starts at the last entry. For example, 5 existing files give index 4,
                // shown as "5/5".
                MediaIndex = (uint)this._fileList.Count - 1;
                ShowMedia();
            }
        }

        private void ShowMedia()
        {
            // The count is taken from the list first. When MediaIndex is outside the list, only
            // the capability flags and the layout below change.
            MediaCount = (uint)_fileList.Count;
            if (MediaIndex < _fileList.Count)
            {
                if (MediaIndex < 0)
                {
                    MediaIndex = 0;
                }

                // Source is cleared before the type changes, and the new path is set at the end.
                // Setting it again therefore counts as a change even when the new item has the
                // same path as the old one.
                base.SetCurrentValue(SourceProperty, null);

                // Setting the type runs its callback and the OnPropertyChanged branch that derives
                // the mode and IsVideo.
                CurrentGUIMediaPlayerType = _fileList[(int)MediaIndex]._type.ConvertToSiEMediaPlayerType();
                switch (CurrentGUIMediaPlayerType)
                {
                    case SiEGUIMediaPlayerType.Picture:
                        SetCurrentValue(SiCMediaPlayer.PanoramaSourceProperty, DependencyProperty.UnsetValue);
                        IsVideo = false;
                        CanPlay = false;
                        break;
                    case SiEGUIMediaPlayerType.Audio:
                        SetCurrentValue(SiCMediaPlayer.PanoramaSourceProperty, DependencyProperty.UnsetValue);
                        IsVideo = false;
                        CanPlay = true;
                        break;
                    case SiEGUIMediaPlayerType.Video:
                        SetCurrentValue(SiCMediaPlayer.PanoramaSourceProperty, DependencyProperty.UnsetValue);
                        IsVideo = true;
                        CanPlay = true;
                        break;
                    case SiEGUIMediaPlayerType.Panorama:
                        // Only panoramas keep a PanoramaSource, which is the item's own path.
                        SetCurrentValue(PanoramaSourceProperty, _fileList[(int)MediaIndex]._path);
                        IsVideo = false;
                        CanPlay = false;
                        break;
                    case SiEGUIMediaPlayerType.Ignore:
                        break;
                }

                SetCurrentValue(SourceProperty, _fileList[(int)MediaIndex]._path);
            }

            // After any item switch the control is in browse state: delete on, record off,
            // followed by a layout refresh.
            CanDelete = true;
            CanRecord = false;

            CurrentGUIMediaPlayerTypePropertyChanged();
        }

        private void fadeInAnimationStoryboard_Completed(object sender, EventArgs e)
        {
            // Hides the flash border once the fade has ended.
            this.SnapshotBorder.Visibility = Visibility.Collapsed;
        }

        private void SiCMediaPlayer_Unloaded(object sender, RoutedEventArgs e)
        {
            // The media is stopped on unload only when the control is not visible.
            if (this.Visibility != Visibility.Visible)
            {
                this.DoMediaStop();
            }

            if (Application.Current.MainWindow != null)
            {
                // Removes the same handler that Loaded added. Removing a newly created delegate
                // works because delegates for the same method and target compare equal.
                Application.Current.MainWindow.MouseMove -= new MouseEventHandler(MainWindow_MouseMove);
            }

            this.MediaSlider.PreviewMouseDown -= MediaSlider_PreviewMouseDown;
            this.MediaSlider.PreviewMouseUp -= MediaSlider_PreviewMouseUp;

            this.MediaItem.PlayExecuted -= MediaItem_PlayExecuted;
            this.MediaItem.PauseExecuted -= MediaItem_PauseExecuted;
            this.MediaItem.StopExecuted -= MediaItem_StopExecuted;

            // Unregisters from the shared player manager, matching the registration made in
            // Loaded.
            SiCMediaPlayerManager.Instance.UnregisterMediaPlayer(this);
        }

        private void SiCMediaPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current.MainWindow != null)
            {
                // Mouse moves are watched on the whole main window, so the hover state also clears
                // when the pointer leaves this control.
                Application.Current.MainWindow.MouseMove += new MouseEventHandler(MainWindow_MouseMove);
            }

            this.MediaSlider.PreviewMouseDown += MediaSlider_PreviewMouseDown;
            this.MediaSlider.PreviewMouseUp += MediaSlider_PreviewMouseUp;

            this.MediaItem.PlayExecuted += MediaItem_PlayExecuted;
            this.MediaItem.PauseExecuted += MediaItem_PauseExecuted;
            this.MediaItem.StopExecuted += MediaItem_StopExecuted;

            // Registers with the shared player manager only once the control is loaded.
            SiCMediaPlayerManager.Instance.RegisterMediaPlayer(this);
        }

        private void MediaItem_PlayExecuted(object sender, EventArgs e)
        {
            // Reports Play to the host unless a stop run by DoMediaStop is in progress.
            if (this.PostInformation != null && !this.lockPostMessage)
            {
                this.PostInformation(SiEGUIMediaPlayerAction.Play, CurrentGUIMediaPlayerTarget, this.ID);
            }
        }

        private void MediaItem_PauseExecuted(object sender, EventArgs e)
        {
            // Reports Pause to the host unless lockPostMessage is set.
            if (this.PostInformation != null && !this.lockPostMessage)
            {
                this.PostInformation(SiEGUIMediaPlayerAction.Pause, CurrentGUIMediaPlayerTarget, this.ID);
            }
        }

        private void MediaItem_StopExecuted(object sender, EventArgs e)
        {
            // Reports Stop to the host. Stops started by DoMediaStop are not reported, because
            // lockPostMessage is set around them.
            if (this.PostInformation != null && !this.lockPostMessage)
            {
                this.PostInformation(SiEGUIMediaPlayerAction.Stop, CurrentGUIMediaPlayerTarget, this.ID);
            }
        }

        private void MediaSlider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Playback resumes only if the matching mouse-down paused it, and the flag is cleared
            // first so later slider clicks start from a clean state.
            if (this.pausingFromSlider)
            {
                this.pausingFromSlider = false;
                MediaItem.Play();
            }
        }

        private void MediaSlider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pausing during a slider drag lets the position change without playback running.
            if (this.MediaItem.IsPlaying == true)
            {
                this.pausingFromSlider = true;
                MediaItem.Pause();
            }
        }

        private void MainWindow_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is relative to this control. The active area leaves 5 px left and
            // right, 50 px at the top and 80 px at the bottom. For example, on a 400×300 control,
            // X 5 to 395 and Y 50 to 220 count as over the item.
            Point position = Mouse.GetPosition(this);

            if (position.X >= 5 && position.Y >= 50 && position.X <= this.ActualWidth - 5 && position.Y <= this.ActualHeight - 80)
            {
                this.IsMouseOverMediaItem = true;
            }
            else
            {
                this.IsMouseOverMediaItem = false;
            }
        }

        private void RestartRecordTimer()
        {
            // The timer is created once and reused. A later call only stops and restarts it, which
            // restarts its one-second interval.
            if (this._RecordDispatcherTimer == null)
            {
                this._RecordDispatcherTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, RecordTime), DispatcherPriority.Send, new EventHandler(this.RecordTimer_Tick), this.Dispatcher);
            }
            else
            {
                this._RecordDispatcherTimer.Stop();
            }

            this._RecordDispatcherTimer.Start();
            // The time is reset to zero after the start, so the first tick shows one second.
            this.RecordingTime = new DateTime(0);
        }

        private void StopRecordTimer()
        {
            if (this._RecordDispatcherTimer != null)
            {
                // The timer is stopped, its handler removed and the reference dropped, so the next
                // recording creates a new timer.
                this._RecordDispatcherTimer.Stop();
                this._RecordDispatcherTimer.Tick -= new EventHandler(this.RecordTimer_Tick);
                this._RecordDispatcherTimer = null;
            }
        }

        private bool IsRecordTimerEnabled()
        {
            // Returns false when no timer exists.
            var isEnabled = false;
            if (this._RecordDispatcherTimer != null)
            {
                isEnabled = this._RecordDispatcherTimer.IsEnabled;
            }

            return isEnabled;
        }

        private void RecordTimer_Tick(object sender, EventArgs args)
        {
            // Adds one second per tick, matching the 1000 ms interval.
            this.RecordingTime = this.RecordingTime.AddSeconds(1);
        }

        private void StartSnapshotPreviewTimer()
        {
            // Reused like the record timer. A second snapshot during a preview restarts the full
            // 800 ms.
            if (this._SnapshotPreviewDispatcherTimer == null)
            {
                this._SnapshotPreviewDispatcherTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, SnapshotPreviewTime), DispatcherPriority.Send, new EventHandler(this.SnapshotPreviewTimer_Tick), this.Dispatcher);
            }
            else
            {
                this._SnapshotPreviewDispatcherTimer.Stop();
            }

            this._SnapshotPreviewDispatcherTimer.Start();
        }

        private void StopSnapshotPreviewTimer()
        {
            if (this._SnapshotPreviewDispatcherTimer != null)
            {
                this._SnapshotPreviewDispatcherTimer.Stop();
                this._SnapshotPreviewDispatcherTimer.Tick -= new EventHandler(this.SnapshotPreviewTimer_Tick);
                this._SnapshotPreviewDispatcherTimer = null;
            }

            // Ending the preview clears the flag before the mode returns to Photo, so the Photo
            // callback sets the status bar as usual.
            _isSnapShotPreviewActive = false;

            this.PictureItem.Visibility = Visibility.Collapsed;
            this.SetCurrentValue(MediaPlayerModeProperty, SiEMediaPlayerModes.Photo);
        }

        private void SnapshotPreviewTimer_Tick(object sender, EventArgs args)
        {
            // Clears the previewed source first, then ends the preview, so the timer fires only
            // once.
            base.SetCurrentValue(SourceProperty, null);

            StopSnapshotPreviewTimer();
        }

        /// <summary>
        /// Erstelle eine Aufnahme (Photo / Panorama ...)
        /// </summary>
        public void Snapshot()
        {
            // Follows the Snapshot command's CanExecute condition but does not check IsEnabled or
            // IsActivateCaptureModeEnabled, because it calls the handler directly.
            if (this.CanRecord && this.IsRecording == false && (UseAutoStart == false))
            {
                this.CommandExecuted(SnapshotCommand);
            }

            if (UseAutoStart)
            {
                // In auto-start mode only the flash is shown here; no Snapshot action is posted by
                // this method.
                ShowFlash();
            }

            if (UseGUILogic)
            {
                // With GUI logic, the captured picture is previewed in View mode. The flag is set
                // before the mode changes so the View callback keeps the status bar, and the timer
                // returns the mode to Photo after 800 ms.
                StartSnapshotPreviewTimer();
                _isSnapShotPreviewActive = true;
                PictureItem.Visibility = Visibility.Visible;
                SetCurrentValue(MediaPlayerModeProperty, SiEMediaPlayerModes.View);
            }
        }

        /// <summary>
        /// start recording
        /// </summary>
        public void Record()
        {
            if (this.CanRecord && !this.IsRecording && (UseAutoStart == false))
            {
                // Follows the Record command's condition without checking IsEnabled or
                // IsActivateCaptureModeEnabled.
                this.CommandExecuted(MediaCommands.Record);
            }

            if (UseAutoStart)
            {
                // In auto-start mode the hint is hidden and IsRecording set, which starts the
                // recording timer, without posting Record to the host.
                SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Collapsed);
                ShowRecording();
            }
        }

        /// <summary>
        /// stop recording / playing
        /// </summary>
        public void Stop()
        {
            // Without CanStop nothing happens, neither for recording nor for playback.
            if (CanStop)
            {
                if (this.IsRecording)
                {
                    // A recording is ended through the Stop command, which also tells the host.
                    // Playback is then stopped directly on the media element.
                    this.CommandExecuted(MediaCommands.Stop);
                }

                if (MediaItem.IsPlaying || MediaItem.IsPausing)
                {
                    MediaItem.Stop();
                }
            }
        }

        /// <summary>
        /// Toggle Mode / Record / Stop
        /// </summary>
        public void Toggle()
        {
            // Photo mode always takes a snapshot. Video and Panorama mode switch between recording
            // and stopping. View and Overview do nothing.
            switch (this.MediaPlayerMode)
            {
                case SiEMediaPlayerModes.Photo:
                    // The command handler is called without any CanExecute check. In auto-start
                    // mode it skips the flash, so the flash is shown below.
                    this.CommandExecuted(SnapshotCommand);

                    if (UseAutoStart)
                    {
                        ShowFlash();
                    }

                    break;
                case SiEMediaPlayerModes.Video:
                case SiEMediaPlayerModes.Panorama:
                    // A running recording is stopped first. Otherwise a recording is started if
                    // the capture state allows it.
                    if (this.CanStop && this.IsRecording)
                    {
                        this.CommandExecuted(MediaCommands.Stop);
                    }
                    else if (this.CanRecord && this.IsRecording == false)
                    {
                        this.CommandExecuted(MediaCommands.Record);

                        if (UseAutoStart)
                        {
                            SetCurrentValue(AutoStartTextVisibilityProperty, Visibility.Collapsed);
                            // In auto-start mode the Record command only marks auto recording, so
                            // IsRecording is set here to start the recording timer.
                            ShowRecording();
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Stoppt die Aufnahme / das Video
        /// </summary>
        private void DoMediaStop()
        {
            // Recording takes precedence: when recording, only IsRecording is cleared, which stops
            // the timer through OnPropertyChanged, and playback is left unchanged.
            if (IsRecording)
            {
                IsRecording = false;
            }
            else if (MediaItem.IsPlaying || MediaItem.IsPausing)
            {
                // Raised around Stop so the StopExecuted handler does not report this stop to the
                // host.
                lockPostMessage = true;
                MediaItem.Stop();
                lockPostMessage = false;
            }
        }

        /// <summary>
        /// start playing
        /// </summary>
        public void Play()
        {
            this.MediaItem.Play();

            // Mode switches and navigation depend on whether the media element is playing, so the
            // commands are queried again.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// pause recording / playing
        /// </summary>
        public void Pause()
        {
            this.MediaItem.Pause();

            // Pausing can allow navigation again, so the commands are queried again.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// not supported
        /// </summary>
        public void Rewind()
        {
            // Always throws NotSupportedException, so callers must not rely on rewinding.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// not supported
        /// </summary>
        public void Forward()
        {
            // Always throws NotSupportedException, so callers must not rely on stepping forward.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// not supported
        /// </summary>
        public void FastRewind()
        {
            // Always throws NotSupportedException, so callers must not rely on fast rewind.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// not supported
        /// </summary>
        public void FastForward()
        {
            // Always throws NotSupportedException, so callers must not rely on fast forward.
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
