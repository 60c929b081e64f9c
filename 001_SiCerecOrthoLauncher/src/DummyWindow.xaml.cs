/*
 * Builds the window's components, then starts the supplied process from its constructor.
 */
using System.Diagnostics;
using System.Windows;

namespace SiCerecOrthoLauncher
{
    public partial class DummyWindow : Window
    {
        public DummyWindow(Process appProcess)
        {
            InitializeComponent();
            // A failure to start propagates out of the constructor, so no window is returned.
            appProcess.Start();
        }
    }
}
