/*
 * Builds a mill instrumentation container from its XAML markup, applying the control template
 * before storing the supplied control data, and hands message registration and unregistration
 * straight to the base class without adding anything.
 */
using VelleVan.Consts;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Mill
{
    public partial class SiCMillInstrumentsChangeContainer : SiCMillInstrumentationContainer
    {
        public SiCMillInstrumentsChangeContainer(SiSMessageGUIControlData controlData)
        {
            InitializeComponent();
            this.ApplyTemplate();

            ControlData = controlData;
        }

        protected override void RegisterMessages()
        {
            base.RegisterMessages();
        }

        protected override void UnregisterMessages()
        {
            base.UnregisterMessages();
        }
    }
}
