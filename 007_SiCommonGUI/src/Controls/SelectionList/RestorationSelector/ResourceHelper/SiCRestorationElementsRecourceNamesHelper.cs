/*
 * Chooses the image for a restoration or blank element by building an application resource key and
 * looking it up. Keys follow IDI_{kind}_{name}, where kind is Dockbar for ImageBrush and
 * RestorationSelector for BitmapImage. Tooth-dependent names also append the tooth type and an
 * optional 80 size suffix. LoadResource resolves each key, and nearly every branch falls back to a
 * placeholder icon when the lookup gives null. As a result, unknown types, non-tooth positions and
 * missing resources still produce an image object.
 */
using System;
using VelleVan;
using VelleVan.Consts;
using System.Windows;
using SiCommonGUI.Managers;


namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper
{
    public static class SiCRestorationElementsRecourceNamesHelper
    {
        /// <summary>
        /// For ModelGen, toothNumber is a jaw selector; for every other type it is a tooth
        /// position. lastBridgeToothNumber only affects Attachment. isMultilayer, elementLayer and
        /// designMode only matter for Veneer, PartialCrown, OnlayPontic, the abutment types, Crown
        /// and Bridge, and designMode also for those without multilayer.
        /// </summary>
        public static object GetRestorationElementResource(uint toothNumber, uint lastBridgeToothNumber, EInterfaceRestorationType restorationType, EInterfaceRestorationDesignMode designMode, bool isMultilayer, SiERestorationElementLayer elementLayer, SiEImageType imageType, bool useBigIcons = false)
        {
            // ImageBrush callers get IDI_DummyIcon45 as placeholder and every other image type
            // IDI_ImageSourceDummyIcon45. The placeholder itself is null if that resource is
            // absent.
            object dummyIcon = imageType == SiEImageType.ImageBrush
                                     ? Application.Current.TryFindResource("IDI_DummyIcon45")
                                     : Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45");


            string resourceType = string.Empty;
            // Only two image types are mapped. Any other type leaves kind empty, which produces
            // keys such as IDI__Crown.
            switch (imageType)
            {
                case SiEImageType.ImageBrush:
                    resourceType = "Dockbar";
                    break;
                case SiEImageType.BitmapImage:
                    resourceType = "RestorationSelector";
                    break;
            }

            string sSize = String.Empty;
            // The 80 suffix only enters keys that also carry the tooth type, and fixed names such
            // as Anatomic or Implant ignore it. Example: BitmapImage, Crown, default design mode
            // and big icons give IDI_RestorationSelector_Crown followed by the tooth type and 80.
            if (useBigIcons)
            {
                sSize = "80";
            }
            // ModelGen is handled before the IsTooth test because toothNumber holds 0, 1 or 2
            // here. Any other value throws ArgumentOutOfRangeException instead of returning the
            // placeholder.
            if (restorationType == EInterfaceRestorationType.ModelGen)
            {
                switch (toothNumber)
                {
                    //One of 3: 0=UpperJaw=Oberkiefer, 1=LowerJaw=Unterkiefer, 2=BOTH
                    case 0:
                        return LoadResource(string.Format("IDI_{0}_ModelGenUpperJaw", resourceType)) ??
                               dummyIcon;
                    case 1:
                        return LoadResource(string.Format("IDI_{0}_ModelGenLowerJaw", resourceType)) ??
                               dummyIcon;
                    case 2:
                        return LoadResource(string.Format("IDI_{0}_ModelGenFullJaw", resourceType)) ??
                               dummyIcon;
                    default:
                        throw new ArgumentOutOfRangeException("toothNumber of ModelGen");
                }
            }
            else if (restorationType == EInterfaceRestorationType.GingivaFormerOld)
            {
                // GingivaFormerOld uses one image regardless of the tooth.
                return LoadResource(string.Format("IDI_{0}_GingivaLeft", resourceType)) ?? dummyIcon;
            }
            else if (!SiCOdontogramManager.IsTooth((int)toothNumber))
            {
                return dummyIcon;
            }
            // toothType is inserted into the keys through its default string form.
            var toothType = SiCOdontogramManager.GetToothType(toothNumber);
            switch (restorationType)
            {
                case EInterfaceRestorationType.Attachment:
                    // With no last bridge tooth (0) an attachment shows the anatomic image.
                    // Otherwise its direction comes from comparing both teeth in American
                    // numbering.
                    if (lastBridgeToothNumber != 0)
                    {
                        int nthAmerican = SiCAPIOdontogramm.InternationalToAmerican((int)toothNumber);
                        int nLastAmerican = SiCAPIOdontogramm.InternationalToAmerican((int)lastBridgeToothNumber);

                        // Above American 16 the comparison is mirrored. Example: tooth 20 with
                        // last tooth 22 gives 20 > 22 false and so Left. Tooth 5 with last tooth 3
                        // takes the lower path, where 5 > 3 also gives Left.
                        if (nthAmerican > 16)
                        {
                            if (nthAmerican > nLastAmerican)
                            {
                                // right -->
                                return LoadResource(string.Format("IDI_{0}_AttachmentRight", resourceType)) ??
                                       dummyIcon;
                            }
                            // <-- left
                            return LoadResource(string.Format("IDI_{0}_AttachmentLeft", resourceType)) ?? dummyIcon;

                        }
                        if (nthAmerican > nLastAmerican)
                        {
                            // <-- left
                            return LoadResource(string.Format("IDI_{0}_AttachmentLeft", resourceType)) ?? dummyIcon;
                        }
                        // right -->
                        return LoadResource(string.Format("IDI_{0}_AttachmentRight", resourceType)) ?? dummyIcon;
                    }
                    return LoadResource(string.Format("IDI_{0}_Anatomic", resourceType)) ?? dummyIcon;
                case EInterfaceRestorationType.Denture:
                    // Denture reuses the framework pontic key with tooth type and size.
                    return LoadResource(string.Format("IDI_{0}_PonticFramework{1}{2}", resourceType, toothType, sSize));
                case EInterfaceRestorationType.Veneer:
                case EInterfaceRestorationType.PartialCrown:
                    // An Undefined design mode, or one not listed in the switch below, leaves
                    // through break and ends at the final placeholder.
                    if (designMode != EInterfaceRestorationDesignMode.Undefined)
                    {
                        // Layer images apply only to multilayer Veneer, so a multilayer
                        // PartialCrown goes on to the design-mode switch. For multilayer veneers
                        // only the Framework and Inner layers get a real image, and every other
                        // layer gets the placeholder.
                        if (isMultilayer && restorationType == EInterfaceRestorationType.Veneer)
                        {
                            switch (elementLayer)
                            {
                                case SiERestorationElementLayer.Framework:
                                case SiERestorationElementLayer.Inner:
                                    switch (designMode)
                                    {
                                        case EInterfaceRestorationDesignMode.HLForm:
                                            return LoadResource(string.Format("IDI_{0}_Separated", resourceType)) ?? dummyIcon;
                                        case EInterfaceRestorationDesignMode.ImpressionAnatomic:
                                            return LoadResource(string.Format("IDI_{0}_Anatomic", resourceType)) ?? dummyIcon;
                                        default:
                                            return LoadResource(string.Format("IDI_{0}_Intersection", resourceType)) ?? dummyIcon;
                                    }
                                default:
                                    return dummyIcon;
                            }
                        }
                        // The impression modes reuse the Anatomic and Intersection images of the
                        // plain modes.
                        switch (designMode)
                        {
                            case EInterfaceRestorationDesignMode.Hader:
                                return LoadResource(string.Format("IDI_{0}_Hader", resourceType)) ?? dummyIcon;
                            case EInterfaceRestorationDesignMode.Dolder:
                                return LoadResource(string.Format("IDI_{0}_Dolder", resourceType)) ?? dummyIcon;
                            case EInterfaceRestorationDesignMode.IntersectionPreparation:
                                return LoadResource(string.Format("IDI_{0}_Intersection", resourceType)) ?? dummyIcon;
                            case EInterfaceRestorationDesignMode.Anatomic:
                                return LoadResource(string.Format("IDI_{0}_Anatomic", resourceType)) ?? dummyIcon;
                            case EInterfaceRestorationDesignMode.TForm:
                                return LoadResource(string.Format("IDI_{0}_TForm", resourceType)) ?? dummyIcon;
                            case EInterfaceRestorationDesignMode.Squared:
                                return LoadResource(string.Format("IDI_{0}_Squared", resourceType)) ?? dummyIcon;
                            case EInterfaceRestorationDesignMode.Cylindric:
                                return LoadResource(string.Format("IDI_{0}_Cylindric", resourceType)) ?? dummyIcon;
                            case EInterfaceRestorationDesignMode.ImpressionAnatomic:
                                return LoadResource(string.Format("IDI_{0}_Anatomic", resourceType)) ?? dummyIcon;
                            case EInterfaceRestorationDesignMode.ImpressionIntersection:
                                return LoadResource(string.Format("IDI_{0}_Intersection", resourceType)) ?? dummyIcon;
                        }

                    }
                    break;
                case EInterfaceRestorationType.OnlayPontic:
                    // The same rule holds for OnlayPontic, the abutment types and Crown/Bridge. A
                    // multilayer element on any layer but Framework or Inner takes the Multilayer
                    // image before the design mode is consulted.
                    if (isMultilayer && elementLayer != SiERestorationElementLayer.Framework &&
                        elementLayer != SiERestorationElementLayer.Inner)
                    {
                        return LoadResource(string.Format("IDI_{0}_PonticMultilayer{1}{2}", resourceType, toothType, sSize)) ??
                               dummyIcon;
                    }
                    // ImpressionAnatomic maps to the framework image and ImpressionIntersection to
                    // Toplayer, a pattern repeated for abutments and crowns.
                    switch (designMode)
                    {
                        case EInterfaceRestorationDesignMode.FrameworkSupported:
                            return LoadResource(string.Format("IDI_{0}_PonticFramework{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        case EInterfaceRestorationDesignMode.ImpressionAnatomic:
                            return LoadResource(string.Format("IDI_{0}_PonticFramework{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        case EInterfaceRestorationDesignMode.ImpressionIntersection:
                            return LoadResource(string.Format("IDI_{0}_Toplayer{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        default:
                            return LoadResource(string.Format("IDI_{0}_Pontic{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                    }
                case EInterfaceRestorationType.AcceptedPonticInRef:
                    return LoadResource(string.Format("IDI_{0}_PonticFramework{1}{2}", resourceType, toothType, sSize)) ??
                           dummyIcon;
                case EInterfaceRestorationType.Abutment:
                case EInterfaceRestorationType.AbutmentHybrid:
                // AcceptedAbutmentInRef shares the full abutment branch. Accepted crowns and
                // bridges instead get fixed images further down.
                case EInterfaceRestorationType.AcceptedAbutmentInRef:
                    if (isMultilayer && elementLayer != SiERestorationElementLayer.Framework &&
                        elementLayer != SiERestorationElementLayer.Inner)
                    {
                        return LoadResource(string.Format("IDI_{0}_AbutmentMultilayer{1}{2}", resourceType, toothType, sSize)) ??
                               dummyIcon;
                    }
                    switch (designMode)
                    {
                        case EInterfaceRestorationDesignMode.FrameworkSupported:
                            return LoadResource(string.Format("IDI_{0}_AbutmentFramework{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        case EInterfaceRestorationDesignMode.ImpressionAnatomic:
                            return LoadResource(string.Format("IDI_{0}_AbutmentFramework{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        case EInterfaceRestorationDesignMode.ImpressionIntersection:
                            return LoadResource(string.Format("IDI_{0}_Toplayer{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        default:
                            return LoadResource(string.Format("IDI_{0}_Abutment{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                    }
                case EInterfaceRestorationType.Facing:
                    return LoadResource(string.Format("IDI_{0}_Veneer{1}{2}", resourceType, toothType, sSize)) ?? dummyIcon;
                case EInterfaceRestorationType.Crown:
                case EInterfaceRestorationType.Bridge:
                    if (isMultilayer && elementLayer != SiERestorationElementLayer.Framework &&
                        elementLayer != SiERestorationElementLayer.Inner)
                    {
                        return LoadResource(string.Format("IDI_{0}_CrownMultilayer{1}{2}", resourceType, toothType, sSize)) ??
                               dummyIcon;
                    }
                    // Crown and Bridge share images. WaxUpCrown and Telescopic have
                    // design-specific images only in this branch.
                    switch (designMode)
                    {
                        case EInterfaceRestorationDesignMode.WaxUpCrown:
                            return LoadResource(string.Format("IDI_{0}_CrownWaxup{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        case EInterfaceRestorationDesignMode.FrameworkSupported:
                            return LoadResource(string.Format("IDI_{0}_CrownFramework{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        case EInterfaceRestorationDesignMode.Telescopic:
                            return LoadResource(string.Format("IDI_{0}_CrownTelescope{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        case EInterfaceRestorationDesignMode.ImpressionAnatomic:
                            return LoadResource(string.Format("IDI_{0}_CrownFramework{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        case EInterfaceRestorationDesignMode.ImpressionIntersection:
                            return LoadResource(string.Format("IDI_{0}_Toplayer{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                        default:
                            return LoadResource(string.Format("IDI_{0}_Crown{1}{2}", resourceType, toothType, sSize)) ??
                                   dummyIcon;
                    }
                // Accepted crowns map to the telescope image and accepted bridges to the framework
                // crown image.
                case EInterfaceRestorationType.AcceptedCrownInRef:
                    return LoadResource(string.Format("IDI_{0}_CrownTelescope{1}{2}", resourceType, toothType, sSize)) ?? dummyIcon;
                case EInterfaceRestorationType.AcceptedBridgeInRef:
                    return LoadResource(string.Format("IDI_{0}_CrownFramework{1}{2}", resourceType, toothType, sSize)) ?? dummyIcon;
                case EInterfaceRestorationType.AutomaticDetectionWAX:
                    return LoadResource(string.Format("IDI_{0}_AutoDetect{1}{2}", resourceType, toothType, sSize)) ?? dummyIcon;
                case EInterfaceRestorationType.Inlay:
                    return LoadResource(string.Format("IDI_{0}_Inlay{1}{2}", resourceType, toothType, sSize)) ?? dummyIcon;
                case EInterfaceRestorationType.Implant:
                    // Implant keys carry neither tooth type nor size.
                    return LoadResource(string.Format("IDI_{0}_Implant", resourceType)) ?? dummyIcon;
                case EInterfaceRestorationType.RestorationHandling:
                case EInterfaceRestorationType.EditorMesh:
                // These types, like Model below, never get an image of their own.
                case EInterfaceRestorationType.RestorationUnknown:
                    return dummyIcon;
                case EInterfaceRestorationType.DrillTemplate:
                    return LoadResource(string.Format("IDI_{0}_DrillTemplate{1}{2}", resourceType, toothType, sSize)) ?? dummyIcon;
                case EInterfaceRestorationType.ImplantPlanning:
                // Accepted implant planning shares the implant planning image.
                case EInterfaceRestorationType.AcceptedImplantPlanning:
                    return LoadResource(string.Format("IDI_{0}_ImplantPlanning{1}{2}", resourceType, toothType, sSize)) ??
                           dummyIcon;
                case EInterfaceRestorationType.ProstheticPlanning:
                    return LoadResource(string.Format("IDI_{0}_ProstheticPlanning{1}{2}", resourceType, toothType, sSize)) ??
                           dummyIcon;
                case EInterfaceRestorationType.Model:
                    return dummyIcon;
            }
            // Reached by Veneer or PartialCrown cases that break out and by any restoration type
            // not listed above.
            return dummyIcon;
        }

        /// <summary>
        /// Keys starting with IDS, compared case-insensitively, are language strings and come back
        /// translated. Every other key, including all IDI keys built here, goes to TryFindResource,
        /// which returns null when nothing is found so callers can substitute the placeholder.
        /// Null, blank or non-string keys skip the IDS test.
        /// </summary>
        private static object LoadResource(object resourceKey)
        {
            var keyAsString = resourceKey as string;
            if (!string.IsNullOrWhiteSpace(keyAsString))
            {
                if (keyAsString.StartsWith("IDS", StringComparison.OrdinalIgnoreCase))
                {
                    return FenraNo.Manager.SiCLanguageManager.TranslateString(keyAsString);
                }
            }

            var result = Application.Current.TryFindResource(resourceKey);
            return result;
        }

        /// <summary>
        /// Maps a blank type to its Stack image with the same kind prefix and placeholder rules,
        /// without tooth or size parts. Blank types not listed get the placeholder.
        /// </summary>
        public static object GetBlankElementResource(EBlankType blankType, SiEImageType imageType)
        {
            object dummyIcon = imageType == SiEImageType.ImageBrush
                                    ? Application.Current.TryFindResource("IDI_DummyIcon45")
                                    : Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45");


            string sResourceType = string.Empty;
            switch (imageType)
            {
                case SiEImageType.ImageBrush:
                    sResourceType = "Dockbar";
                    break;
                case SiEImageType.BitmapImage:
                    sResourceType = "RestorationSelector";
                    break;
            }

            if (blankType == EBlankType.CAD)
            {
                return LoadResource(string.Format("IDI_{0}_Stack", sResourceType)) ?? dummyIcon;
            }
            if (blankType == EBlankType.GrindingTool)
            {
                return LoadResource(string.Format("IDI_{0}_StackGrinding", sResourceType)) ?? dummyIcon;
            }
            if (blankType == EBlankType.Temp)
            {
                return LoadResource(string.Format("IDI_{0}_StackNesting", sResourceType)) ?? dummyIcon;
            }
            if (blankType == EBlankType.ModelGeneration)
            {
                return LoadResource(string.Format("IDI_{0}_StackModelgen", sResourceType)) ?? dummyIcon;
            }
            if (blankType == EBlankType.RondEntry)
            {
                return LoadResource(string.Format("IDI_{0}_StackRonde", sResourceType)) ?? dummyIcon;
            }
            if (blankType == EBlankType.BlockEntry)
            {
                return LoadResource(string.Format("IDI_{0}_StackBlock", sResourceType)) ?? dummyIcon;
            }
            if (blankType == EBlankType.MicrodentPreformVerification)
            {
                return LoadResource(string.Format("IDI_{0}_StackPreform", sResourceType)) ?? dummyIcon;
            }
            else return dummyIcon;
        }
    }
}
