using System.ComponentModel;
using System.Windows;

using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	/// <summary>
	/// Repräsentiert in der <see cref="SiCSidePanelItemViewModel"/> den zweckgebundenen <see cref="VelleVan.Consts.SiEListItemType.Separator"/>.
	/// </summary>
	public class SiCSeparatorViewModel : SiCSidePanelItemViewModel
	{
		/// <summary>
		/// Identifkations-keys der Elemente 
		/// </summary>
		public enum SeparatorType
		{
			/// <summary>
			/// Horizontale Linie für das Datancontrol
			/// </summary>
			Line,

			/// <summary>
			/// Ausgeblende Horizontale Linie für das Datancontrol
			/// </summary>
            LineFaded,

			/// <summary>
			/// Leerraum
			/// </summary>
			Spacer
		}

		/// <summary>
		/// Dependency-Property für den aktuellen Separator-Type.
		/// </summary>
		public static readonly DependencyProperty CurrentSeparatorTypeProperty =
			DependencyProperty.Register("CurrentSeparatorType", typeof(SeparatorType), typeof(SiCSeparatorViewModel), new FrameworkPropertyMetadata(SeparatorType.Line));

		/// <summary>
		/// Ruft den eingestellten <see cref="SeparatorType"/> ab oder legt ihn fest.
		/// </summary>
		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Gibt an, welche Art von Separator dargestellt werden soll.")]
		public SeparatorType CurrentSeparatorType
		{
			// The CLR wrapper only forwards to the dependency property; bindings and styles set
			// the value through the property system directly, so logic added here would be
			// bypassed.
			get { return (SeparatorType)GetValue(CurrentSeparatorTypeProperty); }
			// Values set here take precedence over the registered default Line and over style
			// setters, per the WPF value precedence rules.
			set { SetValue(CurrentSeparatorTypeProperty, value); }
		}

		/// <summary>
		/// Konstruktor, der die ViewModel-Instanz zu einem übergebenen <see cref="SiIListItemInfoAdapterViewModel"/> instantiiert.
		/// </summary>
		/// <param name="itemInfoAdapter"><see cref="SiIListItemInfoAdapterViewModel"/>, dessen Daten verwendet werden sollen.</param>
		public SiCSeparatorViewModel(SiIListItemInfoAdapterViewModel itemInfoAdapter) : base(itemInfoAdapter) 
		{
		}
	}
}
