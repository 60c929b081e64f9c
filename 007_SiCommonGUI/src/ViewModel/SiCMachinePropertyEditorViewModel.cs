/*
 * Master-detail viewmodel for the generic-machines configuration. It builds one editor item per
 * machine property from incremental updates. The item type depends on the property's control type.
 * Remove and change messages are matched to existing items by m_MachinePropertyID. A helper sends
 * a command for a machine property to the selection-list manager.
 */
using System.Collections.Generic;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Collection;
using FenraNo.CustomControls;
using FenraNo.Manager;
using System.Windows.Threading;
using System.Windows;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.ViewModel
{
	/// <summary>
	///   Defines a machine property editor viewmodel - class
	/// </summary>
	public class SiCMachinePropertyEditorViewModel : SiCMasterDetailControlViewModel<SiSConfigGenericMachinesInfo>
	{
		#region Fields
		#endregion Fields

		#region Properties
		#endregion Properties
        
		#region Constructors
		public SiCMachinePropertyEditorViewModel()
			: base()
		{
            // The item count is not shown for this list.
            ShowItemsCount = false;
		}
        #endregion Constructors

		#region Public methods
		#endregion Public methods

		#region Protected methods
		/// <summary>
		/// Machines and properties are stripped from a deep copy of OriginalValue. Only the
		/// optional single property is put back, together with the command and its id. The result
		/// is sent as a detail-item click for the generic-machine property target.
		/// </summary>
		private void SendCurrentState(SiEGenericMachinesCommand currentCommand, int id, SiSMachinePropertyInfo machinePropertyInfo = null)
		{
			SiSConfigGenericMachinesInfo messageConfigInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue);
			messageConfigInfo.m_Machines = null;
            messageConfigInfo.m_MachineProperties = null;
            if (machinePropertyInfo != null)
            {
                messageConfigInfo.m_MachineProperties = new List<SiSMachinePropertyInfo>() { machinePropertyInfo };
            }
			messageConfigInfo.m_eMachinePropertyCommand = currentCommand;
			messageConfigInfo.m_CommandID = id;

            SiSMessageWFASelectionListData messageSelectionList = new SiSMessageWFASelectionListData();
            messageSelectionList.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.STMachineProperty, SiESelectionTargetKind.STKGenericMachine);
            messageSelectionList.selectionClickType = SiESelectionClickType.STKSCD_MouseClickedDetailItem;
            messageSelectionList.m_ConfigGenericMachineInfo = messageConfigInfo;


            SiCSelectionListManager.Instance.Send(messageSelectionList);
		}

		/// <summary>
		/// The header is translated only while empty. If the translation returns null, Header stays
		/// empty and the next update tries again.
		/// </summary>
		protected override void OnUpdate(VelleVan.Consts.SiSConfigGenericMachinesInfo updateValue)
		{
			base.OnUpdate(updateValue);

			if (updateValue != null && updateValue.m_MachineProperties != null)
			{
                if (string.IsNullOrEmpty(Header))
                {
                    object temp = SiCLanguageManager.TranslateString("IDS_MachinePropertiesHeader", "");

                    if (temp != null)
                    {
                        Header = temp.ToString();
                    }
                }

				foreach (SiSMachinePropertyInfo itemInfo in updateValue.m_MachineProperties)
				{
					if (itemInfo.eMsgAction == SiEMessageAction.Create)
					{
						SiCMachinePropertyEditorItemViewModel vm = null;

						// The control type picks the item viewmodel. An unlisted type leaves vm
						// null and the property is skipped.
						switch (itemInfo.m_eControlType)
						{
							case SiEMachineControlType.ComboBox:
                                vm = new SiCMachinePropertyEditorItemComboBoxViewModel(itemInfo);
								break;
							case SiEMachineControlType.List:
                                vm = new SiCMachinePropertyEditorItemListBoxViewModel(itemInfo);
								break;
							case SiEMachineControlType.RadioButton:
                                vm = new SiCMachinePropertyEditorItemRadioButtonViewModel(itemInfo);
								break;
							case SiEMachineControlType.Slider:
                                vm = new SiCMachinePropertyEditorItemSliderViewModel(itemInfo);
								break;
							case SiEMachineControlType.TextBox:
                                vm = new SiCMachinePropertyEditorItemTextBoxViewModel(itemInfo);
								break;

							default:
						    break;
						}

						if (vm != null)
						{
							ItemsVM.Add(vm);
						}
					}
					else
					{
						// remove first	because it is savier with this algorythm
						for (int i = ItemsVM.Count - 1; i >= 0; i--)
						{
                            // The loop walks backwards, so RemoveAt does not disturb the indexes
                            // still to be visited. It stops after a removal. Other actions update
                            // every item whose id matches.
                            SiCMachinePropertyEditorItemViewModel vm = ItemsVM[i] as SiCMachinePropertyEditorItemViewModel;
							if (vm.OriginalValue.m_MachinePropertyID == itemInfo.m_MachinePropertyID)
							{
								if (itemInfo.eMsgAction == SiEMessageAction.Remove) // Remove or change
								{
									ItemsVM.RemoveAt(i);
									break;
								}

								vm.Update(itemInfo, true);
							}
						} // End for

					} // End if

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
