using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Change of the instruments (burs) of the mill: the burs of both sides, the buttons, and the device and calibration specimen to show.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIInstrumentsChangeData : SiSItemInfoBase
    {
        public SiCNewMillContextKey keyContext;
        public SiCNewMillSelectionListKey selectionListKey;
        public string sStatusMessage;
        public string sRestorationID;
        public bool? isListSelectionEnabled;
        public bool? isClearBurListsFirst;
        public SiSNewMillBurs LeftBurs;
        public SiSNewMillBurs RightBurs;
        public SiSNewMillSelectionListButton StartButton;
        public SiSNewMillSelectionListButton StopButton;
        public SiEDeviceType eDeviceType;
        public SiENewMillCalibSpecimen eCalibSpecimen;
    }
}
