/*
 * Starts and stops a spinning-wheel busy indicator by looking up the storyboard resource
 * sbSpinningWheel and calling Begin or Stop on it.
 */
using System.Windows;              // FrameworkElement
using System.Windows.Controls;     // UserControl
using System.Windows.Media.Animation;

namespace SiCommonGUI.Controls
{
    public partial class SiCWorkingIndicatorSpinningWheel : UserControl
    {
        public SiCWorkingIndicatorSpinningWheel()
        {
            InitializeComponent();
        }

        public void StartAnimation()
        {
            // The key must resolve to a Storyboard. FindResource throws when the key is not found.
            Storyboard sb = this.FindResource("sbSpinningWheel") as Storyboard;
            sb.Begin();
        }

        public void StopAnimation()
        {
            Storyboard sb = this.FindResource("sbSpinningWheel") as Storyboard;
            sb.Stop();
        }
    }
}
