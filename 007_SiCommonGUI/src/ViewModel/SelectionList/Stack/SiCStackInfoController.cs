/*
 * Shows a card on the configuration layer for the selected stack order or for the stack's
 * additional info, and keeps that card's presenter current. The single instance is built by a
 * static field initializer and subscribes in its constructor to the selection and item events of
 * its two models. Those models already exist at that point because instance field initializers run
 * before the constructor body. Both cards share one control field, so this class holds at most one
 * of them on the layer at a time. Showing the additional-info card removes the order card, and
 * emptying either source removes whichever control is held.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.ViewModel.Data;
using FenraNo;
using FenraNo.SelectionList;
using SiCommonGUI.Controls.SelectionList.Stack;

namespace SiCommonGUI.ViewModel.SelectionList.Stack
{
    internal class SiCStackInfoController
    {
        private SiCStackInfoController()
        {
            StackInfos.SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
            StackInfos.ItemChanged += StackInfos_ItemChanged;

            this.stackAdditionalInfos.Items.CollectionChanged += Items_CollectionChanged;
            this.stackAdditionalInfos.ItemChanged += stackAdditionalInfos_ItemChanged;
        }
        
        /// <summary>
        /// Pushes the order's description error and remaining-block-name error to the card only
        /// when the order is selected, is on the stack edit card, is not marked removed, and an
        /// order presenter exists.
        /// </summary>
        private void StackInfos_ItemChanged(object sender, System.EventArgs e)
        {
            SiSStackOrderInfo orderInfo = ((SiCStackInfoModel)sender).OrderInfo;
            if (orderInfo != null)
            {
                if (orderInfo.isSelected.Value && orderInfo.m_isOnStackEditCard.Value &&
                    orderInfo.eMsgAction != SiEMessageAction.removed
                    && presenter != null)
                {
                    presenter.UpdateStackInfo(orderInfo.m_sDescriptionError, orderInfo.m_sRemainingBlockNameError);
                }
            }
        }
        
        /// <summary>
        /// An empty selection takes the card down. Otherwise the first selected order that is on
        /// the stack edit card decides the card, and the other selected orders are ignored.
        /// </summary>
        private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.StackInfos.SelectedItems.Count == 0)
            {
                if (control != null)
                {
                    SiCConfigurationLayerManager.Instance.Items.Remove(control);
                }
                this.presenter = null;
                this.control = null;
                
                return;
            }
            foreach (SiISelectionListItem selectedItem in this.StackInfos.SelectedItems)
            {
                Data.SiCStackOrderInfoViewModel curViewModel = selectedItem as Data.SiCStackOrderInfoViewModel;
                if (curViewModel != null && curViewModel.IsOnStackEditCard == true)
                {
                    // TryFindResource returns null when the resource is missing, and the control
                    // is then created without a style.
                    Style style = (Style)Application.Current.TryFindResource("SiRNewStackElement");

                    // While a card exists it is reused. A newly selected order gets a new
                    // presenter on that card.
                    if (control == null)
                    {
                        this.presenter = new SiCStackInfoPresenter(curViewModel);
                        this.control = new Control() { Style = style, DataContext = presenter };
                        SiCConfigurationLayerManager.Instance.Items.Add(this.control);
                    }
                    else if (presenter != null && presenter.Order != curViewModel)
                    {
                        this.presenter = new SiCStackInfoPresenter(curViewModel);
                        this.control.DataContext = presenter;
                    }
                    
                    break;
                }
            }
        }

        /// <summary>
        /// The loop only checks that Items is non-empty and breaks after one pass. The shown data
        /// comes from AdditionalInfo, not from the loop item.
        /// </summary>
        private void stackAdditionalInfos_ItemChanged(object sender, System.EventArgs e)
        {
            foreach (SiISelectionListItem additionalInfo in stackAdditionalInfos.Items)
            {
                SiSStackAdditionalInfo selectedInfo = stackAdditionalInfos.AdditionalInfo;

                // The first change builds the card and its presenter; later changes update the
                // existing presenter in place.
                if (additionalPresenter == null)
                {
                    // The stack order card shares the control field, so it leaves the layer for
                    // this card.
                    if (control != null)
                    {
                        SiCConfigurationLayerManager.Instance.Items.Remove(control);
                    }
                    presenter = null;
                    control = new Control()
                    {
                        Style = (Style)Application.Current.TryFindResource("SiRNewStackAdditionalInfo")
                    };
                        SiCConfigurationLayerManager.Instance.Items.Add(control);
                        additionalPresenter = new SiCStackAdditionalInfoPresenter(selectedInfo.m_sFileName,
                            selectedInfo.m_sIndex,
                            selectedInfo.m_sDentist,
                            selectedInfo.m_sDate,
                            selectedInfo.m_sTechnician,
                            selectedInfo.m_sOrderNr,
                            selectedInfo.m_sPatient,
                            selectedInfo.m_sGUIDPreviewImage,
                            selectedInfo.m_MachineTypeList,
                            selectedInfo.m_bMachineTypeSelectionActive,
                            selectedInfo.m_RestorationTypeList,
                            selectedInfo.m_bRestorationTypeSelectionActive,
                            selectedInfo.m_ManufacturerList,
                            selectedInfo.m_MaterialList,
                            selectedInfo.m_MaterialProcessingList,
                            selectedInfo.m_bMaterialSelectionSequenceActive);
                }
                else
                {
                    // The update also passes m_bUserInputValid, which the constructor call does
                    // not take.
                    additionalPresenter.UpdatePresenter(selectedInfo.m_sFileName,
                    selectedInfo.m_sIndex,
                    selectedInfo.m_sDentist,
                    selectedInfo.m_sDate,
                    selectedInfo.m_sTechnician,
                    selectedInfo.m_sOrderNr,
                    selectedInfo.m_sPatient,
                        selectedInfo.m_sGUIDPreviewImage,
                    selectedInfo.m_MachineTypeList,
                    selectedInfo.m_bMachineTypeSelectionActive,
                    selectedInfo.m_RestorationTypeList,
                    selectedInfo.m_bRestorationTypeSelectionActive,
                    selectedInfo.m_ManufacturerList,
                    selectedInfo.m_MaterialList,
                    selectedInfo.m_MaterialProcessingList,
                    selectedInfo.m_bMaterialSelectionSequenceActive,
                    selectedInfo.m_bUserInputValid);
                }
                // Runs on both paths; after a create, this binds the new control to its presenter.
                control.DataContext = additionalPresenter;
                break;
            }
        }
        
        /// <summary>
        /// Acts only when the list becomes empty. It removes the held control whichever card it
        /// belongs to, and resets additionalPresenter so the next item change builds a new card.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.stackAdditionalInfos.Items.Count == 0)
            {
                if (control != null)
                {
                    SiCConfigurationLayerManager.Instance.Items.Remove(control);
                }
                this.additionalPresenter = null;
                this.control = null;
                
                return;
            }
        }
        
        /// <summary>
        /// Presenter of the order card. It is set to null when the additional-info card takes the
        /// control or when the selection empties.
        /// </summary>
        private SiCStackInfoPresenter presenter;
        private SiCStackAdditionalInfoPresenter additionalPresenter;
        
        /// <summary>
        /// The one control this class has placed on the configuration layer, for whichever card was
        /// shown last.
        /// </summary>
        private Control control;

        private static SiCStackInfoController instance = new SiCStackInfoController();

        private SiCStackInfoModel stackinfos = new SiCStackInfoModel();

        private SiCStackAdditionalInfoModel stackAdditionalInfos = new SiCStackAdditionalInfoModel();


        public static SiCStackInfoController Instance
        {
            get { return instance; }
        }

        public SiCStackInfoModel StackInfos
        {
            get { return stackinfos; }
        }

        public SiCStackAdditionalInfoModel StackAdditionalInfos
        {
            get { return stackAdditionalInfos; }
        }
    }
}
