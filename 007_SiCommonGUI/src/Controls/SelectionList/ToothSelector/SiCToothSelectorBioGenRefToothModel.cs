/*
 * Singleton selection-list model through which the user picks a reference tooth. A tooth click
 * chooses between contralateral copy and bio-generic reference, asking with a Yes/No box when both
 * are possible, then posts a CAI set-value response for that tooth. Adding or updating items first
 * resets flags on the shared SiCToothSelectorModel and the controller's active types. Clearing
 * hides the list and rebuilds the selector items. Click handlers on SiCToothSelectorController are
 * subscribed in the private constructor and later added or removed as visibility changes.
 */
using VelleVan.Consts;
using VelleVan;
using System;
using SiCommonGUI.ViewModel.Data;
using FenraNo.CustomControls.ToothSelector;
using SiCommonGUI.Managers;
using System.Collections.Generic;
using FenraNo.CustomControls.ToothSelector.Model;
using System.Windows;
using FenraNo.SelectionList;
using FenraNo.Manager;
using SiCommonGUI.Windows;
using SiCommonGUI.Aspects;
using SiCommonGUI.Aspects.Interfaces;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
    /// <summary>
    /// Singleton
    /// </summary>
    public partial class SiCToothSelectorBioGenRefToothModel : SiCSelectionListModel<SiSToothInfo>, SiIMonolithicList
    {
        public override void AddItem(SiSToothInfo info)
        {
            // The selector state is reset before the base adds the item, so the item is added with
            // the OK/UK flags cleared and the restoration type set to Bridge.
            SetToothSelectorDetails();

            base.AddItem(info);
        }

        public override bool UpdateItem(SiSToothInfo info)
        {
            SetToothSelectorDetails();

            bool result = base.UpdateItem(info);
            return result;
        }

        public override void ClearItems()
        {
            // Items are cleared before hiding, and the selector items are rebuilt last so they
            // reflect the emptied list.
            base.ClearItems();

            //Closing the Tooth selector when clearing the Item
            base.IsVisible = false;

            Manager.SiCToothSelectorModel.Instance.GenerateToothSelectorItems();
        }

        protected override void OnIsVisibleChanged(EventArgs eventArgs)
        {
            //Register/unregister to ToothClicked	event only if control is visible
            if (base.IsVisible == false)
            {
                // Each hidden notification removes one copy of each handler, and each visible
                // notification adds one. The two notifications must alternate to keep exactly one
                // subscription.
                SiCToothSelectorController.Instance.ToothClicked -= OnElementClicked;
                SiCToothSelectorController.Instance.JawClicked -= OnJawClicked;
            }
            else
            {
                SiCToothSelectorController.Instance.ToothClicked += OnElementClicked;
                SiCToothSelectorController.Instance.JawClicked += OnJawClicked;
            }
        }

        /// <summary>
        /// Shared by AddItem and UpdateItem. It disables and deselects OK and UK, clears the active
        /// smarty type, and forces the restoration type to Bridge.
        /// </summary>
        private void SetToothSelectorDetails()
        {
            Manager.SiCToothSelectorModel.Instance.OKSelected = false;
            Manager.SiCToothSelectorModel.Instance.OKEnabled = false;
            Manager.SiCToothSelectorModel.Instance.UKSelected = false;
            Manager.SiCToothSelectorModel.Instance.UKEnabled = false;
            SiCToothSelectorController.Instance.ActiveSmartyType = SiEToothOverlaySmartyType.Undefined;
            SiCToothSelectorController.Instance.ActiveRestorationType = SiEToothRestorationType.Bridge;
        }

        public override bool ShowOnCrystalLayer()
        {
            return false;
        }

        /// <summary>
        /// Maps the four ref-tooth states to RefToothState and every other state to None. For
        /// example, RefToothMode_PDX gives RefToothState, while any state outside those four gives
        /// None.
        /// </summary>
        private SiEToothSelectionState ConvertSelectionState(SiEToothState toothState)
        {
            switch(toothState)
            {
                //All kind of RefToothState
                case SiEToothState.RefToothMode_Eruption:
                case SiEToothState.RefToothMode_PDX:
                case SiEToothState.RefToothMode_BioGeneric:
                case SiEToothState.RefToothState:
                    return SiEToothSelectionState.RefToothState;
            }
            return SiEToothSelectionState.None;
        }

        protected override SiISelectionListItem CreateItemModel(SiSToothInfo info)
        {
            // The info argument is not read. Each call returns a new, unfilled view model.
            SiCToothInfoViewModel item = new SiCToothInfoViewModel();
            return item;
        }
        protected override SiISelectionListItem GetItemModel(SiSToothInfo info)
        {
            // Always returns null, so no existing item model is found for any info.
            return null;
        }

        private SiCToothSelectorBioGenRefToothModel()
        {
            SiCToothSelectorController.Instance.ToothClicked += OnElementClicked;
            SiCToothSelectorController.Instance.JawClicked += OnJawClicked;

            //Closing selector on intialize
            IsVisible = false;
        }

        #region Singleton

        /// <summary>
        /// The SiCToothSelectorBioGenRefToothModel itself - the single instance.
        /// </summary>
        private static readonly SiCToothSelectorBioGenRefToothModel _instance = new SiCToothSelectorBioGenRefToothModel();

        /// <summary>
        /// Read-only property gives access to the SiCToothSelectorBioGenRefToothModel instance.
        /// </summary>
        public static SiCToothSelectorBioGenRefToothModel Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion Singleton

        /// <summary>
        /// Invocated when an Element in the Tooth-Grid is clicked.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        private void OnElementClicked(SiCToothSelectorController c, SiCToothSelectorClickEventArgs e)
        {
            // Only when both actions are possible is the user asked. With only one possible, that
            // action is posted without a prompt, and with neither, nothing happens.
            if(e.CanContralateralCopy && e.CanBiogenRef)
            {

                SiSMessageBoxData sData                  = new SiSMessageBoxData();
                sData.sCaption                           = SiCLanguageManager.TranslateString("IDS_eIRDM_BioReference", "");
                // The text shows the number from the active odontogram, while SendMessage posts
                // the raw e.ToothNumber.
                sData.sText                              = string.Format(SiCLanguageManager.TranslateString("IDS_ContralateralCopy_BioReference_Question", ""),SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)e.ToothNumber));
                sData.eType                              = EMessageBoxType.YesNo;
                sData.eFlags                             = EMessageBoxFlags.Yes_Default | EMessageBoxFlags.Warning;
                // Without a main window no box is shown, and the switch acts on whatever eResult
                // holds from construction.
                if (Application.Current?.MainWindow != null)
                {
                    SiCMessageBoxWindow.Show(Application.Current.MainWindow, sData, IntPtr.Zero,false, null);
                }
                // Yes selects copy and No selects reference. Any other result posts nothing.
                switch (sData.eResult)
                {
                    case EMessageBoxResult.Yes:

                        SendMessage(e, SiESelectionStates.ContralateralCopy);
                        break;
                    case EMessageBoxResult.No:

                        SendMessage(e, SiESelectionStates.BioGenrericRef);
                        break;
                }
            }
            else if (e.CanContralateralCopy)
            {
                SendMessage(e, SiESelectionStates.ContralateralCopy);
            }
            else if (e.CanBiogenRef)
            {
                SendMessage(e, SiESelectionStates.BioGenrericRef);
            }
        }
        /// <summary>
        /// Builds a ds_TS set-value response for the tooth and posts it as a level-3 GUI message.
        /// The posted content is the same for both states except for the bool flag.
        /// </summary>
        private void SendMessage(SiCToothSelectorClickEventArgs e, SiESelectionStates selectionState)
        {
            SCAISetValueResponse setValueResponse             = new SCAISetValueResponse();
            setValueResponse.ValueData                        = new SCAIValueData();
            setValueResponse.ValueData.uiDataTypes            = (uint)EDataTypes.ds_TS;

            switch (selectionState)
            {
                case SiESelectionStates.BioGenrericRef:
                    // The tooth number travels in iVal for both states.
                    setValueResponse.eDataObject              = ECAIValueDataObject.Tooth;
                    setValueResponse.ValueData.iVal           = e.ToothNumber;

                    // When copying was also possible, ds_bVal is OR-ed into the data types and
                    // tsVal false marks the reference choice. For example, uiDataTypes then holds
                    // ds_TS | ds_bVal.
                    if (e.CanContralateralCopy)
                    {
                        setValueResponse.ValueData.uiDataTypes |=  (uint)EDataTypes.ds_bVal;
                        setValueResponse.ValueData.tsVal = false;
                    }

                    new SiCAPIMessageGUICAISetValueResponseLevel3(setValueResponse).Post();
                    break;
                case SiESelectionStates.ContralateralCopy:
                    setValueResponse.eDataObject              = ECAIValueDataObject.Tooth;
                    setValueResponse.ValueData.iVal           = e.ToothNumber;
                    // Reached with CanContralateralCopy true from every call site shown, so tsVal
                    // true always accompanies the copy state.
                    if (e.CanContralateralCopy)
                    {
                        setValueResponse.ValueData.uiDataTypes |=  (uint)EDataTypes.ds_bVal;

                        setValueResponse.ValueData.tsVal = true;
                    }
                    new SiCAPIMessageGUICAISetValueResponseLevel3(setValueResponse).Post();
                    break;
                // Any other state builds the response but posts nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// Invocated when a Jaw Knob was clicked
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        public void OnJawClicked(SiCToothSelectorController c, SiCToothSelectorClickEventArgs e)
        {
        }

        /// <summary>
        /// Is called, when all items inside the List are updated and ready for displaying.
        /// </summary>
        public void ListUpdateStarted()
        {
        }

        public void ListUpdateCompleted()
        {
            //Filling the List before updating it.
            //This is necessary, since the Odontogram could contain the information but doesn't display it in the right state, 
            //because it wasn't correct set from the VCD.
            Manager.SiCToothSelectorModel.Instance.GenerateToothSelectorItems();
        }
    }
}
