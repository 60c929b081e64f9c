/*
 * Plays application sounds on one dedicated worker thread. The lazily created singleton fills
 * Sounds with a preloaded SoundPlayer or a null entry for each ESoundType, then starts the worker.
 * PlaySound stores the requested key in NextSound under soundLocker and signals PlayASoundFlag.
 * The worker wakes, moves NextSound into SoundPlaying, and either issues a system message beep or
 * plays the file. Requests that arrive faster than the worker takes them overwrite each other, so
 * only the latest pending one is played, and Exit sets Stopping and wakes the worker so its loop
 * ends.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Reflection;
using System.Threading;

namespace SiCommonGUI.Media
{
    /// <summary>
    /// Control playing sounds
    /// </summary>
    public class SiCSoundController
    {
        #region ATTRIBUTEs
        /// <summary>
        /// Event to sinchronize sound player thread
        /// </summary>
        public AutoResetEvent PlayASoundFlag = new AutoResetEvent(false);
        /// <summary>
        /// Singleton
        /// </summary>
        private static SiCSoundController controller;
        /// <summary>
        /// Synchronize sound player thread
        /// </summary>
        private object soundLocker = new object();
        #endregion ATTRIBUTEs

        #region PROPERTYs
        /// <summary>
        /// Next sound to play
        /// </summary>
        private ESoundType NextSound { get; set; }
        /// <summary>
        /// Sounds to emit for each key
        /// </summary>
        private Dictionary<ESoundType, SoundPlayer> Sounds { get; set; }
        /// <summary>
        /// Current sound playing
        /// </summary>
        public ESoundType SoundPlaying { get; private set; }
        /// <summary>
        /// Permit to stop SoundController thread
        /// </summary>
        public bool Stopping { get; set; }
        /// <summary>
        /// Get SoundController instance
        /// </summary>
        public static SiCSoundController Instance
        {
            get
            {
                // LoadSounds runs before the worker thread starts, so Sounds exists by the time
                // any request reaches the worker.
                if (controller == null)
                {
                    controller = new SiCSoundController();
                    // load sound on creation
                    controller.LoadSounds();
                    // start thread event controller
                    ThreadStart ts = new ThreadStart(controller.SoundController);
                    // IsBackground is left false, so this foreground thread keeps the process
                    // alive until Exit ends its loop.
                    Thread thr = new Thread(ts);
                    thr.Name = "SoundControllerThread";
                    thr.SetApartmentState(ApartmentState.STA);
                    thr.Start();
                }
                return controller;
            }
        }
        #endregion PROPERTYs

        #region LIFECYCLE
        /// <summary>
        /// Load custom sound for camera volume level
        /// </summary>
        public void LoadCameraVolumeLevelCCTCustomSound(string path)
        {
            // Fills the one key that LoadSounds leaves as a null placeholder for a runtime path; a
            // null or empty path leaves it null, so that key then plays nothing.
            LoadCustomSound(ESoundType.CameraVolumeLevelCCTCustom, path);
        }

        /// <summary>
        /// Load custom sounds
        /// </summary>
        public void LoadCustomSound(ESoundType eSound, string path)
        {
            // eSound must already be a key in Sounds, or the indexer throws KeyNotFoundException.
            // LoadSounds adds null placeholders for non-file keys but adds nothing for keys whose
            // file was missing.
            if (Sounds[eSound] != null)
            {
                // Stopping first cuts off anything the old player is still playing before it is
                // dropped.
                Sounds[eSound].Stop();
                Sounds[eSound] = null;
            }

            // With a null or empty path the entry stays null, which silences this key while
            // PlaySound still accepts it, because the key remains present.
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    SoundPlayer player = new SoundPlayer(path);
                    // LoadAsync loads in the background, so this returns before loading ends; if
                    // construction or LoadAsync throws, the entry keeps the null set above.
                    player.LoadAsync();
                    Sounds[eSound] = player;
                }
                catch (Exception ex)
                {
                    SiCLogger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Load sounds
        /// </summary>
        public void LoadSounds()
        {
            // Replaces the whole dictionary, so each call also discards any sound set earlier by
            // LoadCustomSound.
            Sounds = new Dictionary<ESoundType, SoundPlayer>();

            foreach (ESoundType eSound in Enum.GetValues(typeof(ESoundType)))
            {
                string path = null;

                // Files are looked up in a Sounds subfolder beside the executing assembly, e.g.
                // <assembly folder>\Sounds\GlassIn.wav.
                string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                try
                {
                    switch (eSound)
                    {
                        // Null entries make these keys known to PlaySound without a player: the
                        // beep types are handled by MessageBeep in the worker, and None means
                        // nothing to play.
                        case ESoundType.None:
                        case ESoundType.Exclamation:
                        case ESoundType.Information:
                        case ESoundType.Question:
                        case ESoundType.Beep:
                        case ESoundType.Warning:
                        case ESoundType.Critical:
                            Sounds.Add(eSound, null);
                            continue;
                        case ESoundType.GlassIn:
                            path = appPath + "\\Sounds\\GlassIn.wav";
                            break;
                        case ESoundType.GlassOut:
                            path = appPath + "\\Sounds\\GlassOut.wav";
                            break;
                        case ESoundType.SpeechOn:
                            path = appPath + "\\Sounds\\SpeechOn.wav";
                            break;
                        case ESoundType.SpeechOff:
                            path = appPath + "\\Sounds\\SpeechOff.wav";
                            break;
                        case ESoundType.SpeechMisrecognition:
                            path = appPath + "\\Sounds\\SpeechMisrecognition.wav";
                            break;
                        case ESoundType.SpeechDisambiguation:
                            path = appPath + "\\Sounds\\SpeechDisambiguation.wav";
                            break;
                        case ESoundType.CameraOn:
                            path = appPath + "\\Sounds\\CameraOn.wav";
                            break;
                        case ESoundType.CameraOff:
                            path = appPath + "\\Sounds\\CameraOff.wav";
                            break;
                        case ESoundType.CameraNotFound:
                            path = appPath + "\\Sounds\\CameraNotFound.wav";
                            break;
                        case ESoundType.CameraMeasureCompleted:
                            path = appPath + "\\Sounds\\CameraMeasureCompleted.wav";
                            break;
                        case ESoundType.UserNotification:
                            path = appPath + "\\Sounds\\UserNotification.wav";
                            break;
                        case ESoundType.AcqFocusError:
                            path = appPath + "\\Sounds\\AcqFocusError.wav";
                            break;
                        case ESoundType.AcqRegistrationError:
                            path = appPath + "\\Sounds\\AcqRegistrationError.wav";
                            break;
                        case ESoundType.CameraVolumeLevelCCT1:
                            path = appPath + "\\Sounds\\CameraVolumeLevelCCT1.wav";
                            break;
                        case ESoundType.CameraVolumeLevelCCT2:
                            path = appPath + "\\Sounds\\CameraVolumeLevelCCT2.wav";
                            break;
                        case ESoundType.CameraVolumeLevelCCT3:
                            path = appPath + "\\Sounds\\CameraVolumeLevelCCT3.wav";
                            break;
                        case ESoundType.CameraVolumeLevelCCT4:
                            path = appPath + "\\Sounds\\CameraVolumeLevelCCT4.wav";
                            break;
                        case ESoundType.CameraVolumeLevelCCT5:
                            path = appPath + "\\Sounds\\CameraVolumeLevelCCT5.wav";
                            break;
                        // Null placeholder so LoadCustomSound can later index this key and replace
                        // it.
                        case ESoundType.CameraVolumeLevelCCTCustom:
                            Sounds.Add(eSound, null);
                            continue;
                        case ESoundType.InEos2MeasureStarted:
                            path = appPath + "\\Sounds\\InEos2MeasureStarted.wav";
                            break;
                        case ESoundType.InEos2MeasureCompleted:
                            path = appPath + "\\Sounds\\InEos2MeasureCompleted.wav";
                            break;
                        case ESoundType.InEos2PlanningError:
                            path = appPath + "\\Sounds\\InEos2PlanningError.wav";
                            break;
                        case ESoundType.StartupSoundDummy:
                            path = appPath + "\\Sounds\\StartupSoundDummy.wav";
                            break;
                        // These two keys load files whose names differ from the key names.
                        case ESoundType.SharkyGood:
                            path = appPath + "\\Sounds\\SharkyGood02.wav";
                            break;
                        case ESoundType.SharkyBad:
                            path = appPath + "\\Sounds\\SharkyBad02.wav";
                            break;
                        // Any member not listed gets a null entry, so PlaySound accepts it and the
                        // worker plays nothing for it.
                        default:
                            Sounds.Add(eSound, null);
                            continue;
                    }

                    if (path != null)
                    {
                        try
                        {
                            FileInfo fileInfo = new FileInfo(path);
                            // A missing file adds no entry at all, so PlaySound later rejects that
                            // key as "does not exist" rather than silently playing nothing.
                            if (!fileInfo.Exists)
                            {
                                SiCLogger.Error(string.Format("Cannot find file for {0}", path));
                                continue;
                            }

                            SoundPlayer player = new SoundPlayer(path);
                            player.LoadAsync();
                            Sounds.Add(eSound, player);
                        }
                        catch (Exception ex)
                        {
                            SiCLogger.Error(ex.Message);
                        }
                    }
                }
                catch (Exception)
                {
                    SiCLogger.Error(string.Format("Cannot find stream for {0}", path));
                }
            }
        }

        /// <summary>
        /// Play a sound
        /// </summary>
        public void PlaySound(ESoundType key, bool stopCurrentSound)
        {
            // Only keys whose file was missing at load time fail here; keys with null entries pass
            // this check.
            if (!Sounds.ContainsKey(key))
            {
                SiCLogger.Error(string.Format("Sound \"{0}\" does not exist", key));
                return;
            }

            SiCLogger.DevInfo("SiCSoundController: PlaySound");
            // The lock pairs with the worker's swap of NextSound into SoundPlaying, so a request
            // is either taken by that swap or left whole for the next one.
            lock (soundLocker)
            {
                // This overwrites any request the worker has not taken yet: PlaySound(A) then
                // PlaySound(B) before the worker wakes plays only B. PlaySound(None, true) stops
                // the current file sound and queues nothing.
                NextSound = key;
                if (Sounds[SoundPlaying] != null & stopCurrentSound)
                    Sounds[SoundPlaying].Stop();
                // An AutoResetEvent stays signaled until one WaitOne consumes it, so several Sets
                // before the worker wakes give a single wake-up. That is enough, because only the
                // latest NextSound matters.
                PlayASoundFlag.Set();
            }
        }
        /// <summary>
        /// Stop emitting sound
        /// </summary>
        public void Stop()
        {
            // Only file-based sounds can be stopped here; a MessageBeep is not affected. Unlike
            // PlaySound, this runs without taking soundLocker.
            if (Sounds[SoundPlaying] != null)
                Sounds[SoundPlaying].Stop();

            SiCLogger.DevInfo("SiCSoundController: Stop");
        }
        /// <summary>
        /// Ask to exit the sound controller
        /// </summary>
        public void Exit()
        {
            // Set wakes the worker out of WaitOne; because Stopping is now true, it skips the
            // inner loop and leaves the outer one.
            Stopping = true;
            PlayASoundFlag.Set();
        }
        #endregion LIFECYCLE

        #region METHODs
        private void SoundController()
        {
            // the goal of this thread is to remove the asynchronous event 
            // when more of one sound request is send one after the other
            // without should be a problem with the soundplayer asynchronicity and the sound discrimination by sound player name 
            do
            {
                // Blocks until PlaySound or Exit signals.
                PlayASoundFlag.WaitOne();

                // Keeps taking requests that arrive while a sound is being started, so a PlaySound
                // whose Set was consumed by the current wake-up is still handled in this pass.
                while (!Stopping && NextSound != ESoundType.None)
                {
                    lock (soundLocker)
                    {
                        // Taking and clearing NextSound together under the lock means a PlaySound
                        // made right after sets a fresh NextSound that the while condition sees on
                        // its next check.
                        SoundPlaying = NextSound;
                        NextSound = ESoundType.None;
                    }

                    // system sounds are emitted with a message beep, others with their file
                    switch (SoundPlaying)
                    {
                        case ESoundType.Exclamation:
                        case ESoundType.Information:
                        case ESoundType.Question:
                        case ESoundType.Beep:
                        case ESoundType.Warning:
                        case ESoundType.Critical:
                            // The member's numeric value is passed unchanged as the MessageBeep
                            // type, so these members' values are exactly what the system receives.
                            SiCWin32Helper.MessageBeep((uint)SoundPlaying);
                            SiCLogger.DevInfo("SiCSoundController: MessageBeep");
                            break;
                        default:
                            // Null entries, such as an unset custom sound, play nothing.
                            if (Sounds[SoundPlaying] != null)
                            {
                                SiCLogger.DevInfo("SiCSoundController: Plaing");
                                try
                                {
                                    // SoundPlayer.Play returns without waiting for playback to
                                    // finish, so the worker can take the next request at once.
                                    Sounds[SoundPlaying].Play();
                                }
                                catch (Exception ex)
                                {
                                    SiCLogger.Error(ex.Message);
                                }
                            }
                            break;
                    }
                }
            } while (!Stopping);
        }
        #endregion METHODs
    }
}
