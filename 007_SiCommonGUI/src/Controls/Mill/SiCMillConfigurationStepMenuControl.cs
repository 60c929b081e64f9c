/*
 * User control that builds a step menu adapter on first use through an overridable factory and
 * keeps the adapter's visibility matched to its own.
 */
using System.Windows.Controls;
using System.Windows;
using SiCommonGUI.Controls.StepMenu;

namespace SiCommonGUI.Controls.Mill
{
    public class SiCMillConfigurationStepMenuControl : UserControl
    {
        public SiCMillConfigurationStepMenuControl()
        {
            IsVisibleChanged += SiCMillUsedBursSelectionControl_IsVisibleChanged;
        }

        SiCStepMenuAdapter _stepMenuAdapter;

        internal SiCStepMenuAdapter StepMenuAdapter
        {
            get
            {
                if (_stepMenuAdapter == null)
                {
                    _stepMenuAdapter = CreateStepMenuAdapter();
                }

                return _stepMenuAdapter;
            }
        }

        /// <summary>
        /// Subclasses must override this, because the base returns null and the visibility handler
        /// dereferences the adapter. A null result is not cached, so each access retries creation.
        /// </summary>
        protected virtual SiCStepMenuAdapter CreateStepMenuAdapter()
        {
            return null;
        }

        void SiCMillUsedBursSelectionControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The first visibility change also creates the adapter if none exists yet.
            StepMenuAdapter.IsVisible = this.IsVisible;
        }
    }
}
