/*
 * Starts and stops the sbSpinningWheel storyboard resource on demand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SiCommonGUI.Controls
{
	public partial class SiCWorkingIndicatorSpinningWheel : UserControl
	{
		public SiCWorkingIndicatorSpinningWheel()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// FindResource throws if the key is missing.
		/// </summary>
		public void StartAnimation()
		{		
			(this.FindResource("sbSpinningWheel") as Storyboard).Begin();
		}

		public void StopAnimation()
		{	
			(this.FindResource("sbSpinningWheel") as Storyboard).Stop();
		}
	}
}
