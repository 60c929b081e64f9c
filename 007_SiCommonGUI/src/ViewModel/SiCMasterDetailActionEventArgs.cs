/*
 * Event data carrying one master-detail command value of type T, set at construction and read-only
 * afterwards.
 */
namespace SiCommonGUI.ViewModel
{
    using System;

    public class SiCMasterDetailActionEventArgs<T> : EventArgs
    {
        public T CurrentMasterDetailCommand { get; private set; }

        public SiCMasterDetailActionEventArgs(T currentMasterDetailCommand)
        {
            CurrentMasterDetailCommand = currentMasterDetailCommand;
        }
    }
}
