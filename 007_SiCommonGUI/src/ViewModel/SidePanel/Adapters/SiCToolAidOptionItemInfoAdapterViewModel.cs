/*
 * Adapts a tool-aid option for the side panel. The item is identified by its option ID, drawn as a
 * radio button, and its tooltip is an image loaded from a file path. Update merges incoming info
 * field by field, skipping values that are empty or match the string templates' ignore marker. It
 * then raises change notifications so bound views re-read the changed properties. FillResponseData
 * adds nothing to the response.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCToolAidOptionItemInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSToolAidOptionItemInfo>
    {
        public override object Identifier
        {
            get
            {
                return this.ItemInfo.m_iOptionID;
            }
        }

        public override bool IsToolTipAvailable 
        {
            get
            {
                // True only when the enabled flag is set and the path is neither the ignore marker
                // nor null or empty; ToolTip checks this first.
                return this.ItemInfo.m_bIsToolTipEnabled && !SiSStringTemplates.IsIgnore(this.ItemInfo.m_sToolTipPath) && !string.IsNullOrEmpty(this.ItemInfo.m_sToolTipPath);
            }
        }

        public override object ToolTip
        {
            get
            {
                if (this.IsToolTipAvailable)
                {
                    // An invalid or relative path makes new Uri throw, and EndInit can also throw;
                    // any such exception is swallowed and the getter returns null, as when no
                    // tooltip is available.
                    try
                    {
                        // A new Image and bitmap are built on every read, so each get returns a
                        // separate control.
                        System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                        System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.UriSource = new Uri(this.ItemInfo.m_sToolTipPath);
                        bitmapImage.EndInit();
                        image.Source = bitmapImage;
                        return image;
                    }
                    catch (Exception)
                    {
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// The description is the application string resource found by formatting "IDS_{0}" with
        /// m_sDescription; the icon key follows the "IDI_{0}32" pattern.
        /// </summary>
        public SiCToolAidOptionItemInfoAdapterViewModel(SiSToolAidOptionItemInfo itemInfo) : 
            base(itemInfo, nfo => SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", nfo.m_sDescription), "IDI_{0}32")
        {
        }

        protected override object GetIdentifier(SiSToolAidOptionItemInfo info)
        {
            return info.m_iOptionID;
        }

        public override void FillResponseData(VelleVan.Consts.SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, VelleVan.Consts.SiSRangeInfo newRangeInfo)
        {
            
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        public override void Update(SiSToolAidOptionItemInfo updateInfo)
        {
            base.Update(updateInfo);

            // A description equal to the ignore marker means "no change" and leaves the stored one
            // in place.
            if (!updateInfo.m_sDescription.Equals(SiSStringTemplates.GetIgnore()))
            {
                this.ItemInfo.m_sDescription = updateInfo.m_sDescription;

                this.OnPropertyChanged(nameof(this.Description));
            }

            // The path and the enabled flag are copied together, so the flag alone cannot change
            // unless a usable path comes with it.
            if (!string.IsNullOrEmpty(updateInfo.m_sToolTipPath) && !updateInfo.m_sToolTipPath.Equals(SiSStringTemplates.GetIgnore()))
            {
                this.ItemInfo.m_sToolTipPath = updateInfo.m_sToolTipPath;
                this.ItemInfo.m_bIsToolTipEnabled = updateInfo.m_bIsToolTipEnabled;

                // Both properties are derived from the fields just copied, so both are announced.
                this.OnPropertyChanged(nameof(this.ToolTip));
                this.OnPropertyChanged(nameof(this.IsToolTipAvailable));
            }
        }
    }
}
