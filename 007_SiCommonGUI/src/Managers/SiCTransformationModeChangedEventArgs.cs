/*
 * Carries the new window transformation mode to handlers of a mode-changed event; the value is
 * fixed when constructed and read through Trans.
 */
using VelleVan;
using System;
using System.Windows;

namespace SiCommonGUI.Managers
{
    public class SiCTransformationModeChangedEventArgs : EventArgs
    {
        private readonly SiCUITransformationManager.SiEWindowTransformation trans;

        public SiCTransformationModeChangedEventArgs(SiCUITransformationManager.SiEWindowTransformation trans)
        {
            this.trans = trans;
        }

        public SiCUITransformationManager.SiEWindowTransformation Trans
        {
            get { return trans; }
        }
    }
}
