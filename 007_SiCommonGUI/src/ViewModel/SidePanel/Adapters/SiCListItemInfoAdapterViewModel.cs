/*
 * Maps a side-panel list item info object to a view-model adapter by testing its runtime type
 * against a fixed chain of known info types and constructing the matching adapter class from that
 * same object. A caller passes a non-null info and gets the adapter back typed as
 * SiIListItemInfoAdapterViewModel. A null argument throws ArgumentNullException, and a type with
 * no branch throws NotSupportedException. Nothing is cached or shared between calls, so each call
 * constructs a new adapter.
 */
using VelleVan.Consts;
using System;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    /// <summary>
    /// Adapter that creates the correct adapter (or the null adapter),
    /// depending on the info's type. See GetAdapterFor().
    /// </summary>
    public static partial class SiCListItemInfoAdapterViewModel
    {
        /// <summary>
        /// Creates and returns the correct SiIListItemInfoAdapterViewModel (or the
        /// null adapter), depending on the info's type.
        /// </summary>
        public static SiIListItemInfoAdapterViewModel GetAdapterFor(SiSListItemInfoBase listItemInfo)
        {
            // Null is rejected up front because it would fail every `is` test below and otherwise
            // fall through to the NotSupportedException, hiding the real cause.
            if (listItemInfo == null)
            {
                // nameof keeps the reported parameter name correct if the parameter is renamed.
                throw new ArgumentNullException(nameof(listItemInfo));
            }

            // Each check uses `is`, so an instance of a class derived from a listed type also
            // matches that type's branch. The checks run top to bottom and the first match wins.
            // If one of these info types derives from another, the derived type must be tested
            // above its base, or it will get the base's adapter.
            if (listItemInfo is SiSBagelItemInfo)
            {
                // The cast cannot fail after the matching `is` test. It only changes the static
                // type handed to the constructor and creates no new info object.
                return new SiCBagelItemInfoAdapterViewModel((SiSBagelItemInfo) listItemInfo);
            }
            else if (listItemInfo is SiSSidePanelLabelValueInfo)
            {
                return new SiCSidePanelLabelValueAdapterViewModel((SiSSidePanelLabelValueInfo) listItemInfo);
            }
            else if (listItemInfo is SiSSidePanelItemInfo)
            {
                return new SiCSidePanelItemInfoAdapterViewModel((SiSSidePanelItemInfo) listItemInfo);
            }
            else if (listItemInfo is SiSToolAidAdminItemInfo)
            {
                return new SiCToolAidAdminItemInfoAdapterViewModel((SiSToolAidAdminItemInfo) listItemInfo);
            }
            else if (listItemInfo is SiSToolAidItemInfo)
            {
                return new SiCToolAidItemInfoAdapterViewModel((SiSToolAidItemInfo) listItemInfo);
            }
            else if (listItemInfo is SiSToolAidOptionItemInfo)
            {
                return new SiCToolAidOptionItemInfoAdapterViewModel((SiSToolAidOptionItemInfo) listItemInfo);
            }
            else if (listItemInfo is SiSViewOptionsItemInfo)
            {
                return new SiCViewOptionsItemInfoAdapterViewModel((SiSViewOptionsItemInfo) listItemInfo);
            }
            else if (listItemInfo is SiSDeviceInfo)
            {
                return new SiCDeviceInfoAdapterViewModel((SiSDeviceInfo) listItemInfo);
            }
            else if (listItemInfo is SiSMaterial)
            {
                // The concrete adapter class is hidden behind the interface return type. Callers
                // can use only what SiIListItemInfoAdapterViewModel exposes, whichever branch
                // built the adapter.
                return new SiCMaterialAdapterViewModel((SiSMaterial) listItemInfo);
            }
            else if (listItemInfo is SiSBlockInfo)
            {
                return new SiCBlockInfoAdapterViewModel((SiSBlockInfo)listItemInfo);
            }
            else if (listItemInfo is SiSMillModeInfo)
            {
                return new SiCMillModeAdapterViewModel((SiSMillModeInfo) listItemInfo);
            }
            else if (listItemInfo is SiSMillOptionsInfo)
            {
                return new SiCMillOptionsAdapterViewModel((SiSMillOptionsInfo) listItemInfo);
            }
            else if (listItemInfo is SiSMillStackExportInfo)
            {
                return new SiCMillStackExportInfoAdapterViewModel((SiSMillStackExportInfo) listItemInfo);
            }
            else if (listItemInfo is SiSCaseDetailsRestorationInfo)
            {
                return new SiCCaseDetailsRestorationInfoAdapterViewModel((SiSCaseDetailsRestorationInfo) listItemInfo);
            }
            else if (listItemInfo is SiSCaseDetailsOptionInfo)
            {
                return new SiCCaseDetailsOptionInfoAdapterViewModel((SiSCaseDetailsOptionInfo) listItemInfo);
            }
            else if (listItemInfo is SiSModelGenBasePlateInfo)
            {
                return new SiCModelGenBasePlateInfoAdapterViewModel((SiSModelGenBasePlateInfo) listItemInfo);
            }
            else if (listItemInfo is SiSScanbodyTypeInfo)
            {
                return new SiCScanbodyTypeInfoAdapterViewModel((SiSScanbodyTypeInfo) listItemInfo);
            }
            else if (listItemInfo is SiSTiBaseCompanyInfo)
            {
                return new SiCTiBaseCompanyInfoAdapterViewModel((SiSTiBaseCompanyInfo) listItemInfo);
            }
            else if (listItemInfo is SiSTiBaseInfo)
            {
                return new SiCTiBaseInfoAdapterViewModel((SiSTiBaseInfo) listItemInfo);
            }
            else if (listItemInfo is SiSTiScanInfo)
            {
                return new SiCTiScanInfoAdapterViewModel((SiSTiScanInfo) listItemInfo);
            }
            else if (listItemInfo is SiSMaterialClassInfo)
            {
                return new SiCMaterialClassInfoAdapterViewModel((SiSMaterialClassInfo)listItemInfo);
            }
            else if (listItemInfo is SiSShadeGuideInfo)
            {
                return new SiCShadeGuideInfoAdapterViewModel((SiSShadeGuideInfo)listItemInfo);
            }
            else if (listItemInfo is SiSShadeGroupInfo)
            {
                return new SiCShadeGroupInfoAdapterViewModel((SiSShadeGroupInfo)listItemInfo);
            }
            else if (listItemInfo is SiSShadeColorInfo)
            {
                return new SiCShadeColorInfoAdapterViewModel((SiSShadeColorInfo)listItemInfo);
            }
            else if (listItemInfo is SiSListInfo)
            {
                return new SiCListInfoAdapterViewModel((SiSListInfo) listItemInfo);
            }
            else if (listItemInfo is SiSBlockCompanyInfo)
            {
                return new SiCBlockCompanyInfoAdapterViewModel((SiSBlockCompanyInfo) listItemInfo);
            }
            else if (listItemInfo is SiSGUIControlInfo)
            {
                return new SiCGUIControlInfoAdapterViewModel((SiSGUIControlInfo)listItemInfo);
            }
            else if (listItemInfo is SiSGUIControlOptionInfo)
            {
                return new SiCGUIControlOptionInfoAdapterViewModel((SiSGUIControlOptionInfo)listItemInfo);
            }
            else if (listItemInfo is SiSExtendedCaseDetailsRestorationElementInfo)
            {
                return new SiCExtendedCaseDetailsRestorationElementInfoAdapterViewModel((SiSExtendedCaseDetailsRestorationElementInfo)listItemInfo);
            }
            else if (listItemInfo is SiSDetailLevel)
            {
                return new SiCDetailLevelAdapterViewModel((SiSDetailLevel)listItemInfo);
            }
            else if (listItemInfo is SiSScanObjectInfo)
            {
                return new SiCScanObjectInfoAdapterViewModel((SiSScanObjectInfo) listItemInfo);
            }
            else if (listItemInfo is SiSPortalLabProfileInfo)
            {
                return new SiCPortalLabProfileInfoAdapterViewModel((SiSPortalLabProfileInfo)listItemInfo);
            }
            else if (listItemInfo is SiSBlockShadeColorInfo)
            {
                return new SiCBlockShadeColorInfoAdapterViewModel((SiSBlockShadeColorInfo) listItemInfo);
            }
            else if (listItemInfo is SiSTreatmentStepInfo)
            {
                return new SiCTreatmentStepInfoAdapterViewModel((SiSTreatmentStepInfo) listItemInfo);
            }
            else
            {
                // This is reached for any SiSListItemInfoBase subtype that has no branch above.
                // Supporting a new info type means adding both its adapter class and a branch
                // before this else, placed with the ordering rule in mind. The message includes
                // the runtime type's full namespace-qualified name to show which case is missing.
                throw new NotSupportedException($"The given SiSListItemInfoBase derived type {listItemInfo?.GetType().FullName ?? "<null>"} is not supported!");
            }
        }
    }
}
