/*
 * Lookless control with a single IsBehindGroup flag, default false, that its theme style can bind
 * or trigger on. It has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Dockbar
{
	public class SiCQuadrantSeparator : Control
	{
		#region Dependency Properties

		public static readonly DependencyProperty IsBehindGroupProperty = DependencyProperty.Register("IsBehindGroup", typeof(bool), typeof(SiCQuadrantSeparator), new FrameworkPropertyMetadata(false));

		public bool IsBehindGroup
		{
			get { return (bool)GetValue(IsBehindGroupProperty); }
			set { SetValue(IsBehindGroupProperty, value); }
		}
		#endregion //Dependency Properties

		#region Constructors

		/// <summary>
		/// Points DefaultStyleKey at this type so WPF resolves the control's template from the
		/// theme style keyed by SiCQuadrantSeparator.
		/// </summary>
		static SiCQuadrantSeparator()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCQuadrantSeparator), new FrameworkPropertyMetadata(typeof(SiCQuadrantSeparator)));
		}
		#endregion //Constructors
	}
}
