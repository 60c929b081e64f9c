/*
 * Gives this bar its own default style, turns off the base class's anchoring, and sets the
 * separator of each visible option button. Separators are worked out only among visible items, so
 * hidden buttons never decide whether a neighbour shows one.
 */
using SiCommonGUI.Common;
using SiCommonGUI.UserControls.LiveoViewSubOptions;
using System.Collections.Generic;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    ///  UI Control of SubOption
    /// </summary>
    [Localizability(LocalizationCategory.NeverLocalize)]
    public class SiCIconPresenterBarAcqLiveViewSubOption : SiCIconPresenterBarAcqLiveViewOption
    {
        static SiCIconPresenterBarAcqLiveViewSubOption()
        {
            // Load default style
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCIconPresenterBarAcqLiveViewSubOption),
                new FrameworkPropertyMetadata(typeof(SiCIconPresenterBarAcqLiveViewSubOption)));
        }

        /// <summary>
        /// Empty override, so the base SetAnchor never runs for this bar.
        /// </summary>
        protected override void SetAnchor()
        {
            return;
        }

        protected override void ValidateSeparatorVisibility()
        {
            List<SiCIconPresenterButtonAcqLiveViewOption> visibleSliderOptions = new List<SiCIconPresenterButtonAcqLiveViewOption>();
            // A null or false isVisible counts as hidden, and hidden items keep their current
            // SeparatorVisibility.
            foreach (SiCIconPresenterButtonAcqLiveViewOption subOption in Items)
            {
                if (subOption.OptionInfo.isVisible.HasValue && subOption.OptionInfo.isVisible.Value)
                {
                    visibleSliderOptions.Add(subOption);
                }
            }

            foreach (SiCIconPresenterButtonAcqLiveViewOption subOption in visibleSliderOptions)
            {
                // For visible A (slider active), B (slider inactive) and C (slider active): A
                // shows a separator, B does not, and C does not because it is last.
                if (subOption.OptionInfo.m_SliderActive.HasValue && subOption.OptionInfo.m_SliderActive.Value && (visibleSliderOptions.IndexOf(subOption) < visibleSliderOptions.Count - 1))
                {
                    subOption.SeparatorVisibility = Visibility.Visible;
                }
                else
                {
                    subOption.SeparatorVisibility = Visibility.Collapsed;
                }

            }
        }
    }
}
