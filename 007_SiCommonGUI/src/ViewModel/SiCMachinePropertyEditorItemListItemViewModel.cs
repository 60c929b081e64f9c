/*
 * Represents one option inside a list-type machine property, such as a radio-button group. It
 * takes its id, header and description from partial updates. It keeps the header and description
 * it receives in OriginalValue. It reports back a copy of that data carrying the current
 * selection. The owning viewmodel sets GroupName, IsFirst and IsLast.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using System.Windows;

namespace SiCommonGUI.ViewModel
{
	/// <summary>
	///   Defines a singel list item of a <see cref="SiCommonGUI.ViewModel.SiCMachinePropertyEditorItemRadioButtonViewModel">SiCMachinePropertyEditorItemRadioButtonViewModel</see> and <see cref="SiCommonGUI.ViewModel.SiCMachinePropertyEditorItemComboBoxViewModel">SiCMachinePropertyEditorItemComboBoxViewModel</see> - class
	/// </summary>
	public class SiCMachinePropertyEditorItemListItemViewModel : SiCMasterDetailControlItemViewModel<SiSMachinePropertyListItemInfo>
	{
		#region Dependency properties

        /// <summary>
        /// Every item of one radio-button property gets the same value. That viewmodel generates a
        /// GUID string once per instance.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.Register(
                                                                                                  "GroupName",
                                                                                                  typeof (string),
                                                                                                  typeof (SiCMachinePropertyEditorItemListItemViewModel),
                                                                                                  new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Recomputed by the owner whenever items are added, removed or reset. A lone item is both
        /// first and last.
        /// </summary>
        public static readonly DependencyProperty IsLastProperty = DependencyProperty.Register(
                                                                                                  "IsLast",
                                                                                                  typeof(bool),
                                                                                                  typeof(SiCMachinePropertyEditorItemListItemViewModel),
                                                                                                  new FrameworkPropertyMetadata(false));

        /// <summary>
        /// True only for the item at index 0 of the owner's collection.
        /// </summary>
        public static readonly DependencyProperty IsFirstProperty = DependencyProperty.Register(
                                                                                                  "IsFirst",
                                                                                                  typeof(bool),
                                                                                                  typeof(SiCMachinePropertyEditorItemListItemViewModel),
                                                                                                  new FrameworkPropertyMetadata(false));

		#endregion Dependency properties

		#region Properties
		[System.ComponentModel.Browsable(false)]
        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsLast
        {
            get { return (bool)GetValue(IsLastProperty); }
            set { SetValue(IsLastProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsFirst
        {
            get { return (bool)GetValue(IsFirstProperty); }
            set { SetValue(IsFirstProperty, value); }
        }
		#endregion Properties

		#region Delegates, events, enums and its EventArgs
		#endregion Delegates, events, enums and its EventArgs

		#region Constructors
		/// <summary>
		/// The original value is handed to the base unchanged; header, description and id are
		/// filled by the update path.
		/// </summary>
		public SiCMachinePropertyEditorItemListItemViewModel(SiSMachinePropertyListItemInfo originalValue) 
			: base(originalValue)
		{
		}
		#endregion Constructors

		#region Public methods
		/// <summary>
		///   Converts a <see cref="SiCommonGUI.ViewModel.SiCMachinePropertyEditorItemListItemViewModel"> SiCMachinePropertyEditorItemListItemViewModel </see> object to its <see cref="VelleVan.Consts.SiSMachinePropertyListItemInfo"> SiSMachinePropertyListItemInfo </see> counterpart.
		/// </summary>
		public SiSMachinePropertyListItemInfo GetListItemInfo()
		{ 
			// Deep copy so that setting isSelected does not touch OriginalValue. Header and
			// description in the result come from OriginalValue, which OnUpdateOriginalValue keeps
			// current.
			SiSMachinePropertyListItemInfo result = SiCDeepCopyHelper.DeepCopy(OriginalValue);

			result.isSelected = IsSelected;

			return result;
		}

        
		#endregion Public methods

		#region Protected methods
		/// <summary>
		/// Id always follows m_MachinePropertyListItemID. Header and description change only when
		/// the update does not carry the ignore marker.
		/// </summary>
		protected override void OnUpdate(VelleVan.Consts.SiSMachinePropertyListItemInfo updateValue)
		{
			base.OnUpdate(updateValue);

			if (updateValue != null)
			{
                Id = updateValue.m_MachinePropertyListItemID;

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                {
                    Header = updateValue.m_sHeader;
                }

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sDescription))
                {
                    Description = updateValue.m_sDescription;
                }
			}
		}

		/// <summary>
		/// Mirrors non-ignored header and description into OriginalValue so later GetListItemInfo
		/// copies contain them.
		/// </summary>
		protected override void OnUpdateOriginalValue(SiSMachinePropertyListItemInfo updateValue)
		{
			base.OnUpdateOriginalValue(updateValue);

			if (updateValue != null)
			{
				if (!SiSStringTemplates.IsIgnore(updateValue.m_sDescription))
				{
					OriginalValue.m_sDescription = updateValue.m_sDescription;
				}

				if (!SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
				{
					OriginalValue.m_sHeader = updateValue.m_sHeader;
				}
			}
		}
		#endregion Protected methods

		#region Event delegates
		#endregion Event delegates

		#region Private methods
		#endregion Private methods
	}
}
