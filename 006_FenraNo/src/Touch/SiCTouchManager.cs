using System.Windows.Input;

namespace FenraNo.Touch
{
    /// <summary>
    /// Tells whether the user works by touch: the last pointer input came from a touch or stylus
    /// device rather than from the mouse.
    /// </summary>
    public class SiCTouchManager
    {
        private static SiCTouchManager _instance;

        private SiCTouchManager()
        {
            InputManager.Current.PreProcessInput += (sender, e) =>
            {
                InputEventArgs input = e.StagingItem.Input;
                if (input is TouchEventArgs || input is StylusEventArgs)
                {
                    IsTouchInputActive = true;
                }
                else if (input is MouseEventArgs mouse && mouse.StylusDevice == null)
                {
                    IsTouchInputActive = false;
                }
            };
        }

        /// <summary>
        /// The manager; made on first use on the thread of the user interface.
        /// </summary>
        public static SiCTouchManager Instance => _instance ?? (_instance = new SiCTouchManager());

        /// <summary>
        /// Whether the last pointer input came from touch.
        /// </summary>
        public bool IsTouchInputActive { get; private set; }

        /// <summary>
        /// Whether the user interface is laid out for touch.
        /// </summary>
        public bool IsTouchOptimizationEnabled { get; set; }

        /// <summary>
        /// Whether the positions that depend on touch must be computed again.
        /// </summary>
        public bool IsTouchPositionRefreshNeeded { get; set; }
    }
}
