using System;
using System.Collections.Generic;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Keeps which extension of the main window is shown (top, bottom or none) and how each one
    /// may be shown, and tells listeners when either changes.
    /// </summary>
    public class SiCUITransformationManager
    {
        public enum SiEWindowTransformation
        {
            None,
            Top,
            Bottom
        }

        public enum SiETransformationMode
        {
            Automatic,
            Explicit,
            Disabled
        }

        public enum SiEBottomTransformationType
        {
            eBTT_Default,
            eBTT_Abutment
        }

        /// <summary>
        /// Height in pixels of the strip at a window edge that belongs to that edge's extension.
        /// </summary>
        private const double DetectionSize = 5;

        private static SiCUITransformationManager instance;

        private readonly Dictionary<SiEWindowTransformation, SiETransformationMode> modes = new Dictionary<SiEWindowTransformation, SiETransformationMode>();
        private SiEWindowTransformation activeTransformation = SiEWindowTransformation.None;

        public static SiCUITransformationManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        internal static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCUITransformationManager();
            }
        }

        /// <summary>
        /// Raised with the shown transformation whenever it or a transformation mode changes.
        /// </summary>
        public event EventHandler<SiCTransformationModeChangedEventArgs> TransformationModeChanged;

        /// <summary>
        /// While set, only calls that ignore the lock change the shown transformation.
        /// </summary>
        public bool LockTransformation { get; set; }

        /// <summary>
        /// False after the user closed the bottom extension by hand.
        /// </summary>
        public bool IsUserEnabledBottomExtension { get; set; } = true;

        public SiEBottomTransformationType BottomTransformationType { get; set; }

        public SiEWindowTransformation GetActiveTransformation()
        {
            return activeTransformation;
        }

        /// <summary>
        /// A transformation whose mode was never set is Automatic.
        /// </summary>
        public SiETransformationMode GetTransformationMode(SiEWindowTransformation transformation)
        {
            SiETransformationMode mode;
            return modes.TryGetValue(transformation, out mode) ? mode : SiETransformationMode.Automatic;
        }

        public void SetTransformationMode(SiEWindowTransformation transformation, SiETransformationMode mode)
        {
            if (GetTransformationMode(transformation) == mode)
            {
                return;
            }

            modes[transformation] = mode;
            RaiseTransformationModeChanged();
        }

        public double GetDetectionSize(SiEWindowTransformation transformation)
        {
            return transformation == SiEWindowTransformation.None ? 0 : DetectionSize;
        }

        /// <summary>
        /// Shows the given extension. A Disabled extension is not shown, and while the lock is set
        /// nothing changes unless ignoreLock is given. None can always be shown.
        /// </summary>
        public void SetTransformation(SiEWindowTransformation transformation, bool ignoreLock = false)
        {
            if ((LockTransformation && !ignoreLock) || transformation == activeTransformation)
            {
                return;
            }

            if (transformation != SiEWindowTransformation.None && GetTransformationMode(transformation) == SiETransformationMode.Disabled)
            {
                return;
            }

            activeTransformation = transformation;
            RaiseTransformationModeChanged();
        }

        private void RaiseTransformationModeChanged()
        {
            TransformationModeChanged?.Invoke(this, new SiCTransformationModeChangedEventArgs(activeTransformation));
        }
    }
}
