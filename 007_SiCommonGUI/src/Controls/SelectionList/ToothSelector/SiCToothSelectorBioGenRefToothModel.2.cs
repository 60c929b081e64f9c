/*
 * A single shared model that lets the user choose, per clicked tooth, between a contralateral copy
 * and BioGenrericRef, and posts the choice as a set-value response. The instance is created when
 * the type loads; its controller click handlers are attached in the constructor and attached or
 * detached as IsVisible changes. Adding or updating items first resets the controller's OK and UK
 * flags and active types, and clearing or completing a list update regenerates the selector items.
 */
using System;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.Windows;
using FenraNo.CustomControls.ToothSelector;
using FenraNo.CustomControls.ToothSelector.Model;
using FenraNo.Helpers;
using FenraNo.Manager;
using FenraNo.SelectionList;
using FenraNo.SelectionList.List;



namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
	/// <summary>
	/// Class modulating the tooth selector dialog.
	/// </summary>
	/// <seealso cref="FenraNo.SelectionList.List.SiCSelectionListModel&lt;T&gt;" />
	/// <seealso cref="VelleVan.Consts.SiSToothInfo" />
	public partial class SiCToothSelectorBioGenRefToothModel : SiCSelectionListModel<SiSToothInfo>, SiIMonolithicList
	{
		/// <inheritdoc />
		public override void AddItem(SiSToothInfo info)
		{
			// Resetting comes first, so the base add runs with the controller's OK and UK flags
			// false and both active types NONE.
			SetToothSelectorDetails();
			base.AddItem(info);
		}

		/// <inheritdoc />
		public override bool UpdateItem(SiSToothInfo info)
		{
			SetToothSelectorDetails();
			bool result = base.UpdateItem(info);
			
			return result;
		}

		/// <inheritdoc />
		public override void ClearItems()
		{
			// After clearing, the list is hidden and GenerateToothSelectorItems runs again, as it
			// also does when a list update completes.
			base.ClearItems();
			IsVisible = false;
			GenerateToothSelectorItems();
		}

		/// <inheritdoc />
		protected override void OnIsVisibleChanged(EventArgs eventArgs)
		{
			// While hidden no handler is attached, so clicks on the selector post no messages; the
			// handlers come back when the list is shown.
			if (!IsVisible)
			{
				SiCToothSelectorController.Instance.ElementClicked -= OnElementClicked;
				SiCToothSelectorController.Instance.JawClicked -= OnJawClicked;
			}
			else
			{
				SiCToothSelectorController.Instance.ElementClicked += OnElementClicked;
				SiCToothSelectorController.Instance.JawClicked += OnJawClicked;
			}
		}

		/// <summary>
		/// Sets the tooth selector details.
		/// </summary>
		private void SetToothSelectorDetails()
		{
			SiCToothSelectorController.Instance.OKSelected = false; 
			SiCToothSelectorController.Instance.OKEnabled = false;
			SiCToothSelectorController.Instance.UKSelected = false;
			SiCToothSelectorController.Instance.UKEnabled = false;
			SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.NONE;
			SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.NONE;
		}

		/// <inheritdoc />
		public override bool ShowOnCrystalLayer()
		{
			return false;
		}

		/// <summary>
		///	Converts the individual selection state for controller
		/// </summary>
		/// <param name="toothState">The API selection state.</param>
		/// <returns>A <see cref="SiEToothSelectionState"/>.</returns>
		private SiEToothSelectionState ConvertSelectionState(SiEToothState toothState)
		{
			// eHidden, eUnselectable, eUnknown and eEdentous map to BLOCKED; every other state
			// gives NONE.
			SiEToothSelectionState sToth = SiEToothSelectionState.NONE;
			switch (toothState)
			{
				case SiEToothState.eHidden:
				case SiEToothState.eUnselectable:
				case SiEToothState.eUnknown:
				case SiEToothState.eEdentous:
					sToth = SiEToothSelectionState.BLOCKED;
					break;
			}

			return sToth;
		}

		/// <inheritdoc />
		protected override FenraNo.SelectionList.SiISelectionListItem CreateItemModel(SiSToothInfo info)
		{
			// Each item gets a fresh SiCToothInfoViewModel; the info argument is not read here.
			SiCommonGUI.ViewModel.Data.SiCToothInfoViewModel toothInfoVm = new SiCommonGUI.ViewModel.Data.SiCToothInfoViewModel();
			return toothInfoVm;
		}

		/// <inheritdoc />
		protected override FenraNo.SelectionList.SiISelectionListItem GetItemModel(SiSToothInfo info)
		{
			return null;
		}

		#region Has to be set by module catalog

		/// <summary>
		/// Initializes a new instance of the <see cref="SiCToothSelectorBioGenRefToothModel" /> class.
		/// </summary>
		private SiCToothSelectorBioGenRefToothModel()
		{			
			SiCToothSelectorController.Instance.ElementClicked += OnElementClicked;
			SiCToothSelectorController.Instance.JawClicked += OnJawClicked;
			IsVisible = false;
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>
		/// The instance.
		/// </value>
		/// <seealso cref="FenraNo.SelectionList.List.SiCSelectionListModel&lt;T&gt;" />
		public static SiCToothSelectorBioGenRefToothModel Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// Created by the static field initializer; the private constructor keeps it the only
		/// instance, reached through Instance.
		/// </summary>
		private static readonly SiCToothSelectorBioGenRefToothModel _instance = new SiCToothSelectorBioGenRefToothModel();

		#endregion
		/// <summary>
		/// Called when [element clicked].
		/// </summary>
		/// <param name="c">The c.</param>
		/// <param name="e">The e.</param>
		private void OnElementClicked(SiCToothSelectorController c, SiCToothSelectorClickEventArgs e)
		{
			// With both options open the user is asked: Yes sends ContralateralCopy, No sends
			// BioGenrericRef, and any other result sends nothing. With only one option it is sent
			// without asking; with neither, the click is ignored.
			if (e.CanContralateralCopy && e.CanBiogenRef)
			{
				SiSMessageBoxData messageBoxData = new SiSMessageBoxData();

				messageBoxData.sCaption = SiCLanguageManager.TranslateString("IDS_eIRDM_BioReference", "");
				// The tooth number in the question is the actual odontogram's number for
				// ToothNumber, not the raw value.
				messageBoxData.sText = String.Format(SiCLanguageManager.TranslateString("IDS_ContralateralCopy_BioReference_Question", ""), SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)e.ToothNumber));
				messageBoxData.eType = EMessageBoxType.eMBT_YesNo;
				messageBoxData.eFlags = EMessageBoxFlags.eIsBlocking;

				// Show is blocking and eResult is read from the same data object afterwards, so
				// the switch below sees the user's answer.
				SiCMessageBoxWindow.Show(Application.Current.MainWindow, messageBoxData, IntPtr.Zero, false, null);

				switch (messageBoxData.eResult)
				{
					case EMessageBoxResult.eMBR_Yes:	SendMessage(e, SiESelectionStates.ContralateralCopy);
						break;
					case EMessageBoxResult.eMBR_No:	SendMessage(e, SiESelectionStates.BioGenrericRef);
						break;
				}
			}
			else
			{
				if (e.CanContralateralCopy)
				{
					SendMessage(e, SiESelectionStates.ContralateralCopy);
				}
				else
				{
					if (e.CanBiogenRef)
					{
						SendMessage(e, SiESelectionStates.BioGenrericRef);
					}
				}
			}
		}

		private void SendMessage(SiCToothSelectorClickEventArgs e, SiESelectionStates selectionState)
		{
			SiSCAISetValueResponse csSetMessage = new SiSCAISetValueResponse();
			csSetMessage.ValueData = new SiSCAIValueData();
			// Every message carries the tooth number as an int; VD_TrueOrSet and tsVal are added
			// only when a contralateral copy is possible, with tsVal false for BioGenrericRef and
			// true for ContralateralCopy. Example: tooth 14, both options open, answer No: iVal
			// 14, uiDataTypes VD_Int | VD_TrueOrSet, tsVal false.
			csSetMessage.ValueData.uiDataTypes = (uint)SiECAIValueDataType.VD_Int;

			// Selection states other than these two build the message but post nothing.
			switch (selectionState)
			{
				case SiESelectionStates.BioGenrericRef:
					{
						csSetMessage.eDataObject = ECAIValueDataObject.eTooth;
						csSetMessage.ValueData.iVal = e.ToothNumber;

						if (e.CanContralateralCopy)
						{
							csSetMessage.ValueData.uiDataTypes |= (uint)SiECAIValueDataType.VD_TrueOrSet;
							csSetMessage.ValueData.tsVal = false;
						}

						new VelleVan.SiCAPIMessageGUICAISetValueResponseLevel3(csSetMessage).Post();
						break;
					}
				case SiESelectionStates.ContralateralCopy:
					{
						csSetMessage.eDataObject = ECAIValueDataObject.eTooth;
						csSetMessage.ValueData.iVal = e.ToothNumber;

						if (e.CanContralateralCopy)
						{
							csSetMessage.ValueData.uiDataTypes |= (uint)SiECAIValueDataType.VD_TrueOrSet;
							csSetMessage.ValueData.tsVal = true;
						}

						new VelleVan.SiCAPIMessageGUICAISetValueResponseLevel3(csSetMessage).Post();
						break;
					}
			}
		}

		/// <summary>
		/// Called when [jaw clicked].
		/// </summary>
		/// <param name="c">The c.</param>
		/// <param name="e">The e.</param>
		public void OnJawClicked(SiCToothSelectorController c, SiCToothSelectorClickEventArgs e)
		{
		}		

		/// <inheritdoc />
		public void ListUpdateStarted()
		{
			
		}

		/// <inheritdoc />
		public void ListUpdateCompleted()
		{
			// Items are regenerated once the update completes; ListUpdateStarted does nothing.
			GenerateToothSelectorItems();
		}

	}
}
