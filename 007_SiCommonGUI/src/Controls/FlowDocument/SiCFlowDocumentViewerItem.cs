/*
 * Extends DocumentViewerBase only with a PageNumber property and a default-style registration.
 * Nothing in the class reads PageNumber itself. It is simply stored for bindings and the template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SiCommonGUI.Controls.FlowDocument
{
	/// <summary>
    /// A Control for displaying digital Content in an item of a SicFlowDocumentViewer
    /// </summary>
	public class SiCFlowDocumentViewerItem : DocumentViewerBase
	{
		#region Dependency Properties
		/// <summary>
		/// Registered without metadata, so PageNumber defaults to 0, accepts any int including
		/// negatives, and raises no change callback.
		/// </summary>
		public static readonly DependencyProperty PageNumberProperty = DependencyProperty.Register("PageNumber",
																									typeof(int),
																									typeof(SiCFlowDocumentViewerItem));

		/// <summary>
		/// These attributes only affect how designer property grids list the property. They have no
		/// effect at runtime.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt zurück oder setzt die Seitenzahl, die aus dem FlowDocument angezeigt werden soll.")]
		public int PageNumber
		{
			get { return (int)GetValue(PageNumberProperty); }
			set { SetValue(PageNumberProperty, value); }
		}
		#endregion //Dependency Properties

		public SiCFlowDocumentViewerItem()
		{
		}

		/// <summary>
		/// Without this override the control would inherit the DocumentViewerBase style key and not
		/// find its own template.
		/// </summary>
		static SiCFlowDocumentViewerItem()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFlowDocumentViewerItem), new FrameworkPropertyMetadata(typeof(SiCFlowDocumentViewerItem)));
		}

	}
}
