using VelleVan.Consts;

namespace SiCommonGUI.Controls.Acquire
{
    public static class SiEGUIMediaPlayerTargetExtensions
    {
        /// <summary>
        /// The GUI target of a core target; both enums list the same targets in the same order.
        /// </summary>
        public static SiEGUIMediaPlayerTarget ConvertToSiEMediaPlayerTarget(this SiEMediaPlayerTarget target)
        {
            return (SiEGUIMediaPlayerTarget)target;
        }

        /// <summary>
        /// The core target of a GUI target.
        /// </summary>
        public static SiEMediaPlayerTarget ConvertToSiEMediaPlayerTarget(this SiEGUIMediaPlayerTarget target)
        {
            return (SiEMediaPlayerTarget)target;
        }

        /// <summary>
        /// The core action of a GUI action; an action the core does not know gives Ignore.
        /// </summary>
        public static SiEMediaPlayerAction ConvertToSiEMediaPlayerAction(this SiEGUIMediaPlayerAction action)
        {
            switch (action)
            {
                case SiEGUIMediaPlayerAction.Record:
                    return SiEMediaPlayerAction.Record;
                case SiEGUIMediaPlayerAction.Play:
                    return SiEMediaPlayerAction.Play;
                case SiEGUIMediaPlayerAction.Pause:
                    return SiEMediaPlayerAction.Pause;
                case SiEGUIMediaPlayerAction.Stop:
                    return SiEMediaPlayerAction.Stop;
                case SiEGUIMediaPlayerAction.Snapshot:
                    return SiEMediaPlayerAction.SnapShot;
                case SiEGUIMediaPlayerAction.ActivateViewMode:
                    return SiEMediaPlayerAction.SetView;
                case SiEGUIMediaPlayerAction.ActivateCaptureMode:
                    return SiEMediaPlayerAction.SetCapture;
                case SiEGUIMediaPlayerAction.ActivateAutoStart:
                    return SiEMediaPlayerAction.SetAutoStart;
                case SiEGUIMediaPlayerAction.DeactivateAutoStart:
                    return SiEMediaPlayerAction.UnsetAutoStart;
                default:
                    return SiEMediaPlayerAction.Ignore;
            }
        }
    }
}
