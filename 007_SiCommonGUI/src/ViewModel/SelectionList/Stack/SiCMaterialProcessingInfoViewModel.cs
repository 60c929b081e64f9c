/*
 * Wraps a material processing record as a bindable list item exposing only its processing mode. A
 * new record announces ProcessingMode, and Update always copies the incoming mode, since the enum
 * field has no null state to mark it as absent.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    public class SiCMaterialProcessingInfoViewModel : SiCListItemInfoViewModel<SiSMaterialProcessing>
    {
        public EProcessingMode ProcessingMode
        {
            get => ItemInfo.eProcessingMode;
            private set => SetField(ref ItemInfo.eProcessingMode, value, () => ProcessingMode);
        }

        public SiCMaterialProcessingInfoViewModel(SiSMaterialProcessing itemInfo)
            : base(itemInfo)
        {
        }

        protected override void OnItemInfoChanged(SiSMaterialProcessing oldValue, SiSMaterialProcessing newValue)
        {
            base.OnItemInfoChanged(oldValue, newValue);

            OnPropertyChanged(() => ProcessingMode);
        }

        public override void Update(SiSMaterialProcessing updateInfo)
        {
            base.Update(updateInfo);

            ProcessingMode = updateInfo.eProcessingMode;
        }
    }
}
