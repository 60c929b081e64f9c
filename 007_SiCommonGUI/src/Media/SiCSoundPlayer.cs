/*
 * Plays a client-side sound for an ESoundType. The six system types are cast to uint and passed to
 * MessageBeep through SiCWin32Helper. Other listed types each map to a WAV file packed in the
 * SiCommonSysResources assembly, which is read with Application.GetResourceStream and played
 * through System.Media.SoundPlayer. Exceptions in the selection stage and in the playback stage
 * are caught and ignored, and types not listed in the switch produce no sound.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using System.Media;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Media
{
  /// <summary> 
  /// Spielt Sounds am Client ab
  /// </summary>
  static class SiCSoundPlayer
  {
    /// <summary> 
    /// Spielt den übergebenen Sound am Client ab 
    /// </summary>
    public static void PlaySound(ESoundType eSound)
    {
      // Stays null for system sounds and for unlisted types, so the playback block below is
      // skipped for them.
      Uri resourceUri = null;
      try
      {
        // Each case either beeps at once or only selects a URI; there is no default case, so any
        // other value falls through silently.
        switch (eSound)
        {
          // For these types, the enum member's own number is what MessageBeep receives as the beep
          // type.
          case ESoundType.eST_SystemSimpleBeep:
          case ESoundType.eST_SystemDefault:
          case ESoundType.eST_SystemAsterisk:
          case ESoundType.eST_SystemExclamation:
          case ESoundType.eST_SystemQuestion:
          case ESoundType.eST_SystemHand:
            {
              // Systemsounds
              SiCWin32Helper.MessageBeep((uint)eSound);
              break;
            }
          case ESoundType.eST_SystemGlassIn:
            {
              // A pack URI naming a WAV resource in the SiCommonSysResources assembly; the later
              // cases differ only in the file name.
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/GlassIn.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_SystemGlassOut:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/GlassOut.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_SpeechStart:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SpeechOn.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_SpeechEnd:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SpeechOff.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_SpeechMisrecognition:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SpeechMisrecognition.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_SpeechDisambiguation:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/SpeechDisambiguation.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_CameraOn:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraOn.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_CameraOff:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraOff.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_CameraNotFound:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraNotFound.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_CameraMeasureCompleted:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraMeasureCompleted.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_UserNotification:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/UserNotification.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_AcqFocusError:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/AcqFocusError.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_AcqRegistrationError:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/AcqRegistrationError.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          // Each of the three CCT types selects its own camera volume-level file.
          case ESoundType.eST_CCT1:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraVolumeLevelCCT1.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_CCT2:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraVolumeLevelCCT2.wav", UriKind.RelativeOrAbsolute);
              break;
            }
          case ESoundType.eST_CCT3:
            {
              resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/CameraVolumeLevelCCT3.wav", UriKind.RelativeOrAbsolute);
              break;
            }
            case ESoundType.eST_InEos2MeasureStarted:
            {
                resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/InEos2MeasureStarted.wav", UriKind.RelativeOrAbsolute);
                break;
            }
            case ESoundType.eST_InEos2MeasureCompleted:
            {
                resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/InEos2MeasureCompleted.wav", UriKind.RelativeOrAbsolute);
                break;
            }
            // Mapped like the others; its file is resolved and played the same way.
            case ESoundType.eST_InStartupDummy:
            {
                resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/StartupSoundDummy.wav", UriKind.RelativeOrAbsolute);
                break;
            }
            case ESoundType.eST_InEos2PlanningError:
            {
                resourceUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Sounds/InEos2PlanningError.wav", UriKind.RelativeOrAbsolute);
                break;
            }
        }

      }
      catch (Exception)
      {
      }
      
      if (resourceUri != null)
      {
        try
        {
          // A null result is skipped, and an exception from a missing resource is swallowed by the
          // catch below, so the call ends silently.
          StreamResourceInfo resourceInfo = Application.GetResourceStream(resourceUri);
          if (resourceInfo != null)
          {
            // The player reads the WAV data from the resource stream.
            SoundPlayer soundPlayer = new SoundPlayer(resourceInfo.Stream);
            // Starts loading on a background thread; Play loads the file first if loading has not
            // finished.
            soundPlayer.LoadAsync();
            soundPlayer.Stop();
            // Play returns without waiting for the sound to finish.
            soundPlayer.Play();
          }
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
