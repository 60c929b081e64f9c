/*
 * Keeps one shared manager that links media-player controls to the messaging layer in both
 * directions. Players register themselves and are given two callbacks, PostAction and
 * PostInformation, which turn their user actions into outgoing WFA media player messages. Incoming
 * GUI media player messages reach OnMessageGuiMediaPlayer, which is subscribed when the instance
 * is first built through Instance or InitInstance. That handler picks a player by target and ID,
 * may create or remove a crystal-layer player, and then applies media sources, the source path,
 * flags and finally a requested action. All state lives in the static instance and its player
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.Acquire;

namespace SiCommonGUI.Managers
{
    using Controls.Acquire;
    using Controls.CrystalLayer;

    public class SiCMediaPlayerManager
    {
        /// <summary>
        /// Built once by InitInstance and never set back to null here, so Unregister leaves it in
        /// place and InitInstance will not subscribe again.
        /// </summary>
        private static SiCMediaPlayerManager instance;
        /// <summary>
        /// Search order matters: a Create message takes the first free player in this list, while
        /// other actions take the last match.
        /// </summary>
        private List<SiIMediaPlayer> registeredMediaPlayers;

        /// <summary>
        /// Has no access modifier, so it is private and the only way in is Instance or
        /// InitInstance.
        /// </summary>
        SiCMediaPlayerManager()
        {
            registeredMediaPlayers = new List<SiIMediaPlayer>();
        }

        public static SiCMediaPlayerManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        /// <summary>
        /// Building the instance and subscribing happen in the same branch, so the handler is
        /// subscribed once per instance and later calls do nothing.
        /// </summary>
        public static void InitInstance()
        {
            if ( instance == null )
            {
                instance = new SiCMediaPlayerManager();
                instance.Register();
            }
        }

        void Register()
        {
            // Subscribes OnMessageGuiMediaPlayer to messages handled for the
            // SiCAPIMessageGUIMediaPlayer type.
            SiCAPIMessageManager.Instance.GetHandler( typeof( SiCAPIMessageGUIMediaPlayer ) ).Register(
                new SiCAPIMessageHandler<SiSMessageGUIMediaPlayerData>.MsgDelegate( OnMessageGuiMediaPlayer ) );
        }

        public void Unregister()
        {
            // Unsubscribes using a new delegate bound to the same instance method.
            SiCAPIMessageManager.Instance.GetHandler( typeof( SiCAPIMessageGUIMediaPlayer ) ).Unregister(
                new SiCAPIMessageHandler<SiSMessageGUIMediaPlayerData>.MsgDelegate( OnMessageGuiMediaPlayer ) );
        }

        /// <summary>
        /// List.Add accepts duplicates, so registering the same player twice puts it in the list
        /// twice.
        /// </summary>
        public void RegisterMediaPlayer(SiIMediaPlayer player)
        {
            registeredMediaPlayers.Add( player );
            // Hands the player the manager's posting methods, so the player can send messages
            // without knowing the message types.
            player.PostAction = new Action<SiEGUIMediaPlayerAction, SiEGUIMediaPlayerTarget, SiEMediaType, string>( PostAction );
            player.PostInformation = new Action<SiEGUIMediaPlayerAction, SiEGUIMediaPlayerTarget, string>( PostInformation );
        }

        /// <summary>
        /// Clears the callbacks before removal so the player can no longer post through this
        /// manager. List.Remove drops only the first occurrence of a player registered twice.
        /// </summary>
        public void UnregisterMediaPlayer(SiIMediaPlayer player)
        {
            player.PostAction = null;
            player.PostInformation = null;
            registeredMediaPlayers.Remove( player );
        }

        private void OnMessageGuiMediaPlayer(SiSMessageGUIMediaPlayerData data)
        {
            // Candidates are the players whose current GUI target matches the message target after
            // conversion to the GUI enum.
            var mediaPlayers = registeredMediaPlayers.FindAll( player => player.CurrentGUIMediaPlayerTarget == data.m_eMediaPlayerTarget.ConvertToSiEMediaPlayerTarget() );
            // Matches only when both IDs are non-blank and equal, so two blank IDs never count as
            // a match.
            Func<SiIMediaPlayer,string,bool> mediaPlayerId = ( player, id ) => !string.IsNullOrWhiteSpace( player.ID ) && !string.IsNullOrWhiteSpace( id ) && player.ID == id;

            SiIMediaPlayer mediaPlayer = null;
            if ( ( mediaPlayers != null ) && ( mediaPlayers.Count > 0 ) )
            {
                if ( data.eMsgAction == SiEMessageAction.Create )
                {
                    // Create claims a free player, meaning one with a blank ID, taking the first
                    // in registration order.
                    mediaPlayer = mediaPlayers.Find( player => string.IsNullOrWhiteSpace( player.ID ) );
                }
                else
                {
                    foreach ( var mp in mediaPlayers )
                    {
                        // With exactly one candidate it is taken even when the IDs differ. With
                        // several, the loop does not break, so the last match wins: candidates A
                        // and B both with ID "x" and m_sID "x" select B.
                        if ( mediaPlayerId( mp, data.m_sID ) || ( mediaPlayers.Count == 1 ) )
                        {
                            mediaPlayer = mp;
                        }
                    }
                }
            }

            // A crystal-layer Create with no free player builds a new SiCCrystalLayerMediaPlayer,
            // adds it to the configuration layer's Items and applies its template before the
            // properties below are set.
            if ( ( mediaPlayer == null ) && ( data.m_eMediaPlayerTarget == SiEMediaPlayerTarget.CrystalLayer ) && ( data.eMsgAction == SiEMessageAction.Create ) )
            {
                mediaPlayer = new SiCCrystalLayerMediaPlayer() { ID = data.m_sID };
                SiCConfigurationLayerManager.Instance.Items.Add( mediaPlayer );
                (mediaPlayer as SiCCrystalLayerMediaPlayer).ApplyTemplate();
            }

            if ( mediaPlayer != null )
            {
                if ( data.eMsgAction == SiEMessageAction.Create )
                {
                    // Stamping the ID marks the player as taken, so later Create messages skip it.
                    mediaPlayer.ID = data.m_sID;
                }
                else if ( data.eMsgAction == SiEMessageAction.Delete )
                {
                    // Delete frees the player by blanking its ID and emptying its sources. A
                    // crystal-layer player is also removed from the layer, and the return skips
                    // every setting below; players for other targets carry on.
                    mediaPlayer.ID = null;
                    mediaPlayer.MediaSources?.Clear();
                    if ( ( data.m_eMediaPlayerTarget == SiEMediaPlayerTarget.CrystalLayer ) &&
                         ( mediaPlayer.CurrentGUIMediaPlayerTarget == SiEGUIMediaPlayerTarget.CrystalLayer ) )
                    {
                        SiCConfigurationLayerManager.Instance.Items.Remove( mediaPlayer );
                        return;
                    }
                }

                // Each item has its own action. Create, Get and Update add the path only if the
                // file exists and the Uri is not already a key. Delete removes the key. Any other
                // action is ignored.
                if ( data.m_MediaData.Count > 0 )
                {
                    foreach ( var mediaData in data.m_MediaData )
                    {
                        // The Uri is built from the raw path, unlike the Source Uri below, so the
                        // same file given as a relative path and as an absolute path gives two
                        // different keys.
                        var uri = new System.Uri( mediaData.m_sMediaPath, UriKind.RelativeOrAbsolute );

                        switch (mediaData.eMsgAction)
                        {
                            case SiEMessageAction.Create:
                            case SiEMessageAction.Get:
                            case SiEMessageAction.Update:
                                if ( File.Exists( mediaData.m_sMediaPath ) && ( mediaPlayer.MediaSources != null ) && !mediaPlayer.MediaSources.ContainsKey( uri ) )
                                {
                                    mediaPlayer.MediaSources.Add( uri, mediaData.m_eMediaType );
                                }
                                break;

                            case SiEMessageAction.Delete:
                                if ( ( mediaPlayer.MediaSources != null ) && mediaPlayer.MediaSources.ContainsKey( uri ) )
                                {
                                    mediaPlayer.MediaSources.Remove( uri );
                                }
                                break;
                        }
                    }
                }

                // A path matching the ignore template leaves Source untouched. A path to a missing
                // file clears Source.
                if (!SiSStringTemplates.IsIgnore(data.m_sMediaPath))
                {
                    if (File.Exists(data.m_sMediaPath))
                    {
                        System.Uri uri = new System.Uri(Path.GetFullPath(data.m_sMediaPath), UriKind.RelativeOrAbsolute);
                        // AbsolutePath is read here, so the path is made full first; File.Exists
                        // can also accept relative paths.
                        if ((mediaPlayer.Source != null) && (uri.AbsolutePath != mediaPlayer.Source.AbsolutePath) || (mediaPlayer.Source == null))
                        {
                            // Source is reassigned only when it was null or its absolute path
                            // differs, so resending the same file does not set it again.
                            mediaPlayer.Source = uri;
                        }
                    }
                    else
                    {
                        mediaPlayer.Source = null;
                    }
                }

                // A converted type of Ignore keeps the player's current type.
                var mediaPlayerType = data.m_eMediaType.ConvertToSiEMediaPlayerType();
                if(!mediaPlayerType.Equals(SiEGUIMediaPlayerType.Ignore))
                    mediaPlayer.CurrentGUIMediaPlayerType = mediaPlayerType;

                // Each nullable field is applied only when it has a value; null means keep the
                // current state.
                if (data.isEnabled.HasValue)
                {
                    mediaPlayer.IsEnabled = data.isEnabled.Value;
                }
                if (data.isVisible.HasValue)
                {
                    if (data.isVisible.Value)
                        mediaPlayer.Visibility = Visibility.Visible;
                    else
                        mediaPlayer.Visibility = Visibility.Collapsed;
                }

                if ( data.m_tsCanDelete.HasValue )
                {
                    mediaPlayer.CanDelete = data.m_tsCanDelete.Value;
                }

                if ( data.m_tsCanPause.HasValue )
                {
                    mediaPlayer.CanPause = data.m_tsCanPause.Value;
                }

                if ( data.m_tsCanPlay.HasValue )
                {
                    mediaPlayer.CanPlay = data.m_tsCanPlay.Value;
                }

                if ( data.m_tsCanRecord.HasValue )
                {
                    mediaPlayer.CanRecord = data.m_tsCanRecord.Value;
                }

                if ( data.m_tsCanStop.HasValue )
                {
                    mediaPlayer.CanStop = data.m_tsCanStop.Value;
                }

                if ( data.m_tsIsActivateCaptureModeEnabled.HasValue )
                {
                    mediaPlayer.IsActivateCaptureModeEnabled = data.m_tsIsActivateCaptureModeEnabled.Value;
                }

                if ( data.m_tsIsActivateViewModeEnabled.HasValue )
                {
                    mediaPlayer.IsActivateViewModeEnabled = data.m_tsIsActivateViewModeEnabled.Value;
                }

                if ( data.m_eMediaType != SiEMediaType.Ignore)
                {
                    mediaPlayer.MediaType = data.m_eMediaType;
                }

                if ( data.m_uiMediaCount >= 0 )
                {
                    // Count and index are set together so the index is always written alongside
                    // the count it belongs to.
                    mediaPlayer.MediaCount = data.m_uiMediaCount;
                    mediaPlayer.MediaIndex = data.m_uiMediaIndex;
                }

                // The flag setters and the action switch below only apply to a SiCMediaPlayer.
                var mediaPlayerGUI = mediaPlayer as SiCMediaPlayer;

                if ( data.m_tsUseGuiLogic.HasValue && ( mediaPlayerGUI != null ) )
                {
                    mediaPlayerGUI.UseGUILogic = data.m_tsUseGuiLogic.Value;
                }

                if ( data.m_tsUseAdditionalFeatures.HasValue && ( mediaPlayerGUI != null ) )
                {
                    // The message's additional-features flag drives UsePanorama.
                    mediaPlayerGUI.UsePanorama = data.m_tsUseAdditionalFeatures.Value;
                }

                if ( data.m_tsShowAutoStartStop.HasValue && ( mediaPlayerGUI != null ) )
                {
                    mediaPlayerGUI.IsAutoStartStopVisibile = data.m_tsShowAutoStartStop.Value;
                }

                // The action runs last, after every property above, so Play, for example, works on
                // the Source just set. Pause, Play, Record, Toggle and Stop work on any player;
                // the other cases need a SiCMediaPlayer, and unlisted actions do nothing.
                switch ( data.m_eAction )
                {
                    case SiEMediaPlayerAction.SnapShot:
                        if ( mediaPlayerGUI != null )
                        {
                            mediaPlayerGUI.Snapshot();
                        }
                        break;

                    case SiEMediaPlayerAction.Pause:
                        mediaPlayer.Pause();
                        break;

                    case SiEMediaPlayerAction.Play:
                        mediaPlayer.Play();
                        break;

                    case SiEMediaPlayerAction.Record:
                        mediaPlayer.Record();
                        break;

                    case SiEMediaPlayerAction.Toggle:
                        mediaPlayer.Toggle();
                        break;

                    case SiEMediaPlayerAction.Stop:
                        mediaPlayer.Stop();
                        break;

                    case SiEMediaPlayerAction.SetCapture:
                        if ( mediaPlayerGUI != null )
                        {
                            mediaPlayerGUI.MediaPlayerMode = SiEMediaPlayerModes.View;
                        }
                        break;
                    case SiEMediaPlayerAction.SetOverview:
                        if (mediaPlayerGUI != null)
                        {
                            mediaPlayerGUI.MediaPlayerMode = SiEMediaPlayerModes.Overview;
                        }
                        break;

                    case SiEMediaPlayerAction.SetView:
                        if ( mediaPlayerGUI != null )
                        {
                            // The mode is taken from the message's media type. Any type other than
                            // Video, Photo or Panorama leaves the mode unchanged.
                            if ( data.m_eMediaType == SiEMediaType.Video )
                            {
                                mediaPlayerGUI.MediaPlayerMode = SiEMediaPlayerModes.Video;
                            }
                            else if ( data.m_eMediaType == SiEMediaType.Photo )
                            {
                                mediaPlayerGUI.MediaPlayerMode = SiEMediaPlayerModes.Photo;
                            }
                            else if ( data.m_eMediaType == SiEMediaType.Panorama )
                            {
                                mediaPlayerGUI.MediaPlayerMode = SiEMediaPlayerModes.Panorama;
                            }
                        }
                        break;

                    case SiEMediaPlayerAction.SetAutoStart:
                        if ( mediaPlayerGUI != null )
                        {
                            mediaPlayerGUI.SetAutoStart = true;
                        }
                        break;

                    case SiEMediaPlayerAction.UnsetAutoStart:
                        if ( mediaPlayerGUI != null )
                        {
                            mediaPlayerGUI.SetAutoStart = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Posts a request: the action goes in m_eActionRequest and m_eActionInformation is set to
        /// Ignore, the mirror image of PostInformation.
        /// </summary>
        private void PostAction(SiEGUIMediaPlayerAction action, SiEGUIMediaPlayerTarget target, SiEMediaType mediaType, string id)
        {
            var data = new SiSMessageWFAMediaPlayerData() { m_sID = id, m_eMediaPlayerTarget = target.ConvertToSiEMediaPlayerTarget(), m_eMediaType = mediaType, m_eActionInformation = SiEMediaPlayerAction.Ignore, m_eActionRequest = action.ConvertToSiEMediaPlayerAction() };
            SiCAPIMessageWFAMediaPlayer message = new SiCAPIMessageWFAMediaPlayer( data );
            message.Post();
        }

        /// <summary>
        /// Posts a report of something that already happened: the action goes in
        /// m_eActionInformation, while the request and the media type are both Ignore.
        /// </summary>
        private void PostInformation(SiEGUIMediaPlayerAction information, SiEGUIMediaPlayerTarget target, string id)
        {
            var data = new SiSMessageWFAMediaPlayerData() { m_sID = id, m_eMediaPlayerTarget = target.ConvertToSiEMediaPlayerTarget(), m_eMediaType = SiEMediaType.Ignore, m_eActionRequest = SiEMediaPlayerAction.Ignore, m_eActionInformation = information.ConvertToSiEMediaPlayerAction() };
            SiCAPIMessageWFAMediaPlayer message = new SiCAPIMessageWFAMediaPlayer( data );
            message.Post();
        }
    }
}
