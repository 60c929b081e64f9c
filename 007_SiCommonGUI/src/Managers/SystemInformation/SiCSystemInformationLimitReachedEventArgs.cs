/*
 * Carries the details of a system information value that crossed a limit: the property, its value
 * and type, the limit value, the unit, and which side was crossed.
 */
using System;

namespace SiCommonGUI.Managers.SystemInformation
{
    public class SiCSystemInformationLimitReachedEventArgs : EventArgs
    {
        /// <summary>
        /// The sign gives the direction: -1 below the lower limit, 1 above the upper limit, 0 no
        /// limit.
        /// </summary>
        public enum LimitType
        {
            LowerLimit = -1,
            NoLimit = 0,
            UpperLimit = 1
        }

        public LimitType limitType;
        public string property = "";
        public string value = "";
        public string type = "";
        public string limitValue = "";
        public string unit = "";

        public SiCSystemInformationLimitReachedEventArgs() : base(){}
    }
}
