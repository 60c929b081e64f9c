/*
 * Header with an info button whose behaviour depends on the tool-aid function in the latest
 * update. Functions listed in the conversion table count as long info: clicking the button, with
 * the tool-aid info as command parameter, queues a dialog of the matching type through the dialog
 * manager. Other functions get a translated tooltip text instead, looked up by a key built from
 * the function name. Update and DoInfoClick both consult the same table, so IsLongInfo and the
 * click behaviour agree.
 */
using System.Collections.Generic;
using System.Windows;

using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.Managers;
using FenraNo.Commands;
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	public class SiCInfoHeaderViewModel : SiCHeaderViewModel
	{
		#region Properties

        public static readonly DependencyProperty IsLongInfoProperty = DependencyProperty.Register
	    (
		    "IsLongInfo", typeof(bool), typeof(SiCInfoHeaderViewModel), new FrameworkPropertyMetadata(false)
        );

        [System.ComponentModel.Description("Lange Infos werden als Dialog statt als ToolTip angezeigt"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public bool IsLongInfo
		{
			get { return (bool)GetValue(IsLongInfoProperty); }
            set { SetValue(IsLongInfoProperty, value); }
		}

        public static readonly DependencyProperty InfoTextProperty = DependencyProperty.Register
        (
            "InfoText", typeof(string), typeof(SiCInfoHeaderViewModel), new FrameworkPropertyMetadata(null)
        );

        [System.ComponentModel.Description("ToolTip für den Info-Button"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public string InfoText
		{
			get { return (string)GetValue(InfoTextProperty); }
            set { SetValue(InfoTextProperty, value); }
		}

        private readonly SiCRelayCommand _infoClickCommand;
        public SiCRelayCommand InfoClickCommand
        {
            get { return _infoClickCommand; }
        }

        /// <summary>
        /// Maps each tool-aid function that opens a dialog to its dialog type. Adding an entry
        /// switches that function from tooltip to dialog in both Update and DoInfoClick.
        /// </summary>
        private readonly Dictionary<SiEToolAidFunction, SiEDialogType> ToolAidFunctionToDialogTypeConversion = new Dictionary<SiEToolAidFunction, SiEDialogType>
        {
            {SiEToolAidFunction.TAF_INFO_BRIDGE, SiEDialogType.BridgeInfo},
            {SiEToolAidFunction.TAF_INFO_INARLAY, SiEDialogType.InlayInfo},
            {SiEToolAidFunction.TAF_INFO_BRIDGEABUTMENT, SiEDialogType.BridgeAbutmentInfo},
            {SiEToolAidFunction.TAF_INFO_CUSTOMPOST, SiEDialogType.CustomPostInfo }
        };
        #endregion

        #region Constructor

        public SiCInfoHeaderViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
            _infoClickCommand = new SiCRelayCommand(DoInfoClick);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Anything other than a tool-aid info with a mapped function is ignored. The dialog uses
        /// the function name as its ID, has a close button and an icon, and sends no response when
        /// closed.
        /// </summary>
        public void DoInfoClick(object parameter)
        {
            if (parameter is SiSToolAidItemInfo toolAidItemInfo && HasDialog(toolAidItemInfo))
            {
                SiSDialogInfo info = new SiSDialogInfo();
                info.eMsgAction = SiEMessageAction.eCreate;
                info.m_eDialogType = GetDialogType(toolAidItemInfo);
                info.m_tsHeaderHasCloseButton = true;
                info.m_tsHeaderHasIcon = true;
                info.m_sID = toolAidItemInfo.m_eToolAidFunction.ToString();
                info.m_tsSuppressResponseOnClose = true;

                SiCDialogManager.Instance.Enqueue(info);
            }
        }

        /// <summary>
        /// Indexes the table directly, so callers must check HasDialog first, as DoInfoClick does.
        /// </summary>
        private SiEDialogType GetDialogType(SiSToolAidItemInfo parameter)
        {
            return ToolAidFunctionToDialogTypeConversion[parameter.m_eToolAidFunction];
        }

        private bool HasDialog(SiSToolAidItemInfo parameter)
        {
            return ToolAidFunctionToDialogTypeConversion.ContainsKey(parameter.m_eToolAidFunction);
        }

        public override void Update(SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);

            // Update info of any other type leaves IsLongInfo and InfoText unchanged.
            if (updateInfo is SiSToolAidItemInfo toolAidItemInfo)
            {
                if (HasDialog(toolAidItemInfo))
                {
                    IsLongInfo = true;
                }
                else
                {
                    IsLongInfo = false;
                }

                // InfoText is refreshed only for short info, so when IsLongInfo turns true it
                // keeps the text from an earlier update. For example, TAF_INFO_BRIDGE sets
                // IsLongInfo to true and leaves InfoText alone. An unmapped function gets the
                // translation of IDS_SidePanel_HeaderToolTip_ followed by its name, with an empty
                // fallback.
                if (!IsLongInfo)
                {
                    InfoText = SiCLanguageManager.TranslateString("IDS_SidePanel_HeaderToolTip_" + toolAidItemInfo.m_eToolAidFunction, "");
                }
            }
        }

        #endregion
    }
}
