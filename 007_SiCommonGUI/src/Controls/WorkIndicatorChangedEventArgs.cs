using System;
using System.Collections.Generic;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// SiCWorkIndicatorChangedEventArgs
    /// A class that derives from EventArgs to include extra arguments to the WorkIndicatorChanged event in SiCWorkIndicatorManager
    /// </summary>
    public class WorkIndicatorChangedEventArgs : EventArgs
    {
        private readonly List<string> _newIndicators;
        private readonly List<string> _oldIndicators;

        public List<string> newIndicators => _newIndicators;

        public List<string> oldIndicators => _oldIndicators;

        /// <summary>
        /// WorkIndicatorChangedEventArgs Constructor for when the indicators have changed
        /// </summary>
        /// <param name="newIndis">The new active indicators</param>
        /// <param name="oldIndis">The old inactive indicators</param>
        public WorkIndicatorChangedEventArgs(List<string> newIndis, List<string> oldIndis)
        {
            // The lists are stored as given, not copied, so changes by the caller show through
            // these properties.
            _newIndicators = newIndis;
            _oldIndicators = oldIndis;
        }
    }
}
