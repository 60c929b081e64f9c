namespace FenraNo.CustomControls.ToothSelector.ToolTips.Informations
{
    /// <summary>
    /// A row of the tooth selector's tool tip: a title and its value. The row's type picks the
    /// template it is shown with.
    /// </summary>
    public class SiCToothSelectorToolTipInformationBase
    {
        public string FirstColumn { get; set; }

        public string SecondColumn { get; set; }
    }
}
