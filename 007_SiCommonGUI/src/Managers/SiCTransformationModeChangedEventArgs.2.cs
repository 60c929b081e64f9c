/*
 * Carries to event handlers the SiEWindowTransformation value of a transformation mode change,
 * fixed at construction and read through Trans.
 */
using System;
using static SiCommonGUI.Managers.SiCUITransformationManager;

namespace SiCommonGUI.Managers
{
    public class SiCTransformationModeChangedEventArgs: EventArgs
    {
        private readonly SiEWindowTransformation trans;

        public SiCTransformationModeChangedEventArgs(SiEWindowTransformation trans)
        {
            this.trans = trans;
        }

        public SiEWindowTransformation Trans { get { return trans; } }
    }
}
