/*
 * Tree node for a scan object list: each node carries its own ID, display name, preview GUID and
 * type enums, plus m_aSubObjects, a list of further SiSScanObjectInfo nodes, so the structure
 * nests to any depth. Drag and drop is described by a source ID, lists of target and swap target
 * IDs, and a request kind for each list.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSScanObjectInfo : SiSListItemInfoBase
    {
        public List<string> m_aDragAndDropSwapTargets;
        public List<string> m_aDragAndDropTargets;
        /// <summary>
        /// Null by default, so code walking the tree has to treat a null list as a node without
        /// children.
        /// </summary>
        public List<SiSScanObjectInfo> m_aSubObjects;
        public SiEScanObjectControlTarget m_eControlTarget;
        public SiEScanObjectDropTargetsRequest m_eDragAndDropListRequest;
        public SiEScanObjectDragAndDropOperation m_eDragAndDropOperation;
        public SiEScanObjectDropTargetsRequest m_eDragAndDropSwapListRequest;
        public SiEMainObjectType m_eMainObjectType;
        public SiECaptureMode m_eObjectCaptureMode;
        public SiEObjectDieType m_eObjectDieType;
        public SiEScanBodyObjectType m_eScanBodyType;
        public SiEScanObjectMethod m_eScanObjectMethod;
        public SiEScanObjectScanMode m_eScanObjectScanMode;
        public SiEScanObjectAddonIcon m_eStatusIcon;
        public SiESubObjectType m_eSubObjectType;
        public string m_sDisplayName;
        public string m_sDragAndDropSourceId;
        public string m_sId;
        public string m_sPreviewGUID;
        public bool? m_tsCanDrag;
        public bool? m_tsIsMandatory;
        public uint m_uiContextOperations;
    }
}
