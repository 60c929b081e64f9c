/*
 * Tool-aid item holding a slider. Each item info update passes its range to the "ToolAidSlider"
 * element in the template, and the value change event is hooked the first time that element is
 * found. Slider changes are sent back as single clicks carrying the new range, while icon clicks
 * are ignored.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
    class SiCIconPresenterButtonToolAidBaseSlider : SiCIconPresenterButtonToolAidBase
    {
        private SiCSlider _slider;
        private bool _sliderEventsRegistered;

        protected override string TemplateName
        {
            get { return "SiRIconPresenterTemplateToolAidContentSlider"; }
        }

        /// <summary>
        /// Detaches the handler only if it was attached.
        /// </summary>
        ~SiCIconPresenterButtonToolAidBaseSlider()
        {
            if(_sliderEventsRegistered)
            {
                _slider.SliderValueChanged -= SliderValueChanged;
            }
        }

        protected override void OnItemInfoChanged(VelleVan.Consts.SiSListItemInfoBase oldItemInfo, VelleVan.Consts.SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);
            if (newItemInfo == null)
            {
                return;
            }
            VelleVan.Consts.SiSToolAidItemInfo info = newItemInfo as SiSToolAidItemInfo;
            // Assumes a tool-aid info; its range is passed to the slider on every update.
            SetupSlider(info.m_rangeInfo);
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            //Ignore
        }

        protected void SetupSlider( SiSRangeInfo info )
        {
            if(ValidateSlider() )
            {
                _slider.SetupSlider(info);
            }

            // The flag makes the subscription happen once. While the slider is missing from the
            // template nothing is hooked, and a later update tries again.
            if( !_sliderEventsRegistered && _slider != null )
            {
                _slider.SliderValueChanged += SliderValueChanged;
                _sliderEventsRegistered = true;
            }
        }

        private bool ValidateSlider()
        {
            if (_slider != null)
                return true;

            _slider = (SiCSlider)IconPresenter.Template.FindName("ToolAidSlider", IconPresenter);
            if( _slider != null )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Overwrites the current item info's range with the slider's before sending, so the item
        /// info keeps the new range afterwards.
        /// </summary>
        private void SliderValueChanged(object sender, SiSRangeInfoEventArgs e)
        {
            SiSMessageWFASelectionListData message = new SiSMessageWFASelectionListData();
            message.selectionListKey = ListKey;
            message.selectionClickType = SiESelectionClickType.SINGLE_CLICK;
            message.m_ToolAidItemInfo = (VelleVan.Consts.SiSToolAidItemInfo)ItemInfo;
            message.m_ToolAidItemInfo.m_rangeInfo = e.Info;
            SendResponse(message);
        }
    }
}
