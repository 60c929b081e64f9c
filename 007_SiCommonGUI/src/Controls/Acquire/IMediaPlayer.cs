/*
 * Declares the vocabulary shared by media player controls: which kind of player is shown, which
 * actions it reports, which capture modes exist, and the SiIMediaPlayer contract a player exposes.
 * A player holds capability flags and its position in a list of media sources, and it accepts
 * playback calls. It reports actions outward through two delegate properties rather than events.
 */
using VelleVan.Consts;
using FenraNo.Collections;
using System;
using System.Windows;

namespace SiCommonGUI.Controls.Acquire
{
    /// <summary>
    /// The values are explicit, so the numbers stay fixed even if members are reordered in the
    /// source.
    /// </summary>
    public enum SiEGUIMediaPlayerType : int
    {
        Ignore = 0,
        Picture = 1,
        Audio = 2,
        Video = 3,
        Panorama = 4,
        Unknown = 5
    }

    /// <summary>
    /// Numbered 0 to 16 and sent as the first argument of PostAction and PostInformation. Append
    /// new actions rather than insert them.
    /// </summary>
    public enum SiEGUIMediaPlayerAction : int
    {
        Record = 0,
        Play = 1,
        Pause = 2,
        Stop = 3,
        Delete = 4,
        Close = 5,
        Snapshot = 6,
        Panorama = 7,
        ActivateViewMode = 8,
        ActivateCaptureMode = 9,
        NextMediaItem = 10,
        PreviousMediaItem = 11,
        ActivateAutoStart = 12,
        DeactivateAutoStart = 13,
        Export = 14,
        InterruptAutoRecord = 15,
        RemoveInterruptAutoRecord = 16
    }

    /// <summary>
    /// No values are given, so Photo is 0 through Overview at 4, and inserting a member renumbers
    /// every member after it.
    /// </summary>
    public enum SiEMediaPlayerModes : int 
    { 
        Photo, 
        Panorama,
        Video,
        View,
        Overview
    }

    public interface SiIMediaPlayer
    {
        #region Media

        #region Properties

        bool CanPlay { get; set; }

        bool CanPause { get; set; }

        bool CanRecord { get; set; }

        bool CanDelete { get; set; }

        bool CanStop { get; set; }

        bool IsActivateCaptureModeEnabled { get; set; }

        bool IsActivateViewModeEnabled { get; set; }

        /// <summary>
        /// MediaIndex and MediaCount are unsigned, so neither can be negative.
        /// </summary>
        uint MediaIndex { get; set; }

        uint MediaCount { get; set; }

        SiEMediaType MediaType { get; set; }

        #endregion Properties

        #region Methods

        void Record();

        void Play();

        void Stop();

        void Pause();

        void Rewind();

        void Forward();

        void FastRewind();

        void FastForward();

        void Toggle();

        #endregion Methods

        #endregion Media

        #region Player

        #region Properties

        bool IsEnabled { get; set; }

        Visibility Visibility { get; set; }

        SiEGUIMediaPlayerTarget CurrentGUIMediaPlayerTarget { get; }

        SiEGUIMediaPlayerType CurrentGUIMediaPlayerType { get; set; }

        Uri Source { get; set; }

        SiCListDictionary<Uri, SiEMediaType> MediaSources { get; set; }

        string ID { get; set; }

        #endregion Properties

        #endregion Player

        #region Events

        /// <summary>
        /// This is a single settable delegate, not an event, so assigning with = replaces whatever
        /// listener was set before. It receives the action, the target, the media type and a
        /// string.
        /// </summary>
        Action<SiEGUIMediaPlayerAction, SiEGUIMediaPlayerTarget, SiEMediaType, string> PostAction { get; set; }

        /// <summary>
        /// This has the same shape as PostAction, minus the media type argument.
        /// </summary>
        Action<SiEGUIMediaPlayerAction, SiEGUIMediaPlayerTarget, string> PostInformation { get; set; }

        #endregion Events
    }
}
