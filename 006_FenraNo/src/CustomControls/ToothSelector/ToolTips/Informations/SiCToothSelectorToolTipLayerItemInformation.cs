namespace FenraNo.CustomControls.ToothSelector.ToolTips.Informations
{
    /// <summary>
    /// The row of one layer of a restoration: its design mode, restoration type and layer number,
    /// each with its title.
    /// </summary>
    public class SiCToothSelectorToolTipLayerItemInformation : SiCToothSelectorToolTipInformationBase
    {
        public string DesignMode { get; set; }

        public string DesignModeTitle { get; set; }

        public string RestorationType { get; set; }

        public string RestorationTypeTitle { get; set; }

        public string CurrentLayer { get; set; }

        public string CurrentLayerTitle { get; set; }
    }
}
