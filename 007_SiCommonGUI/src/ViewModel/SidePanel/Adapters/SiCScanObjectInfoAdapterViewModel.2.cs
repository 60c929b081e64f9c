/*
 * Adapts a scan object record for the side panel, deriving its text, add-on icon, thumbnail and
 * item view from the record's fields. DescriptionGetter is handed to the base constructor as the
 * text source, GetSidePanelItemVM picks a view model by m_eControlTarget, and Update merges
 * incoming records into ItemInfo before refreshing Description and the Image thumbnail. The static
 * menu updaters fill context-menu collections for scan objects and drag-and-drop, building entries
 * only when the item count is wrong. FillResponseData returns the record as a notification-only
 * message without its sub-objects.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo.CustomControls;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCScanObjectInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSScanObjectInfo>,
        SiIImageSourceProvider
    {
        /// <summary>
        /// Key format used by the description and menu lookups, and also given to the base
        /// constructor as its third argument.
        /// </summary>
        private static string _resourceKeyFormat = "IDS_SidePanel_{0}";

        /// <summary>
        /// Backing field for Image; set through SetField and cleared to null by Update when the
        /// preview is reset or its bitmap is not found.
        /// </summary>
        private ImageSource _image;

        /// <summary>
        /// Built from m_sId, so an id of A1 gives ScanObjectInfo_A1.
        /// </summary>
        public override string AutomationId => string.Format("ScanObjectInfo_{0}", ItemInfo.m_sId);

        /// <summary>
        /// Returns the first match in a fixed priority order: display name, main type, sub type,
        /// scan method, scan mode, image control target, body type, capture mode, then the raw id.
        /// Example: with the display name ignored and the main type unspecified but the sub type
        /// set, the sub type's resource string is returned even if later fields are set too.
        /// </summary>
        public static string DescriptionGetter(SiSScanObjectInfo scanObject)
        {
            if (!SiSStringTemplates.IsIgnore(scanObject.m_sDisplayName))
            {
                return scanObject.m_sDisplayName;
            }

            if (scanObject.m_eMainObjectType != SiEMainObjectType.SI_MAIN_OBJECT_TYPE_UNSPECIFIED)
            {
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eMainObjectType);
            }

            if (scanObject.m_eSubObjectType != SiESubObjectType.SI_SUB_OBJECT_TYPE_UNSPECIFIED)
            {
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eSubObjectType);
            }

            if (scanObject.m_eScanObjectMethod != SiEScanObjectMethod.SI_SCAN_OBJECT_METHOD_UNSPECIFIED)
            {
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat,
                                                                    scanObject.m_eScanObjectMethod);
            }

            if (scanObject.m_eScanObjectScanMode != SiEScanObjectScanMode.SI_SCAN_OBJECT_SCAN_MODE_UNSPECIFIED)
            {
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat,
                                                                    scanObject.m_eScanObjectScanMode);
            }

            // Unlike the other steps, this one tests for one specific control target instead of
            // anything other than unspecified, so every other target falls through.
            if (scanObject.m_eControlTarget == SiEScanObjectControlTarget.ScanObjectTargetImage)
            {
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eControlTarget);
            }

            if (scanObject.m_eScanBodyType != SiEScanBodyObjectType.SI_SCAN_BODY_OBJECT_TYPE_UNSPECIFIED)
            {
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, scanObject.m_eScanBodyType);
            }

            // not translated with us imperial
            if (scanObject.m_eObjectCaptureMode != SiECaptureMode.SI_CAPTURE_MODE_UNSPECIFIED)
            {
                return SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat,
                                                                    scanObject.m_eObjectCaptureMode);
            }

            // Fallback when no field above yields a resource string, so the id itself is shown.
            return scanObject.m_sId;
        }

        /// <summary>
        /// Maps the status icon to an image resource through the IDI_{0} format; the non-uniformity
        /// and small-transverse values get null instead.
        /// </summary>
        public static ImageSource AddonIconGetter(SiSScanObjectInfo scanObject)
        {
            if (scanObject.m_eStatusIcon != SiEScanObjectAddonIcon.IconNonUniformity &&
                scanObject.m_eStatusIcon != SiEScanObjectAddonIcon.IconSmallTransverse)
            {
                return SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}", scanObject.m_eStatusIcon);
            }

            return null;
        }

        /// <summary>
        /// Keeps a six-entry menu for add, copy, delete, reset, crown-only switch and model-gen
        /// delete, in that index order, and enables each entry from its bit in mask.
        /// </summary>
        public static void ContextMenuUpdater(uint mask, ObservableCollection<SiCContextMenuItem> items)
        {
            // initialize, if not exists
            if (items.Count != 6)
            {
                items.Clear();
                for (var i = 0; i < 6; ++i)
                {
                    items.Add(new SiCContextMenuItem());
                }

                items[0].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat,
                                                                                SiEScanObjectContextOperation
                                                                                    .ScanObjectContextOperationAdd);
                items[1].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat,
                                                                                SiEScanObjectContextOperation
                                                                                    .ScanObjectContextOperationCopy);
                items[2].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat,
                                                                                SiEScanObjectContextOperation
                                                                                    .ScanObjectContextOperationDelete);
                items[3].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat,
                                                                                SiEScanObjectContextOperation
                                                                                    .ScanObjectContextOperationReset);
                items[4].IsSeparatorVisible = true;
                items[4].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat,
                                                                                SiEScanObjectContextOperation
                                                                                    .ScanObjectContextOperationSwitchToCrownOnly);
                items[5].Header = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat,
                                                                                SiEScanObjectContextOperation
                                                                                    .ScanObjectContextOperationModelGenDelete);
            }

            // A flag counts as set only when all of its bits are in mask. Example: a mask holding
            // Add and Delete enables entries 0 and 2 and disables the other four. This array's
            // order must match the header order above.
            var isEnabled = new[]
            {
                (mask & (uint) SiEScanObjectContextOperation.ScanObjectContextOperationAdd) ==
                (uint) SiEScanObjectContextOperation.ScanObjectContextOperationAdd,
                (mask & (uint) SiEScanObjectContextOperation.ScanObjectContextOperationCopy) ==
                (uint) SiEScanObjectContextOperation.ScanObjectContextOperationCopy,
                (mask & (uint) SiEScanObjectContextOperation.ScanObjectContextOperationDelete) ==
                (uint) SiEScanObjectContextOperation.ScanObjectContextOperationDelete,
                (mask & (uint) SiEScanObjectContextOperation.ScanObjectContextOperationReset) ==
                (uint) SiEScanObjectContextOperation.ScanObjectContextOperationReset,
                (mask & (uint) SiEScanObjectContextOperation.ScanObjectContextOperationSwitchToCrownOnly) ==
                (uint) SiEScanObjectContextOperation.ScanObjectContextOperationSwitchToCrownOnly,
                (mask & (uint) SiEScanObjectContextOperation.ScanObjectContextOperationModelGenDelete) ==
                (uint) SiEScanObjectContextOperation.ScanObjectContextOperationModelGenDelete
            };
            for (var i = 0; i < 6; ++i)
            {
                // Skips null entries that a caller left in a six-entry list, since such a list is
                // not rebuilt.
                if (items[i] != null)
                {
                    items[i].IsEnabled = isEnabled[i];
                }
            }
        }

        /// <summary>
        /// Keeps a four-entry menu for insert, move, swap and merge-apply; a list of any other
        /// size, including a six-entry context menu, is cleared and rebuilt, so sharing one
        /// collection with ContextMenuUpdater rebuilds it on every switch.
        /// </summary>
        public static void DragAndDropContextMenuUpdater(bool isSwapAllowed, ObservableCollection<SiCContextMenuItem> items)
        {
            // initialize, if not exists
            if (items.Count != 4)
            {
                items.Clear();
                for (var i = 0; i < 4; ++i)
                {
                    items.Add(new SiCContextMenuItem());
                }

                items[0].Header = SiCSidePanelHelper.GetApplicationStringResource(
                    _resourceKeyFormat, SiEScanObjectDragAndDropOperation.DragAndDropOperationInsert);
                items[1].Header = SiCSidePanelHelper.GetApplicationStringResource(
                    _resourceKeyFormat, SiEScanObjectDragAndDropOperation.DragAndDropOperationMove);
                items[2].Header = SiCSidePanelHelper.GetApplicationStringResource(
                    _resourceKeyFormat, SiEScanObjectDragAndDropOperation.DragAndDropOperationSwap);
                items[3].IsSeparatorVisible = true;
                items[3].Header = SiCSidePanelHelper.GetApplicationStringResource(
                    _resourceKeyFormat, SiEScanObjectDragAndDropOperation.DragAndDropOperationMergeApply);
            }

            // Only swap depends on the caller; the other three entries are always enabled.
            items[0].IsEnabled = true;
            items[1].IsEnabled = true;
            items[2].IsEnabled = isSwapAllowed;
            items[3].IsEnabled = true;
        }

        public ImageSource Image
        {
            get => _image;
            set => SetField(ref _image, value);
        }

        /// <summary>
        /// DescriptionGetter becomes the base's description source, and the key format takes the
        /// position where other adapters pass an icon key.
        /// </summary>
        public SiCScanObjectInfoAdapterViewModel(SiSScanObjectInfo elementInfo)
            : base(elementInfo, DescriptionGetter, _resourceKeyFormat)
        {
        }

        /// <summary>
        /// Picks the item view from m_eControlTarget at call time, so a later change of target only
        /// shows in views created afterwards.
        /// </summary>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            switch (ItemInfo.m_eControlTarget)
            {
                // control point
                case SiEScanObjectControlTarget.ScanObjectTargetControlPoint:
                    // Control points and the default case both use SiCScanObjectViewModel and
                    // differ only in the flag passed: true here, false below.
                    return new SiCScanObjectViewModel(
                        this,
                        true);

                // line break
                case SiEScanObjectControlTarget.ScanObjectTargetLineBreak:
                    var tmpVmControllable = new SiCHeaderViewModel(this)
                    {
                        IsMinimizedToMatchTextHeight = true
                    };

                    return tmpVmControllable;

                // body type
                case SiEScanObjectControlTarget.ScanObjectTargetBodyType:
                    var vm = new SiCHeaderViewModel(this);
                    return vm;

                // editable header
                case SiEScanObjectControlTarget.ScanObjectTargetEditableHeader:
                    // IsYellowHeader copies m_bHighlight once at creation; Update never sets it
                    // afterwards.
                    var vmFileName = new SiCEditableHeaderViewModel(this)
                    {
                        IsYellowHeader = ItemInfo.m_bHighlight
                    };
                    return vmFileName;

                // image
                case SiEScanObjectControlTarget.ScanObjectTargetImage:
                    // The adapter fills both arguments, since it implements SiIImageSourceProvider
                    // as well.
                    return new SiCImageViewModel(this, this);

                // default
                default:
                    return new SiCScanObjectViewModel(
                        this,
                        false);
            }
        }

        /// <summary>
        /// Sends the record as a notification-only message; isSelected is overwritten only when
        /// isClicked has a value, so null keeps the record's own flag.
        /// </summary>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData,
                                            bool? isClicked,
                                            SiSRangeInfo newRangeInfo)
        {
            responseData.m_ScanObjectInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.m_ScanObjectInfo.eMsgAction = SiEMessageAction.MessageActionNotificationOnly;
            // Empties the sub-object list, if there is one, on the object returned by DeepCopy so
            // the response carries no children.
            responseData.m_ScanObjectInfo.m_aSubObjects?.Clear();

            if (isClicked != null)
            {
                responseData.m_ScanObjectInfo.isSelected = isClicked;
            }
        }

        /// <summary>
        /// Items match by m_sId, the same string used in AutomationId and as the last description
        /// fallback.
        /// </summary>
        protected override object GetIdentifier(SiSScanObjectInfo info)
        {
            return info.m_sId;
        }

        /// <summary>
        /// Runs the base update first, then the target-specific fields, and the preview thumbnail
        /// last.
        /// </summary>
        public override void Update(SiSScanObjectInfo updateInfo)
        {
            base.Update(updateInfo);

            // editable header
            if (updateInfo.m_eControlTarget == SiEScanObjectControlTarget.ScanObjectTargetEditableHeader)
            {
                // Copied without an ignore check, so whatever values arrive replace the current
                // ones before Description is raised.
                ItemInfo.m_sDisplayName = updateInfo.m_sDisplayName;
                ItemInfo.m_eMainObjectType = updateInfo.m_eMainObjectType;
                ItemInfo.m_eSubObjectType = updateInfo.m_eSubObjectType;
                OnPropertyChanged(nameof(Description));
            }

            // body type
            if (updateInfo.m_eControlTarget == SiEScanObjectControlTarget.ScanObjectTargetBodyType)
            {
                // Fixed text regardless of the incoming record; this branch raises no Description
                // notification.
                ItemInfo.m_sDisplayName = SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_Scan_Body_TypeText");
            }

            // line break (red)
            if (updateInfo.m_eControlTarget == SiEScanObjectControlTarget.ScanObjectTargetLineBreak)
            {
                // m_eScan_Body_Type == 0 for caldera
                ItemInfo.m_sDisplayName = SiCSidePanelHelper.GetApplicationStringResource(_resourceKeyFormat, updateInfo.m_eScanBodyType);
            }

            // An ignored GUID leaves Image as it is, an empty one clears it, and any other sets
            // Image only when the resource manager finds a core bitmap for it, else clears it.
            if (!SiSStringTemplates.IsIgnore(updateInfo.m_sPreviewGUID))
            {
                // clear thumbnail
                if (updateInfo.m_sPreviewGUID.Equals(""))
                {
                    Image = null;
                    return;
                }

                var source = SiCAPIResourceManager.Instance.FindCoreBitmap(updateInfo.m_sPreviewGUID);
                if (source != null)
                {
                    // The brush is built from the GUID itself; the bitmap found above only decides
                    // whether to try.
                    Image = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(updateInfo.m_sPreviewGUID);
                }
                else
                {
                    Image = null;
                }
            }
        }
    }
}
