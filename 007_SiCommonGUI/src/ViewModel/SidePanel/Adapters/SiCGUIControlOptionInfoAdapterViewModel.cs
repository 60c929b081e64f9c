using System;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    /// <summary>
    /// View-model adapter for <see cref="SiSGUIControlOptionInfo"/>
    /// </summary>
    public class SiCGUIControlOptionInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSGUIControlOptionInfo>
    {


        /// <summary>
        /// Gets a value, which identifies this object.
        /// </summary>
        public override object Identifier => ItemInfo.m_iOptionID;

        /// <summary>
        /// A tooltip is offered only when enabled and the path is neither the ignore marker nor
        /// empty.
        /// </summary>
        public override bool IsToolTipAvailable => ItemInfo.m_bIsToolTipEnabled && !SiSStringTemplates.IsIgnore(ItemInfo.m_sToolTipPath) && !string.IsNullOrEmpty(ItemInfo.m_sToolTipPath);


        public override object ToolTip
        {
                get
                {
                    // A new image is built on each read. Any failure loading it returns null,
                    // meaning no tooltip.
                    if (IsToolTipAvailable)
                    {
                        try
                        {
                            Image image = new Image();
                            BitmapImage bitmap = new BitmapImage();
                            bitmap.BeginInit();
                            bitmap.UriSource = new Uri(ItemInfo.m_sToolTipPath);
                            bitmap.EndInit();
                            image.Source = bitmap;
                            return image;
                        }
                        catch (Exception)
                        {
                            //swallow the exception
                        }
                    }
                    return null;
                }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCGUIControlOptionInfoAdapterViewModel"/> class
        /// </summary>
        /// <param name="itemInfo">The gui control option information.</param>
        public SiCGUIControlOptionInfoAdapterViewModel(SiSGUIControlOptionInfo itemInfo) : base(itemInfo,
            nfo => SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", nfo.m_sDescription), "IDI_{0}32")
        {
        }

        /// <summary>
        /// Gets an unique id for the given info object.
        /// </summary>
        /// <returns></returns>
        protected override object GetIdentifier(SiSGUIControlOptionInfo info)
        {
            // The option ID doubles as identifier. The parent control casts it to int to find the
            // selected option.
            return info.m_iOptionID;
        }

        /// <summary>
        /// Fills the response data.
        /// </summary>
        /// <param name="responseData">The response data.</param>
        /// <param name="newSelectionStatus"></param>
        /// <param name="newRangeInfo"></param>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
        }

        /// <summary>
        /// Gets the side panel item vm.
        /// </summary>
        /// <returns>RadioButtonWfaItem with Info.</returns>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // Every option is shown as a radio button. The parent's SelectedItem setter reports a
            // choice to the server only for items of this type.
            SiCSidePanelItemViewModel sidePanelItemVM = new SiCRadioButtonViewModel(this);
            return sidePanelItemVM;
        }

        /// <summary>
		/// Updates the specified update information.
		/// </summary>
		/// <param name="updateInfo">The update information.</param>
		public override void Update(SiSGUIControlOptionInfo updateInfo)
        {
            base.Update(updateInfo);

            // The ignore marker keeps the current description.
            if (!updateInfo.m_sDescription.Equals(SiSStringTemplates.GetIgnore()))
            {
                ItemInfo.m_sDescription = updateInfo.m_sDescription;
                OnPropertyChanged(nameof(Description));
            }

            if (!string.IsNullOrEmpty(updateInfo.m_sToolTipPath) && !updateInfo.m_sToolTipPath.Equals(SiSStringTemplates.GetIgnore()))
            {
                ItemInfo.m_sToolTipPath = updateInfo.m_sToolTipPath;
                // The enabled flag is taken only together with a new path. A flag change that
                // arrives with an ignored or empty path is not applied.
                ItemInfo.m_bIsToolTipEnabled = updateInfo.m_bIsToolTipEnabled;
                OnPropertyChanged(nameof(ToolTip));
                OnPropertyChanged(nameof(IsToolTipAvailable));
            }
        }
    }
}
