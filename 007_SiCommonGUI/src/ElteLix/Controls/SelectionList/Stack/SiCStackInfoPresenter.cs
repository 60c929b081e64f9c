/*
 * Builds a display snapshot of one stack order: the constructor copies each field of the given
 * view model into a fresh SiSStackOrderInfo and takes its description as the stack name. The
 * snapshot is filled once and is not refreshed when the view model later changes. Only StackName
 * raises PropertyChanged; replacing Order notifies no binding.
 */
using VelleVan.Consts;
using SiCommonGUI.Converters;
using SiCommonGUI.ViewModel.Data;
using SiConfiguration;

using System.Collections.Generic;
using System.ComponentModel;
using SiCommonGUI.Controls.SelectionList.Stack;

namespace ElteLix.Controls.SelectionList.Stack
{
    public class SiCStackInfoPresenter : INotifyPropertyChanged
    {
        /// <summary>
        /// Private copy filled in the constructor; nothing else in this class reads or writes it
        /// afterwards.
        /// </summary>
        private SiSStackOrderInfo _orderInfo;
        
        private string _stackName;
        private SiCStackOrderInfoViewModel _order;
        public string StackName
        {
            get { return _stackName; }
            set 
            { 
                _stackName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(StackName)));
            }
        }


        public SiCStackOrderInfoViewModel Order
        {
            get { return _order; }
            // Setting Order neither rebuilds the snapshot nor notifies listeners.
            set { _order = value; }
        }

        /// <summary>
        /// viewModel must not be null, because its properties are read straight after it is stored
        /// in Order.
        /// </summary>
        public SiCStackInfoPresenter(SiCStackOrderInfoViewModel viewModel)
        {
            // A new object per presenter, so the copied fields are not shared with any other
            // snapshot.
            _orderInfo = new SiSStackOrderInfo();
            Order = viewModel;
            _orderInfo.m_bShowBlockLength = Order.ShowBlockLength;
            _orderInfo.m_fRequiredBlockLength = Order.RequiredBlockLength;
            _orderInfo.m_fResidualBlockLength = Order.ResidualBlockLength;
            _orderInfo.m_eDisplayType = Order.DisplayType;
            _orderInfo.m_iDeviceGroupTypeEnum = Order.DeviceGroupTypeEnum;
            _orderInfo.m_iPrintingModeEnum = Order.PrintingModeEnum;
            _orderInfo.m_iPixelSizeEnum = Order.PixelSizeEnum;
            _orderInfo.m_iProcessingModeEnum = Order.ProcessingModeEnum;
            _orderInfo.m_eStatus = Order.Status;
            _orderInfo.m_fBlowFactorX = Order.BlowFactorX;
            _orderInfo.m_fBlowFactorY = Order.BlowFactorY;
            _orderInfo.m_fBlowFactorZ = Order.BlowFactorZ;
            _orderInfo.m_sBlowFactorBarcode = Order.BlowFactorBarcode;
            _orderInfo.m_iBlockID = Order.BlockID;
            _orderInfo.m_iMaterialCompanyID = Order.MaterialCompanyID;
            _orderInfo.m_iMaterialID = Order.MaterialID;
            _orderInfo.m_iMaterialTypeID = Order.MaterialTypeID;
            _orderInfo.m_sBatchNumber = Order.BatchNumber;
            _orderInfo.m_sBlockLengthUnit = Order.BlockLengthUnit;
            _orderInfo.m_sBlockName = Order.BlockName;
            _orderInfo.m_sDate = Order.Date;
            _orderInfo.m_sDescription = Order.Description;
            _orderInfo.m_sDeviceName = Order.DeviceName;
            _orderInfo.m_sGUIDStackThumbnail = Order.GUIDStackThumbnail;
            _orderInfo.m_sMaterialCompany = Order.MaterialCompany;
            _orderInfo.m_sMaterialName = Order.MaterialName;
            _orderInfo.m_sMaterialType = Order.MaterialType;
            _orderInfo.m_sRemainingBlockName = Order.RemainingBlockName;
            _orderInfo.m_sStackOrderID = Order.StackOrderID;
            _orderInfo.m_sStackPath = Order.StackPath;
            _orderInfo.m_sTechnican = Order.Technican;
            _orderInfo.m_bIsDefaultJob = Order.IsDefaultJob;
            _orderInfo.m_bIsGlobalState = Order.IsGlobalState;
            // Assigned to the backing field, so no PropertyChanged is raised during construction;
            // a description of "Case A" shows as StackName "Case A" from the start.
            _stackName = _orderInfo.m_sDescription;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot turn the call into a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, args);
        }
    }
}
