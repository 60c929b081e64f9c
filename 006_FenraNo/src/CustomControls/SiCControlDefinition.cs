using System;
using System.Windows.Input;
using FenraNo.Commands;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Base of the descriptions of the controls that a notification bubble shows: what the
    /// control shows, what it stands for, and what a click on it does.
    /// </summary>
    public abstract class SiCControlDefinition
    {
        protected SiCControlDefinition()
        {
            ClickCommand = new SiCRelayCommand(o => ClickAction?.Invoke(this));
        }

        /// <summary>
        /// Tells the control apart for the one who created it.
        /// </summary>
        public object Identifier { get; set; }

        public object Content { get; set; }

        /// <summary>
        /// Called with this definition when the control is clicked.
        /// </summary>
        public Action<object> ClickAction { get; set; }

        /// <summary>
        /// Whether a click on the control closes the bubble.
        /// </summary>
        public bool ClosesOnClick { get; set; }

        /// <summary>
        /// The command the control runs on a click; it calls ClickAction.
        /// </summary>
        public ICommand ClickCommand { get; private set; }
    }
}
