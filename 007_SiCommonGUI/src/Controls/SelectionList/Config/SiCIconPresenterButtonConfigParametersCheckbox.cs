/*
 * A list item button for option-type configuration parameters that shows a checked state and asks
 * for it to be toggled when clicked. When a new item info arrives it picks a template once, takes
 * the checked state from m_checkedInfo and refreshes its view model. A click sends a deep copy of
 * the info with the inverted state instead of changing IsChecked, so the shown state changes only
 * when an updated info comes back.
 */
using System;
using System.ComponentModel;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Diagnostics;
using FenraNo.Helpers;

namespace SiCommonGUI.Controls.SelectionList.Config
{
	internal class SiCIconPresenterButtonConfigParametersCheckbox : SiCIconPresenterButton, INotifyPropertyChanged
	{
		private bool isChecked;
		/// <summary>
		/// Set only by a click; until the first click GetAutomationIdentification returns null.
		/// </summary>
		private SiSConfigParametersInfo _parametersInfo;
		private string _templateName;

		/// <inheritdoc />
		public SiSConfigParametersInfo ParameterInfo => (SiSConfigParametersInfo)ItemInfo;

		#region constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SiCIconPresenterButtonConfigParametersCheckbox"/> class.
		/// </summary>
		public SiCIconPresenterButtonConfigParametersCheckbox()
		{
			ConfigParamsVM = new SiCConfigParametersInfoViewModel();
			// The view model becomes the DataContext, so bindings in the loaded template resolve
			// against it rather than against the button.
			DataContext = ConfigParamsVM;

		}

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region IsChecked
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="SiCIconPresenterButtonConfigParametersCheckbox"/> is checked.
		/// </summary>
		/// <value>
		///   <c>true</c> if checked; otherwise, <c>false</c>.
		/// </value>
		public bool IsChecked
		{
			get => isChecked;
			set
			{
				isChecked = value;
				// The event is raised on every set, even when the value has not changed.
				InvokePropertyChanged(new PropertyChangedEventArgs("IsChecked"));
			}
		}

		protected override string TemplateName => _templateName;

		private SiCConfigParametersInfoViewModel ConfigParamsVM { get; set; }
		#endregion

		#region InvokePropertyChanged
		/// <summary>
		/// Invokes the property changed event for two-way databinding
		/// </summary>
		/// <param name="e">The <see cref="PropertyChangedEventArgs"/> that should be sent.</param>
		public void InvokePropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}

		#endregion


		/// <inheritdoc />
		protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
		{
			var msg = new SiSMessageWFASelectionListData
			{
				selectionListKey = ListKey,
				selectionClickType = clickType,
				m_ParameterInfo = SiCDeepCopyHelper.DeepCopy(
					(SiSConfigParametersInfo)ItemInfo)
			};

			msg.m_ParameterInfo.m_checkedInfo.isSelected = !IsChecked;
			_parametersInfo = msg.m_ParameterInfo;

			SendResponse(msg);
		}

		/// <inheritdoc />
		protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
		{
			base.OnItemInfoChanged(oldItemInfo, newItemInfo);

			if (!(newItemInfo is SiSConfigParametersInfo paramInfo))
			{
				return;
			}

			// The template is chosen once: later infos, even with another parameter type, keep the
			// first name. For parameter types outside these four the name stays empty,
			// LoadTemplate still runs, and the choice is tried again on the next info.
			if (String.IsNullOrEmpty(_templateName))
			{
				if (paramInfo.m_eParameters == SiEConfigParameters.eICBLP ||
				    paramInfo.m_eParameters == SiEConfigParameters.eIOBP)
				{
					_templateName = @"SiRConfigParameterOptionButton";
				}

				if (paramInfo.m_eParameters == SiEConfigParameters.eIEB)
				{
					_templateName = @"SiRConfigParameterCheckButton";
				}

				if (paramInfo.m_eParameters == SiEConfigParameters.eIBLP)
				{
					_templateName = @"SiRConfigParameterCheckButton";
				}

				LoadTemplate();
			}

			// A null isSelected leaves the current checked state as it is.
			if (paramInfo.m_checkedInfo.isSelected.HasValue)
			{
				IsChecked = paramInfo.m_checkedInfo.isSelected.Value;
			}

			ConfigParamsVM.Update(paramInfo, true);
		}

		/// <inheritdoc />
		protected override object GetAutomationIdentification()
		{
			if (_parametersInfo != null)
			{
				return _parametersInfo.m_eParameters;
			}
			return null;
		}

		/// <inheritdoc />
		public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
		{
			// Items match on parameter type plus group ID compared case-insensitively, so "GroupA"
			// and "groupa" count as the same item.
			return info is SiSConfigParametersInfo paramInfo
			       && ParameterInfo.m_eParameters == paramInfo.m_eParameters
			       && String.Compare(ParameterInfo.m_sGroupID, paramInfo.m_sGroupID, true) == 0;
		}
	}
}
