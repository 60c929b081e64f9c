/*
 * A VisualStateManager for SiCArrowTabButtonControl that blocks every state transition except
 * "Active" while the button's IsActiveTab is true. Hover, press or Normal transitions therefore
 * cannot replace the active look. Unknown states are rejected before anything else.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls
{
    public class SiCArrowTabButtonVSM : VisualStateManager
    {
        public SiCArrowTabButtonVSM()
        {
        }

        protected override bool GoToStateCore(
            FrameworkElement control,
            FrameworkElement stateGroupsRoot,
            string stateName,
            VisualStateGroup group,
            VisualState state,
            bool useTransitions)
        {
            if (state == null)
            {
                return false;
            }

            // The cast requires every control using this manager to be a SiCArrowTabButtonControl;
            // any other type throws InvalidCastException.
            SiCArrowTabButtonControl button = (SiCArrowTabButtonControl)control;

            // Returning false reports the transition as not performed and leaves the current
            // Active state in place.
            if (button.IsActiveTab == true && stateName != "Active")
            {
                return false;
            }

            return base.GoToStateCore(control, stateGroupsRoot, stateName, group, state, useTransitions);
        }
    }
}
