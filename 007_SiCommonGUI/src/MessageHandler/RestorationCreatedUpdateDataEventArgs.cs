using VelleVan.Consts;
using FenraNo;

namespace SiCommonGUI.MessageHandler
{
    /// <summary>
    /// Carries the update of the created restoration elements to the tooth selector.
    /// </summary>
    public class RestorationCreatedUpdateDataEventArgs : SiCHandledEventArgs<SiSRestorationCreatedUpdateData>
    {
        public RestorationCreatedUpdateDataEventArgs(SiSRestorationCreatedUpdateData data) : base(data) { }
    }
}
