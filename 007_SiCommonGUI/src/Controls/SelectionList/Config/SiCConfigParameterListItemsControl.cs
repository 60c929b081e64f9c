/*
 * An ItemsControl that feeds configuration parameters into two list models and a details object.
 * Each add, update and remove first marks the info as new-parameter mode, then routes by
 * m_eParameters: eICBLP, eIBLP, eIOBP and eIEB go to ParameterOptionModel, all other values to
 * ParameterModel. Only infos on the ParameterModel path can reach ParameterDetails, and only when
 * selected. Key, list type, visibility, container type and selected item come from ParameterModel
 * alone.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.Windows;
using FenraNo.Base;
using FenraNo.Diagnostics;
using FenraNo.SelectionList;
using FenraNo.SelectionList.FlowDocument;
using FenraNo.SelectionList.List;

namespace SiCommonGUI.Controls.SelectionList.Config
{
	public class SiCConfigParameterListItemsControl : ItemsControl, SiISelectionList, SiISelectionList<SiSListItemInfoBase, SiESelectionListType>
	{
		public static readonly DependencyProperty ParameterModelProperty = DependencyProperty.Register(
			"ParameterModel",
			typeof(SiCConfigParameterListModel),
			typeof(SiCConfigParameterListItemsControl));

		public static readonly DependencyProperty ParameterOptionModelProperty = DependencyProperty.Register(
			"ParameterOptionModel",
			typeof(SiCConfigParameterOptionListModel),
			typeof(SiCConfigParameterListItemsControl));

		public static readonly DependencyProperty ParameterDetailsProperty = DependencyProperty.Register(
			"ParameterDetails",
			typeof(SiCConfigParameterDetails),
			typeof(SiCConfigParameterListItemsControl));

		public SiCConfigParameterListModel ParameterModel
		{
			get => (SiCConfigParameterListModel)GetValue(ParameterModelProperty);
			set => SetValue(ParameterModelProperty, value);
		}

		public SiCConfigParameterOptionListModel ParameterOptionModel
		{
			get => (SiCConfigParameterOptionListModel)GetValue(ParameterOptionModelProperty);
			set => SetValue(ParameterOptionModelProperty, value);
		}

		public SiCConfigParameterDetails ParameterDetails
		{
			get => (SiCConfigParameterDetails)GetValue(ParameterDetailsProperty);
			set => SetValue(ParameterDetailsProperty, value);
		}

		/// <summary>
		/// The models are assigned per instance rather than as registered property defaults,
		/// because a dependency property default is one object shared by every control; this way
		/// each control gets its own lists.
		/// </summary>
		public SiCConfigParameterListItemsControl()
		{
			ParameterModel = new SiCConfigParameterListModel();
			ParameterOptionModel = new SiCConfigParameterOptionListModel();
			ParameterDetails = new SiCConfigParameterDetails();
		}

		/// <summary>
		/// Overriding the default style key makes WPF look up the theme style keyed to this type
		/// instead of the plain ItemsControl style.
		/// </summary>
		static SiCConfigParameterListItemsControl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
				typeof(SiCConfigParameterListItemsControl),
				new FrameworkPropertyMetadata(typeof(SiCConfigParameterListItemsControl)));
		}

		/// <summary>
		/// Gets or sets the type of the GUI element.
		/// </summary>
		/// <value>
		/// <para>The Type of the GUI element.</para>
		/// </value>
		public SiCSelectionListKey GuiElementKey
		{
			get => ParameterModel.GuiElementKey;
			set => ParameterModel.GuiElementKey = value;
		}

		/// <summary>
		/// AddRange skips both the new-parameter marking and the routing: the whole list goes to
		/// ParameterModel.
		/// </summary>
		public void AddRange(IList list)
		{
			ParameterModel.AddRange(list);
		}

		public void AddItem(SiSListItemInfoBase info)
		{
			SetNewParameterMode(info);

			// The cast throws InvalidCastException for any other info type, as does the marking
			// call just before it.
			SiSConfigParametersInfo paramInfo = (SiSConfigParametersInfo)info;

			switch (paramInfo.m_eParameters)
			{
				case SiEConfigParameters.eICBLP:
				case SiEConfigParameters.eIBLP:
				case SiEConfigParameters.eIOBP:
				case SiEConfigParameters.eIEB:

					ParameterOptionModel.AddItem(info);
					break;
				default:
					ParameterModel.AddItem(info);
					// ApplySelection runs only on this path, so a selected option-type parameter
					// never reaches ParameterDetails.
					ApplySelection(info);
					break;
			}
		}

		public bool UpdateItem(SiSListItemInfoBase info)
		{
			SetNewParameterMode(info);

			SiSConfigParametersInfo paramInfo = (SiSConfigParametersInfo)info;

			switch (paramInfo.m_eParameters)
			{
				case SiEConfigParameters.eICBLP:
				case SiEConfigParameters.eIBLP:
				case SiEConfigParameters.eIOBP:
				case SiEConfigParameters.eIEB:
					return ParameterOptionModel.UpdateItem(info);

				default:
					bool result = ParameterModel.UpdateItem(info);
					
					// Selection is applied even when the update returns false, so a selected info
					// still updates the details.
					ApplySelection(info);

					return result;
			}
		}

		public bool RemoveItem(SiSListItemInfoBase info)
		{
			SetNewParameterMode(info);

			SiSConfigParametersInfo paramInfo = (SiSConfigParametersInfo)info;
			
			switch (paramInfo.m_eParameters)
			{
				case SiEConfigParameters.eICBLP:
				case SiEConfigParameters.eIBLP:
				case SiEConfigParameters.eIOBP:
				case SiEConfigParameters.eIEB:

					return ParameterOptionModel.RemoveItem(info);
				default:
					return ParameterModel.RemoveItem(info);
			}
		}

		public void ClearItems()
		{
			ParameterModel.ClearItems();
			// ParameterDetails keeps its content when both lists are cleared.
			ParameterOptionModel.ClearItems();
		}

		/// <summary>
		/// Gets or sets the type of the selection list.
		/// </summary>
		/// <value>
		/// <para>The Type of the selection list.</para>
		/// </value>

		public SiESelectionListType SelectionListType
		{
			get => ParameterModel.SelectionListType;
			set => ParameterModel.SelectionListType = value;
		}

		/// <inheritdoc />
		public bool IsVisible
		{
			// This property hides the inherited UIElement.IsVisible; read through this type it
			// gives the model's flag, not WPF's computed visibility.
			get => ParameterModel.IsVisible;
			set => ParameterModel.IsVisible = value;
		}

		/// <inheritdoc />
		public bool ShowOnCrystalLayer()
		{
			return true;
		}

		/// <inheritdoc />
		public System.Type ContainerType => ParameterModel.ContainerType;

		/// <inheritdoc />
		public object GetSelectedItem()
		{
			return ParameterModel.GetSelectedItem();
		}

		/// <summary>
		/// Sets the new parameter mode.
		/// </summary>
		/// <param name="info">The info.</param>
		private void SetNewParameterMode(SiSListItemInfoBase info)
		{
			((SiSConfigParametersInfo)info).m_bNewParameterMode = true;
		}

		private void ApplySelection(SiSListItemInfoBase info)
		{
			if (info is SiSConfigParametersInfo paramInfo)
			{
				// A null isSelected counts as not selected; only an explicit true copies the info
				// into ParameterDetails.
				if (paramInfo.isSelected.HasValue && paramInfo.isSelected.Value)
				{
					ParameterDetails.SetParameterDetails(paramInfo);
				}
			}
		}

		bool SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled
		{
			// The interface's write-only IsEnabled is forwarded to the control's own
			// UIElement.IsEnabled, so it enables or disables the whole control rather than a
			// model.
			set => IsEnabled = value;
		}
	}
}
