/*
 * Bar of live-view sub-option buttons that skips the inherited anchoring step. It shows a
 * separator after a visible button only when that button's slider is active and another visible
 * button follows it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCIconPresenterBarAcqLiveViewSubOption : SiCIconPresenterBarAcqLiveViewOption
    {
        static SiCIconPresenterBarAcqLiveViewSubOption()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCIconPresenterBarAcqLiveViewSubOption), new FrameworkPropertyMetadata(typeof(SiCIconPresenterBarAcqLiveViewSubOption)));
        }

        protected override void SetAnchor()
        {
            return;
        }

        /// <summary>
        /// Only buttons whose isVisible is true are ranked; null counts as hidden, and hidden
        /// buttons keep whatever separator state they already had. Example: visible A (slider on),
        /// B (off), C (on) gives A Visible, and B and C Collapsed, C because it is the last visible
        /// button.
        /// </summary>
        protected override void ValidateSeparatorVisibility()
        {
            List<SiCIconPresenterButtonAcqLiveViewOption> visibleItems =
                new List<SiCIconPresenterButtonAcqLiveViewOption>();

            foreach (SiCIconPresenterButtonAcqLiveViewOption item in Items)
            {
                if (item.OptionInfo.isVisible.HasValue && item.OptionInfo.isVisible.Value)
                    visibleItems.Add(item);
            }

            foreach(SiCIconPresenterButtonAcqLiveViewOption item in visibleItems)
            {
                if (item.OptionInfo.m_SliderActive.HasValue &&
                    item.OptionInfo.m_SliderActive.Value &&
                    visibleItems.IndexOf(item) < visibleItems.Count - 1)
                {
                    item.SeparatorVisibility = Visibility.Visible;
                }
                else
                {
                    item.SeparatorVisibility = Visibility.Collapsed;
                }
            }
        }
    }
}
