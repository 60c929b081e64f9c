/*
 * Plays short notification sounds on their own thread so that callers never wait on audio. On
 * first access the singleton loads one SoundPlayer per sound type from embedded WAV resources. It
 * then starts a thread that sleeps on an auto-reset event. PlaySound stores the wanted type in a
 * single slot under a lock and signals the event; the thread drains that slot, sending beep types
 * to MessageBeep and the rest to their SoundPlayer. Custom sounds can replace an entry at runtime,
 * and Exit wakes the thread so its loop ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Threading;
using VelleVan.Consts;
using System.Windows;
using FenraNo.Diagnostics;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Media
{
   /// <summary>
   /// Reach the controller through Instance; call Exit to end the controller thread, which is a
   /// foreground thread and otherwise waits forever.
   /// </summary>
   public class SiCSoundController
   {
      /// <summary>
      /// Guards NextSound and SoundPlaying so that the thread's read-and-clear of the request slot
      /// cannot interleave with a caller's write.
      /// </summary>
      private Object soundLocker = new Object();

      /// <summary>
      /// the controller object, that implements the singleton pattern
      /// </summary>
      private static SiCSoundController controller = null;

      /// <summary>
      /// event flag to tell that a sound should be played
      /// </summary>
      public AutoResetEvent PlayASoundFlag = new AutoResetEvent(false);

      /// <summary>
      /// the sound that wants to be played next
      /// </summary>
      private ESoundType NextSound
      {
         // One-slot mailbox where None means empty: a newer request overwrites one the thread has
         // not taken yet, so of several rapid calls only the latest plays.
         get;
         set;
      }

      /// <summary>
      /// all loaded sound streams with their associated keysd
      /// </summary>
      private Dictionary<ESoundType, SoundPlayer> Sounds
      {
         // A type whose resource failed to load has no key at all, while None, the custom slot and
         // unmatched types map to null, which the controller treats as silent.
         get;
         set;
      }

      /// <summary>
      /// which sound is currently being played
      /// </summary>
      public ESoundType SoundPlaying
      {
         // Written only on the controller thread; PlaySound and Stop read it to stop the player
         // started last, and it keeps that type after playback ends.
         get;
         private set;
      }

      /// <summary>
      /// set to true to stop the sound controller task
      /// </summary>
      public bool Stopping
      {
         // The controller loop checks this only after the event wakes it, so Exit also signals the
         // event.
         get;
         set;
      }

      /// <summary>
      /// returns the singleton, creating it and starting the sound controller thread on first use.
      /// </summary>
      public static SiCSoundController Instance
      {
         get
         {
            if (controller == null)
            {
               SiCSoundController.controller = new SiCSoundController();
               // Sounds must be filled before the thread starts, because both the thread and
               // PlaySound index into the dictionary.
               SiCSoundController.controller.LoadSounds();

               ThreadStart controllerStart = new ThreadStart(SiCSoundController.controller.SoundController);
               Thread soundControllerThread = new Thread(controllerStart);
               soundControllerThread.Name = "SoundControllerThread";
               // SetApartmentState must be called before Start.
               soundControllerThread.SetApartmentState(ApartmentState.STA);
               soundControllerThread.Start();
            }
            return SiCSoundController.controller;
         }
      }

      /// <summary>
      /// Load custom sound on given location. If path is not provided then the custom sound is cleared.
      /// </summary>
      /// <param name="path"></param>
      public void LoadCameraVolumeLevelCCTCustomSound(string path)
      {
         // A null or empty path clears the custom sound, after which requests for it play nothing.
         LoadCustomSound(ESoundType.CameraVolumeLevelCCTCustom, path);
      }

      /// <summary>
      /// Stops and drops the current player first so that a sound from the old file is cut off. A
      /// new player is stored only when the path is non-empty and construction succeeds; otherwise
      /// the entry stays null. The indexer read needs the key to exist already, which LoadSounds
      /// ensures for the custom type.
      /// </summary>
      public void LoadCustomSound(ESoundType eSound, string path)
      {
         if (Sounds[eSound] != null)
         {
            Sounds[eSound].Stop(); Sounds[eSound] = null;
         }
         if (!String.IsNullOrEmpty(path))
         {
            try
            {
               SoundPlayer player = new SoundPlayer(path);
               // LoadAsync reads the file in the background, so this call returns at once.
               player.LoadAsync();
               Sounds[eSound] = player;
            }
            catch (Exception e)
            {
               // The entry was already set to null above, so on failure the type falls silent
               // rather than keeping the old sound.
               SiCLogger.Error(e.Message); return;
            }
         }
      }

      /// <summary>
      /// Loads all sounds
      /// </summary>
      public void LoadSounds()
      {
         // A fresh dictionary replaces any earlier one, so calling this again drops all custom
         // sounds.
         Sounds = new Dictionary<ESoundType, SoundPlayer>();

         foreach (ESoundType eSound in Enum.GetValues(typeof(ESoundType)))
         {
            Uri ressourceLocater = null;

            try
            {
               switch (eSound)
               {
                  case ESoundType.None: Sounds.Add(eSound, null); break;
                  case ESoundType.InsightIn: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/GlassIn.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.InsightOut: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/GlassOut.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.SpeechOn: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SpeechOn.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.SpeechOff: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SpeechOff.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.SpeechMisrecognition: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SpeechMisrecognition.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.SpeechDisambiguation: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SpeechDisambiguation.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.CameraON: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraOn.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.CameraOFF: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraOff.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.CameraError: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraNotFound.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.CameraCompleted: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraMeasureCompleted.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.UserNotification: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/UserNotification.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.AcqRegistrationError: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/AcqRegistrationError.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.AcqFocusError: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/AcqFocusError.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.CameraVolumeLevelCCT1: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraVolumeLevelCCT1.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.CameraVolumeLevelCCT2: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraVolumeLevelCCT2.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.CameraVolumeLevelCCT3: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraVolumeLevelCCT3.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.CameraVolumeLevelCCT4: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraVolumeLevelCCT4.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.CameraVolumeLevelCCT5: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraVolumeLevelCCT5.wav", UriKind.RelativeOrAbsolute); break;
                  // The continue skips the resource step and leaves a null entry for
                  // LoadCustomSound to fill.
                  case ESoundType.CameraVolumeLevelCCTCustom:
                     Sounds.Add(eSound, null);
                     continue;
                  case ESoundType.InEos2MeasureStarted: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/InEos2MeasureStarted.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.InEos2MeasureCompleted: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/InEos2MeasureCompleted.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.InEos2PlanningError: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/InEos2PlanningError.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.StartupSound: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/StartupSoundDummy.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.Cer2CameraRotationGood: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SharkyGood02.wav", UriKind.RelativeOrAbsolute); break;
                  case ESoundType.Cer2CameraRotationBad: ressourceLocater = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SharkyBad02.wav", UriKind.RelativeOrAbsolute); break;
                  // Types without a WAV file, such as the beep types, still get a null key so that
                  // PlaySound accepts them.
                  default: Sounds.Add(eSound, null); break;
               }

               // Only cases that built a URI reach here; cases with null entries have already
               // added their key.
               if (ressourceLocater != null)
               {
                  try
                  {
                     System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(ressourceLocater);
                     if (streamInfo == null)
                     {
                        // A missing stream leaves the type without a key, so PlaySound later logs
                        // it as nonexistent.
                        SiCLogger.Error(string.Format("Cannot find stream for {0}", ressourceLocater)); continue;
                     }
                     SoundPlayer player = new SoundPlayer(streamInfo.Stream);
                     player.LoadAsync();

                     Sounds.Add(eSound, player);
                  }
                  catch (Exception e)
                  {
                     SiCLogger.Error(e.Message); continue;
                  }
               }
            }
            catch (Exception)
            {
               // Catches failures from the switch itself, such as Add finding a key that already
               // exists.
               SiCLogger.Error(String.Format("Cannot find stream for {0}", ressourceLocater));
            }
         } // foreach
      }

      /// <summary>
      /// method to request that the sound controller starts playing a specific sound
      /// </summary>
      /// <param name="key">specifies the sound to be played</param>
      public void PlaySound(ESoundType key, bool stopCurrentSound)
      {
         // Keys are missing only for types whose resource failed to load.
         if (!this.Sounds.ContainsKey(key))
         {
            SiCLogger.Error(String.Format("Sound \"{0}\" does not exist", key)); return;
         }

         SiCLogger.DevInfo("SiCSoundController: PlaySound");

         lock (this.soundLocker)
         {
            this.NextSound = key;

            // SoundPlaying must be a key in Sounds for this lookup. Beep types map to null, so
            // they are never stopped here.
            if (this.Sounds[this.SoundPlaying] != null && stopCurrentSound)
            {
               this.Sounds[this.SoundPlaying].Stop();
            }
            // Several Sets before the thread wakes collapse into one wake-up. That is enough,
            // because the thread loops until the slot is empty.
            this.PlayASoundFlag.Set();
         }
      }

      public void Stop()
      {

         // Reads SoundPlaying without the lock and stops only a SoundPlayer; a MessageBeep already
         // issued is not affected.
         if (this.Sounds[this.SoundPlaying] != null)
         {
            this.Sounds[this.SoundPlaying].Stop();
         }

         SiCLogger.DevInfo("SiCSoundController: Stop");
      }

      public void Exit()
      {
         this.Stopping = true;
         // Setting the event after the flag wakes the waiting thread so it sees Stopping and
         // leaves both loops, dropping any pending request.
         this.PlayASoundFlag.Set();
      }

      /// <summary>
      /// thread method that is run in a specialized thread which controlls the sound playing via the SoundPlayer
      /// </summary>
      private void SoundController()
      {
         do
         {
            // The auto-reset event releases this one wait and then clears itself.
            this.PlayASoundFlag.WaitOne(); // start back here after someone single set a flag

            // Drains requests that arrive while the previous one is being started. Example:
            // PlaySound(CameraON) then PlaySound(CameraOFF) before the thread runs leaves only
            // CameraOFF, which plays once.
            while (!this.Stopping && this.NextSound != ESoundType.None)
            {
               lock (this.soundLocker)
               {
                  // Taking and clearing the slot under the lock means any later PlaySound call
                  // sets a new value that this loop picks up.
                  this.SoundPlaying = this.NextSound;
                  this.NextSound = ESoundType.None;
               }

               // SD3: Platform: keyboard / gamepad tone is not properly implemented
               switch(this.SoundPlaying)
               {
                  // For these types the enum's numeric value is passed directly as the MessageBeep
                  // type argument.
                  case ESoundType.SimpleBeep:
                  case ESoundType.DefaultBeep:
                  case ESoundType.KeyboardError:
                  case ESoundType.GamepadError:
                  case ESoundType.KeyboardVoiceRecoError:
                  case ESoundType.GamepadVoiceRecoError:
                     SiCWin32Helper.MessageBeep((uint)this.SoundPlaying);
                     SiCLogger.DevInfo("SiCSoundController: MessageBeep");
                     // The continue returns to the while condition and skips the SoundPlayer
                     // lookup.
                     continue;
               }

               // Null entries (None, an unset custom sound, unmatched types) are skipped silently.
               if (this.Sounds[this.SoundPlaying] != null)
               {
                  SiCLogger.DevInfo("SiCSoundController: Plaing");

                  try
                  {
                     // SoundPlayer.Play returns at once and plays on another thread, so the loop
                     // can take the next request straight away.
                     this.Sounds[this.SoundPlaying].Play();
                  }
                  catch (Exception e)
                  {
                     // Load or playback failures are only logged, which keeps the thread running.
                     SiCLogger.Error(e.Message);
                  }
               }
            }
         }
         while (!this.Stopping);
      }
   }
}
