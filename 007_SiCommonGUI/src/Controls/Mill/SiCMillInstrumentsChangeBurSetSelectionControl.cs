using System;
using System.Windows;
using System.Windows.Controls;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill

{
	/// <summary>
	/// Stellt ein Steuerelement bereit, mit dem in der LockScreen-Page eine Bursetselektion durchgeführt werden kann.
	/// </summary>
	[TemplatePart(Name = TemplatePartNameBur1, Type = typeof(CheckBox))]
	[TemplatePart(Name = TemplatePartNameBur2, Type = typeof(CheckBox))]
	public class SiCMillInstrumentsChangeBurSetSelectionControl : SiCMillBurSetSelectionControl
	{
		#region Consts
		private const string TemplatePartNameBur1 = "PART_Bur1";
		private const string TemplatePartNameBur2 = "PART_Bur2";
		#endregion

		#region Fields

		private CheckBox _bur1;
		private CheckBox _bur2;

		#endregion

		#region ctor

		/// <summary>
		/// Creates an instance of <see cref="SiCMillInstrumentsChangeBurSetSelectionControl"/>
		/// </summary>
		/// <param name="data"><see cref="SiSMessageGUINewMillSelectionListData"/> data for the control</param>
		public SiCMillInstrumentsChangeBurSetSelectionControl(SiSMessageGUINewMillSelectionListData data)
		{
			// The data goes into the inherited SelectionData before any template is applied.
			SelectionData = data;
		}

		static SiCMillInstrumentsChangeBurSetSelectionControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillInstrumentsChangeBurSetSelectionControl),
				new FrameworkPropertyMetadata(typeof(SiCMillInstrumentsChangeBurSetSelectionControl)));
		}
		#endregion
		#region Overrides

		/// <summary>
		///  When overridden in a derived class, is invoked whenever application code or internal processes 
		///  (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, 
		///  this means the method is called just before a UI element displays in an application.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Both checkbox parts are optional. If a part is missing or is not a CheckBox, it
			// stays null and gets no click handler.
			_bur1 = GetTemplateChild(TemplatePartNameBur1) as CheckBox;
			if (_bur1 != null)
			{
				// Both checkboxes share one handler, so a click on either one runs
				// OnBurSetClicked.
				_bur1.Click += OnBurSetClicked;
			}

			_bur2 = GetTemplateChild(TemplatePartNameBur2) as CheckBox;
			if (_bur2 != null)
			{
				_bur2.Click += OnBurSetClicked;
			}

			// Unloaded is subscribed every time the template is applied, not just once in the
			// constructor.
			Unloaded += OnUnloaded;
		}

		#endregion

	}
}
