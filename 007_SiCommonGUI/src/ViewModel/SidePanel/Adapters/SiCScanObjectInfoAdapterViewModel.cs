/*
 * Adapts one scan object record for display in the side panel. It picks the item view model from
 * the record's control target, derives display text through an ordered chain of fallbacks, and
 * applies incoming updates, including loading a preview image. It also builds the response copy
 * sent back for the item. Static helpers fill shared context menu and drag-and-drop menu
 * collections: they create a fixed set of items once, then on every call only reset which items
 * are enabled. One key format string is shared by every string resource lookup here.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.CustomControls;
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCScanObjectInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSScanObjectInfo>, SiIImageSourceProvider
    {
        /// <summary>
        /// Format with a single placeholder, passed with an enum value to the resource lookup; used
        /// by the base constructor call, Update and every static helper, so changing it changes all
        /// those keys at once.
        /// </summary>
        private static string _resourceKeyFormat = "IDS_SidePanel_{0}";

        /// <summary>
        /// Backing field for Image; it starts null and is only written through the Image setter, so
        /// SetField raises the change notification.
        /// </summary>
        private ImageSource _image;

        /// <summary>
        /// Prefix plus the record id; with a null id, string concatenation yields just the prefix.
        /// </summary>
        public override string AutomationId
        {
            get { return "ScanObjectInfo_" + ItemInfo.m_sId; }
        }

        public ImageSource Image
        {
            get { return _image; }
            set { SetField(ref _image, value); }
        }

        /// <summary>
        /// The description function and key format are handed to the base class together with the
        /// record.
        /// </summary>
        public SiCScanObjectInfoAdapterViewModel(SiSScanObjectInfo elementInfo)
            : base(elementInfo, DescriptionGetter, _resourceKeyFormat)
        {
        }

        /// <summary>
        /// Action and Subscan targets both build a scan object view model, each with only its own
        /// flag set; any other unlisted target falls to the default with both flags off. Text gets
        /// a header shrunk to text height, and an editable topic gets a yellow header only when the
        /// record's highlight flag is set.
        /// </summary>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            switch (ItemInfo.m_eControlTarget)
            {
                case SiEScanObjectControlTarget.ScanObjectControlTargetAction:
                    return new SiCScanObjectViewModel(this,
                        isActions: true,
                        isSubscans: false);
                case SiEScanObjectControlTarget.ScanObjectControlText:
                    return new SiCHeaderViewModel(this) { IsMinimizedToMatchTextHeight = true };
                case SiEScanObjectControlTarget.ScanObjectControlTargetBodyType:
                    return new SiCHeaderViewModel(this);
                case SiEScanObjectControlTarget.ScanObjectControlTargetEditableTopic:
                    return new SiCEditableHeaderViewModel(this) { IsYellowHeader = ItemInfo.m_bHighlight };
                case SiEScanObjectControlTarget.ScanObjectControlTargetImage:
                    // The adapter is passed twice: once as the item's adapter and once as the
                    // image source provider whose Image property Update fills.
                    return new SiCImageViewModel(this, this);
                case SiEScanObjectControlTarget.ScanObjectControlTargetSubscan:
                    return new SiCScanObjectViewModel(this,
                        isActions: false,
                        isSubscans: true);
                default:
                    return new SiCScanObjectViewModel(this,
                        isActions: false,
                        isSubscans: false);
            }
        }

        /// <summary>
        /// The record is deep-copied so that setting the update action, clearing sub objects and
        /// changing selection alter only the response, not this adapter's ItemInfo.
        /// </summary>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? isClicked, SiSRangeInfo newRangeInfo)
        {
            responseData.m_ScanObjectInfo = SiCommonGUI.Helpers.SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.m_ScanObjectInfo.eMsgAction = SiEMessageAction.SiMsgAction_Update;
            // Sub objects are dropped from the copy; a null list is skipped by the
            // null-conditional call.
            responseData.m_ScanObjectInfo.m_aSubObjects?.Clear();

            // A null isClicked leaves the selection flag as copied from ItemInfo.
            if (isClicked.HasValue)
                responseData.m_ScanObjectInfo.isSelected = isClicked;

        }

        /// <summary>
        /// Items are identified by their id string.
        /// </summary>
        protected override object GetIdentifier(SiSScanObjectInfo info)
        {
            return info.m_sId;
        }

        /// <summary>
        /// The display name wins unless it is the ignore template. After that, the first non-None
        /// field in the order below chooses the resource key, and the id is the last resort. The
        /// sub object type is used only when the die type is None. The control target counts only
        /// when it is Image. Example: the name is ignored, the main type is None, and both sub type
        /// and die type are set, so the die type's resource is returned.
        /// </summary>
        public static string DescriptionGetter(SiSScanObjectInfo scanObject)
        {
            if (!SiSStringTemplates.IsIgnore(scanObject.m_sDisplayName))
                return scanObject.m_sDisplayName;
            else if (scanObject.m_eMainObjectType != SiEMainObjectType.SiMainObject_None)
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eMainObjectType);
            else if (scanObject.m_eSubObjectType != SiESubObjectType.SiSubObject_None && scanObject.m_eObjectDieType == SiEObjectDieType.SiObjectDie_None)
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eSubObjectType);
            else if (scanObject.m_eObjectDieType != SiEObjectDieType.SiObjectDie_None)
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eObjectDieType);
            else if (scanObject.m_eScanObjectMethod != SiEScanObjectMethod.ScanObjectMethod_None)
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eScanObjectMethod);
            else if (scanObject.m_eScanObjectScanMode != SiEScanObjectScanMode.ScanObjectScanMode_None)
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eScanObjectScanMode);
            else if (scanObject.m_eControlTarget == SiEScanObjectControlTarget.ScanObjectControlTargetImage)
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eControlTarget);
            else if (scanObject.m_eScanBodyType != SiEScanBodyObjectType.SiScanBodyObject_None)
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eScanBodyType);
            else if (scanObject.m_eObjectCaptureMode != SiECaptureMode.SiCaptureMode_None)
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eObjectCaptureMode);
            else
                return scanObject.m_sId;
        }

        public override void Update(SiSScanObjectInfo updateInfo)
        {
            // The base update runs first; the target-specific steps below then overwrite fields of
            // ItemInfo.
            base.Update(updateInfo);

            // For an editable topic, the name and both types are copied over, and Description is
            // raised so the header text is re-read through DescriptionGetter.
            if (updateInfo.m_eControlTarget == SiEScanObjectControlTarget.ScanObjectControlTargetEditableTopic)
            {
                ItemInfo.m_sDisplayName = updateInfo.m_sDisplayName;
                ItemInfo.m_eMainObjectType = updateInfo.m_eMainObjectType;
                ItemInfo.m_eSubObjectType = updateInfo.m_eSubObjectType;
                OnPropertyChanged(nameof(Description));
            }

            if (updateInfo.m_eControlTarget == SiEScanObjectControlTarget.ScanObjectControlTargetBodyType)
            {
                ItemInfo.m_sDisplayName = SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_Scan_Body_TypeText");
            }


            if (updateInfo.m_eControlTarget == SiEScanObjectControlTarget.ScanObjectControlText)
            {
                ItemInfo.m_sDisplayName = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, updateInfo.m_eScanBodyType);
            }

            // An ignore-template preview id leaves the current image untouched, while an empty id
            // clears it.
            if (SiSStringTemplates.IsIgnore(updateInfo.m_sPreviewGUID))
                return;

            if (updateInfo.m_sPreviewGUID.Equals(""))
            {
                Image = null;
                return;
            }

            // This lookup only checks that a bitmap exists; the brush is built separately from the
            // same id, and a missing bitmap clears the image.
            var image = VelleVan.SiCAPIResourceManager.Instance.FindCoreBitmap(updateInfo.m_sPreviewGUID);

            if (image != null)
                Image = Helpers.SiCGuidToImageBrushHelper.GetImageBrushFromGuid(updateInfo.m_sPreviewGUID);
            else
                Image = null;
        }

        /// <summary>
        /// Returns null for None and for the question-on-white icon; any other status icon is
        /// looked up with the "IDI_{0}" key format.
        /// </summary>
        public static ImageSource AddonIconGetter(SiSScanObjectInfo scanObject)
        {
            if (scanObject.m_eStatusIcon != SiEScanObjectAddonIcon.ScanObjectAddonIconNone &&
                scanObject.m_eStatusIcon != SiEScanObjectAddonIcon.ScanObjectAddonIconQuestionOnWhite)
                return SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}", scanObject.m_eStatusIcon);

            return null;
        }

        /// <summary>
        /// The six items are rebuilt only when the count differs from six, so a collection that is
        /// already built keeps its items and headers. Every call then recomputes the enabled flags,
        /// where item i follows bit i. Example: a mask holding only the Show and Delete flags
        /// enables items 0 and 3 and disables the rest.
        /// </summary>
        public static void ContextMenuUpdater(uint mask, ObservableCollection<SiCContextMenuItem> items)
        {
            if (items.Count != 6)
            {
                items.Clear();
                for (int i = 0; i < 6; ++i)
                    items.Add(new SiCContextMenuItem());

                items[0].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectContextOperation.SiContextMask_Show); // Select
                items[1].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectContextOperation.SiContextMask_Toggled); // Toggle Select/Unselect
                items[2].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectContextOperation.SiContextMask_Rename);
                items[3].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectContextOperation.SiContextMask_Delete);
                // The separator flag is set on the Reset item, so it divides the selection and
                // editing entries from the colour entries.
                items[4].IsSeparatorVisible = true;
                items[4].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectContextOperation.SiContextMask_Reset); // Reset object color
                items[5].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectContextOperation.SiContextMask_ChangeColor);
            }

            bool[] bit = new bool[6];
            // Each test requires every bit of the flag value to be present in the mask, not just
            // any one of them.
            bit[0] = (mask & (uint)SiEScanObjectContextOperation.SiContextMask_Show) == (uint)SiEScanObjectContextOperation.SiContextMask_Show;
            bit[1] = (mask & (uint)SiEScanObjectContextOperation.SiContextMask_Toggled) == (uint)SiEScanObjectContextOperation.SiContextMask_Toggled;
            bit[2] = (mask & (uint)SiEScanObjectContextOperation.SiContextMask_Rename) == (uint)SiEScanObjectContextOperation.SiContextMask_Rename;
            bit[3] = (mask & (uint)SiEScanObjectContextOperation.SiContextMask_Delete) == (uint)SiEScanObjectContextOperation.SiContextMask_Delete;
            bit[4] = (mask & (uint)SiEScanObjectContextOperation.SiContextMask_Reset) == (uint)SiEScanObjectContextOperation.SiContextMask_Reset;
            bit[5] = (mask & (uint)SiEScanObjectContextOperation.SiContextMask_ChangeColor) == (uint)SiEScanObjectContextOperation.SiContextMask_ChangeColor;

            for (int i = 0; i < 6; ++i)
            {
                // Entries that are null are skipped, so their enabled state is not touched.
                if (items[i] != null)
                    items[i].IsEnabled = bit[i];
            }
        }

        /// <summary>
        /// Same build-once pattern with four items; on each call only Swap depends on the argument,
        /// and the other three are always enabled.
        /// </summary>
        public static void DragAndDropContextMenuUpdater(bool isSwapAllowed, ObservableCollection<SiCContextMenuItem> items)
        {
            if (items.Count != 4)
            {
                items.Clear();
                for (int i = 0; i < 4; ++i)
                    items.Add(new SiCContextMenuItem());

                items[0].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectDragAndDropOperation.SiDragAndDropOperation_Copy);
                items[1].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectDragAndDropOperation.SiDragAndDropOperation_Move);
                items[2].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectDragAndDropOperation.SiDragAndDropOperation_Swap);
                // The separator flag is set on the Cancel item, which sets it apart from the three
                // operations.
                items[3].IsSeparatorVisible = true;
                items[3].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, SiEScanObjectDragAndDropOperation.SiDragAndDropOperation_Cancel);
            }

            items[0].IsEnabled = true;
            items[1].IsEnabled = true;
            items[2].IsEnabled = isSwapAllowed;
            items[3].IsEnabled = true;
        }
    }
}
