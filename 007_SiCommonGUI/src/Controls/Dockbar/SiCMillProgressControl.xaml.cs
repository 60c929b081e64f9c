/*
 * Shows a mill progress or error indicator by switching among templated visual states.
 * ProgressValue picks one of eleven steps and moves both the SpinnerState and ErrorStates groups
 * to that step together. ProgressType picks a state in the separate TypeSwitches group. Both
 * properties drive the states through static change callbacks. OnApplyTemplate replays both
 * properties, because state changes requested before the template exists have nothing to act on.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Dockbar
{
	/// <summary>
	/// A Control for displaying a Evvovik Dockbar Mill Progress
	/// </summary>
	[TemplateVisualState(Name = "noprogress", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress0", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress1", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress2", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress3", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress4", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress5", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress6", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress7", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress8", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress9", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "progress10", GroupName = "SpinnerState")]
	[TemplateVisualState(Name = "error0", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error1", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error2", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error3", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error4", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error5", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error6", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error7", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error8", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error9", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "error10", GroupName = "ErrorStates")]
	[TemplateVisualState(Name = "switchP", GroupName = "TypeSwitches")]
	[TemplateVisualState(Name = "switchE", GroupName = "TypeSwitches")]
	public class SiCMillProgressControl : Control
	{
		// Selects which of the two TypeSwitches states is active.
		public enum SiEProgressType
		{
			Progress,
			Error
		}
		#region Dependency Properties

		// Defaults to 0, which maps to step 0 and not to the noprogress state.
		public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof(double), typeof(SiCMillProgressControl), new FrameworkPropertyMetadata(0d, ProgressValuePropertyChanged));

		public static readonly DependencyProperty ProgressTypeProperty = DependencyProperty.Register("ProgressType", typeof(SiEProgressType), typeof(SiCMillProgressControl), new FrameworkPropertyMetadata(SiEProgressType.Progress, ProgressTypePropertyChanged));

		public double ProgressValue
		{
			get { return (double) GetValue(ProgressValueProperty); }
			set { SetValue(ProgressValueProperty, value); }
		}

		public SiEProgressType ProgressType
		{
			get {return (SiEProgressType) GetValue(ProgressTypeProperty);}
		    set { SetValue(ProgressTypeProperty, value); }
		}

		private static void ProgressValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SiCMillProgressControl pc = (SiCMillProgressControl)d;
			double progressValue = (double)e.NewValue;

			UpdateProgressValue(pc, progressValue);
		}

		// Clamps to [0, 1], then truncates to a step from 0 to 10. For example, 0.37 gives 3.7 and
		// then 3, so progress3 and error3. Values 1.5 and 1.0 both reach progress10, -0.2 gives
		// progress0, and 0.99 stays at progress9 because the cast truncates rather than rounds.
		private static void UpdateProgressValue(SiCMillProgressControl progressControl, double value)
		{
			//Clamp Value
			var progress = Math.Max(Math.Min(1, value), 0);
			int progressStepValue = (int)(progress * 10);

			//progress is always synchronized with the error states
			//used for the Switch Placeholder in Dockbar
			VisualStateManager.GoToState(progressControl, $"progress{progressStepValue}", true);
			// Both groups get the same step name, so switching the TypeSwitches state shows the
			// matching error step without recomputing anything.
			VisualStateManager.GoToState(progressControl, $"error{progressStepValue}", true);
		}

		private static void ProgressTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SiCMillProgressControl pc = (SiCMillProgressControl)d;
			UpdateProgressType(pc, (SiEProgressType)e.NewValue);
		}

		// Always uses animated transitions. A value outside the two enum members, such as a cast
		// integer, throws.
		private static void UpdateProgressType(SiCMillProgressControl progressControl, SiEProgressType newValue)
		{
			switch (newValue)
			{
				case SiEProgressType.Progress:
					VisualStateManager.GoToState(progressControl, "switchP", true);
					break;
				case SiEProgressType.Error:
					VisualStateManager.GoToState(progressControl, "switchE", true);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion Dependency Properties

		#region Overrides
		// The property-changed callbacks only fire on changes, so values set before the template
		// was applied, including the defaults, would otherwise never reach the visual states.
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The type is applied before the value, matching the order of the two state groups the
			// value step drives.
			UpdateProgressType(this, ProgressType);
			UpdateProgressValue(this, ProgressValue);
		}
		#endregion Overrides
	}
}
