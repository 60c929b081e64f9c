/*
 * Builds resource key strings for restoration element and blank images, and looks such keys up at
 * run time. The first GetRestorationElementResource takes a prefix from the image type and handles
 * jaw-level types from the raw number. Only after that does it require a real tooth, and it then
 * maps restoration type, design mode and layer to a name. Most tooth-bound names end with the
 * tooth type and an optional size. The second overload maps combined type/design-mode values to
 * names under a fixed "CaseDetails_" prefix with a size suffix, using GetJawName for jaw-level
 * model types. LoadResource turns a key or translation id into an object, and no state is kept
 * between calls.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Windows;
using System.Windows.Media;
using VelleVan;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper
{
    /// <summary>
    /// Static helper class that creates resource file names of restoration element images from the passed data.
    /// </summary>
    public static class SiCRestorationElementsResourceNamesHelper
    {
        /// <summary>
        /// Gets a restauration element resource.
        /// </summary>
        /// <param name="toothNumber">The tooth number. It can also be SiCToothConstants.TOOTH_NUMBER_RESTORATION_OVERALL(255),SiCToothConstants.TOOTH_NUMBER_SPLINT_UPPER(254),SiCToothConstants.TOOTH_NUMBER_SPLINT_LOWER(253) or SiCToothConstants.TOOTH_NUMBER_SPLINT_FULL(252)</param>
        /// <param name="lastBridgeToothNumber">The last tooth number of a bridge. Required to calculate the ponticEmbrasure.</param>
        /// <param name="restorationType">Type of the restoration.</param>
        /// <param name="designMode">The design mode of the restoration.</param>
        /// <param name="isMultilayer">if set to <c>true</c> [is multilayer].</param>
        /// <param name="elementLayer">The layer of the element, if multilayer.</param>
        /// <param name="imageType">Type of the image.</param>
        /// <param name="useBigIcons">Whether to use 80px images or not (for CaseDetails).</param>
        /// <param name="jawInfo">Not used anymore: the resource does not depend on the jaw.</param>
        /// <returns></returns>
        public static string GetRestorationElementResource(uint toothNumber, uint lastBridgeToothNumber, EInterfaceRestorationType restorationType, EInterfaceRestorationDesignMode designMode, bool isMultilayer, SiERestorationElementLayer elementLayer, SiEImageType imageType,bool useBigIcons=false, SiEJawInfo jawInfo = SiEJawInfo.None)
        {
            // Generate prefix depending on imagetype
            string resourcePrefix = string.Empty;
            // The prefix separates the dockbar brush images from the selector bitmaps. Any image
            // type not listed here leaves the prefix empty, so the result then starts with a bare
            // underscore, e.g. "_Implant".
            switch (imageType)
            {
                case SiEImageType.ImageBrush:
                    resourcePrefix = "Dockbar";
                    break;
                case SiEImageType.BitmapImage:
                // Flat icons share the bitmap prefix, so both image types resolve to the same key
                // names.
                case SiEImageType.FlatIcon:
                    resourcePrefix = "RestorationSelector";
                    break;
            }
            // Use big icons?
            string iconSize = string.Empty;
            // The size text is only appended to names that also carry the tooth type; names such
            // as "_Implant" or "_Hader" have a single size.
            if (useBigIcons)
            {
                iconSize = "80";
            }
            // ModelGen
            if (restorationType == EInterfaceRestorationType.InterfaceRestorationModelGen)
            {
                // For model generation the tooth number carries a jaw selector instead of a tooth.
                // This is handled before the IsTooth check below, which would otherwise reject it
                // with an empty string.
                switch (toothNumber)
                {
                    case 0:
                        return $"{resourcePrefix}_ModelGenUpperJaw";
                    case 1:
                        return $"{resourcePrefix}_ModelGenLowerJaw";
                    case 2:
                        return $"{resourcePrefix}_ModelGenFullJaw";
                    default:
                        // Only 0, 1 and 2 are accepted here; any other value throws instead of
                        // returning an empty key as the tooth-based types do.
                        throw new ArgumentOutOfRangeException(@"toothNumber of ModelGen");
                }
            }
            // Gingiva
            if (restorationType == EInterfaceRestorationType.InterfaceRestorationGingiva)
            {
                // Gingiva has one image regardless of tooth number, so it also returns before the
                // tooth check.
                return $"{resourcePrefix}_GingivaLeft";
            }
            // All types that rely on a tooth (Not ModelGen, Splint, Gingiva)
            if (!SiCOdontogramManager.IsTooth((int)toothNumber))
            {
                // From here on every type needs a real tooth; a non-tooth number yields an empty
                // string rather than an exception.
                return String.Empty;
            }
            // The tooth type is interpolated through its enum member name, so names like
            // "_Crown{toothType}" depend on those member names matching the resource keys.
            SiCOdontogramManager.SiEToothType toothType = SiCOdontogramManager.GetToothType(toothNumber);
            switch (restorationType)
            {
                case EInterfaceRestorationType.InterfaceRestorationAtlantisAbutment:
                    return $"{resourcePrefix}_AtlantisAbutment";
                case EInterfaceRestorationType.InterfaceRestorationAtlantisBridgePost:
                    return $"{resourcePrefix}_AtlantisBridgePost";
                case EInterfaceRestorationType.InterfaceRestorationInlay:
                    // A non-zero last tooth number switches the result from the plain anatomic
                    // image to a left or right attachment image, chosen from the direction between
                    // the two teeth.
                    if (lastBridgeToothNumber > 0) // special only for CEREC Connect - attachments! For all other restorations, it is not provided!
                    {
                        // Both ends are converted before comparing, so direction is judged in the
                        // converted numbering, not in the numbers passed in.
                        int start = SiCAPIOdontogramm.InternationalToAmerican((int)toothNumber);
                        int end = SiCAPIOdontogramm.InternationalToAmerican((int)lastBridgeToothNumber);
                        // find out the direction in which the bridge goes - left or right?
                        if (start > 16) // upper jaw, left is higher values
                        {
                            // When the converted start is above 16, a start greater than the end
                            // gives the right image; e.g. converted start 20 and end 18 gives
                            // "_AttachmentRight", and end 22 gives "_AttachmentLeft".
                            if (start > end)
                            {
                                return $"{resourcePrefix}_AttachmentRight";
                            }
                            return $"{resourcePrefix}_AttachmentLeft";
                        }
                        // lower jaw - left is higher values
                        if (start > end)
                        {
                            // For a converted start of 16 or less the mapping is reversed: start 5
                            // with end 3 gives "_AttachmentLeft", end 7 gives "_AttachmentRight".
                            return $"{resourcePrefix}_AttachmentLeft";
                        }
                        return $"{resourcePrefix}_AttachmentRight";
                    }
                    return $"{resourcePrefix}_Anatomic";
                case EInterfaceRestorationType.InterfaceRestorationPonticFramework:
                    return $"{resourcePrefix}_PonticFramework{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationPonticSplint:
                case EInterfaceRestorationType.InterfaceRestorationPonticCrown:
                    // An undefined design mode skips both branches and ends at the empty string
                    // below.
                    if (designMode != EInterfaceRestorationDesignMode.InterfaceRestorationModeUndefined)
                    {
                        // Only multilayer splints take this branch; a multilayer pontic crown uses
                        // the design-mode switch in the else part.
                        if (isMultilayer && restorationType == EInterfaceRestorationType.InterfaceRestorationPonticSplint)
                        {
                            // Layers other than Overall or Bottom fall out of this block without a
                            // return and end in the empty string.
                            if (elementLayer == SiERestorationElementLayer.Overall || elementLayer == SiERestorationElementLayer.Bottom)
                            {
                                // Separated and open have their own images; every other defined
                                // design mode shows the intersection image for these layers.
                                if (designMode.Equals(EInterfaceRestorationDesignMode.InterfaceRestorationModeSeparated))
                                {
                                    return $"{resourcePrefix}_Separated";
                                }
                                if (designMode.Equals(EInterfaceRestorationDesignMode.InterfaceRestorationModeOpen))
                                {
                                    return $"{resourcePrefix}_Anatomic";
                                }
                                return $"{resourcePrefix}_Intersection";
                            }
                        }
                        else
                        {
                            // Open shares the anatomic image, and the direct-internal mode shares
                            // the intersection image. Modes not listed leave the switch and return
                            // the empty string.
                            switch (designMode)
                            {
                                case EInterfaceRestorationDesignMode.InterfaceRestorationModeHader:
                                    return $"{resourcePrefix}_Hader";
                                case EInterfaceRestorationDesignMode.InterfaceRestorationModeDolder:
                                    return $"{resourcePrefix}_Dolder";
                                case EInterfaceRestorationDesignMode.InterfaceRestorationModeIntersecting:
                                    return $"{resourcePrefix}_Intersection";
                                case EInterfaceRestorationDesignMode.InterfaceRestorationModeAnatomic:
                                    return $"{resourcePrefix}_Anatomic";
                                case EInterfaceRestorationDesignMode.InterfaceRestorationModeTForm:
                                    return $"{resourcePrefix}_TForm";
                                case EInterfaceRestorationDesignMode.InterfaceRestorationModeSquared:
                                    return $"{resourcePrefix}_Squared";
                                case EInterfaceRestorationDesignMode.InterfaceRestorationModeCylindric:
                                    return $"{resourcePrefix}_Cylindric";
                                case EInterfaceRestorationDesignMode.InterfaceRestorationModeOpen:
                                    return $"{resourcePrefix}_Anatomic";
                                case EInterfaceRestorationDesignMode.InterfaceRestorationModeDirectInternal1off:
                                    return $"{resourcePrefix}_Intersection";
                            }
                        }
                    }
                    return String.Empty;
                case EInterfaceRestorationType.InterfacePonticMultiLayerType:
                    // Upper layers of a multilayer pontic get the multilayer image; Bottom and
                    // Overall layers, and all single-layer pontics, are chosen by design mode
                    // below.
                    if (isMultilayer && elementLayer != SiERestorationElementLayer.Bottom && elementLayer != SiERestorationElementLayer.Overall)
                    {
                        return $"{resourcePrefix}_PonticMultilayer{toothType}{iconSize}";
                    }
                    // Framework, open and high framework all map to the pontic framework image;
                    // any unlisted mode gets the plain pontic image.
                    switch (designMode)
                    {
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeFramework:
                            return $"{resourcePrefix}_PonticFramework{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeOpen:
                            return $"{resourcePrefix}_PonticFramework{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeDirectInternal1off:
                            return $"{resourcePrefix}_Toplayer{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeFramework_High:
                            return $"{resourcePrefix}_PonticFramework{toothType}{iconSize}";
                    }
                    return $"{resourcePrefix}_Pontic{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationPonticFramework_High:
                    return $"{resourcePrefix}_PonticFramework{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationOnlayType:
                case EInterfaceRestorationType.InterfaceRestorationAbutmentSplint:
                case EInterfaceRestorationType.InterfaceRestorationAbutmentCrown:
                    // Onlay, abutment splint and abutment crown share one mapping; the multilayer
                    // image is used only for layers other than Bottom and Overall.
                    if (isMultilayer && elementLayer != SiERestorationElementLayer.Bottom && elementLayer != SiERestorationElementLayer.Overall)
                    {
                        return $"{resourcePrefix}_AbutmentMultilayer{toothType}{iconSize}";
                    }
                    // Open reuses the framework image, and any mode not listed falls through to
                    // the plain abutment image.
                    switch (designMode)
                    {
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeFramework:
                            return $"{resourcePrefix}_AbutmentFramework{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeOpen:
                            return $"{resourcePrefix}_AbutmentFramework{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeDirectInternal1off:
                            return $"{resourcePrefix}_Toplayer{toothType}{iconSize}";
                    }
                    return $"{resourcePrefix}_Abutment{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationVeneerType:
                    return $"{resourcePrefix}_Veneer{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationInlayType:
                case EInterfaceRestorationType.InterfaceRestorationCrownType:
                    // Inlay and crown types share the crown images; e.g. a multilayer Top layer
                    // gives "RestorationSelector_CrownMultilayer{toothType}" when the image type
                    // is a bitmap.
                    if (isMultilayer && elementLayer != SiERestorationElementLayer.Bottom && elementLayer != SiERestorationElementLayer.Overall)
                    {
                        return $"{resourcePrefix}_CrownMultilayer{toothType}{iconSize}";
                    }
                    // Open and high framework reuse the framework image; the default arm means
                    // this switch returns for every design mode.
                    switch (designMode)
                    {
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeWaxup:
                            return $"{resourcePrefix}_CrownWaxup{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeFramework:
                            return $"{resourcePrefix}_CrownFramework{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeTelescope:
                            return $"{resourcePrefix}_CrownTelescope{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeOpen:
                            return $"{resourcePrefix}_CrownFramework{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeDirectInternal1off:
                            return $"{resourcePrefix}_Toplayer{toothType}{iconSize}";
                        case EInterfaceRestorationDesignMode.InterfaceRestorationModeFramework_High:
                            return $"{resourcePrefix}_CrownFramework{toothType}{iconSize}";
                        default:
                            return $"{resourcePrefix}_Crown{toothType}{iconSize}";
                    }

                case EInterfaceRestorationType.InterfaceRestorationCrownType_Telescope:
                    return $"{resourcePrefix}_CrownTelescope{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationCrownType_High:
                    return $"{resourcePrefix}_CrownFramework{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationAutoDetectMultilayerType:
                    return $"{resourcePrefix}_AutoDetect{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationSingleLayerType:
                    // The single-layer type maps to the inlay image, not to a crown image.
                    return $"{resourcePrefix}_Inlay{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationImplantCrown:
                    return $"{resourcePrefix}_Implant";
                case EInterfaceRestorationType.InterfaceRestorationDrillTemplate:
                    return $"{resourcePrefix}_DrillTemplate{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationImplant:
                case EInterfaceRestorationType.InterfaceRestorationImplantAbutment:
                case EInterfaceRestorationType.InterfaceRestorationAbutment:
                    // These three implant-related types share one planning image, which still
                    // varies with tooth type and size.
                    return $"{resourcePrefix}_ImplantPlanning{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationBlank:
                    return $"{resourcePrefix}_ProstheticPlanning{toothType}{iconSize}";
                case EInterfaceRestorationType.InterfaceRestorationVeneer_Multilayer:
                    // This type has images only for its two connect modes; any other design mode
                    // yields an empty string.
                    if (designMode == EInterfaceRestorationDesignMode.InterfaceRestorationModeConnect)
                    {
                        return $"{resourcePrefix}_CrownFramework{toothType}{iconSize}";
                    }
                    if (designMode == EInterfaceRestorationDesignMode.InterfaceRestorationConnect_Implant)
                    {
                        return $"{resourcePrefix}_Implant";
                    }
                    return String.Empty;
                case EInterfaceRestorationType.InterfaceRestorationImplant_Bar:
                    return $"{resourcePrefix}_BarAbutment";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Loads a resource and returns the object value if the resourceKey was found. This method also handles translation strings (IDS). This is a replacement for "Application.Current.FindResource" and must be used, when a resource was added via
        /// The DLL itself will return the value. If this method is unable to find a resource with the specified key, it returns null instead of throwing an exception.
        /// </summary>
        /// <param name="resourceKey"></param>
        /// <returns></returns>
        public static object LoadResource(object resourceKey)
        {
            // Keys beginning with "IDS" in any letter case are treated as translation ids and
            // never reach the WPF resource lookup. Non-string keys always go to the resource
            // lookup.
            if (resourceKey is string resourceKeyStr && !string.IsNullOrWhiteSpace(resourceKeyStr) && resourceKeyStr.StartsWith("IDS", StringComparison.OrdinalIgnoreCase))
            {
                return SiCLanguageManager.TranslateString(resourceKeyStr);
            }
            // TryFindResource returns null for an unknown key instead of throwing. This line needs
            // Application.Current to be set, i.e. a WPF Application must exist.
            return Application.Current.TryFindResource(resourceKey);
        }

        /// <summary>
        /// Gets the blank element resource.
        /// </summary>
        /// <param name="blankType">Type of the blank.</param>
        /// <param name="imageType">Type of the image.</param>
        /// <returns></returns>
        public static string GetBlankElementResource(EBlankType blankType, SiEImageType imageType)
        {
            // Generate prefix depending on imagetype
            string resourcePrefix = string.Empty;
            // Unlike the element method, flat icons are not listed here, so they get an empty
            // prefix.
            switch (imageType)
            {
                case SiEImageType.ImageBrush:
                    resourcePrefix = "Dockbar";
                    break;
                case SiEImageType.BitmapImage:
                    resourcePrefix = "RestorationSelector";
                    break;
            }
            // Each blank type maps to one stack image name, e.g. ROUND with a bitmap image gives
            // "RestorationSelector_StackRonde".
            if (blankType == EBlankType.DEFAULT)
            {
                return $"{resourcePrefix}_Stack";
            }

            if (blankType == EBlankType.GRINDING)
            {
                return $"{resourcePrefix}_StackGrinding";
            }
            if (blankType == EBlankType.NESTING)
            {
                return $"{resourcePrefix}_StackNesting";
            }
            if (blankType == EBlankType.MODELGEN)
            {
                return $"{resourcePrefix}_StackModelgen";
            }
            if (blankType == EBlankType.ROUND)
            {
                return $"{resourcePrefix}_StackRonde";
            }
            if (blankType == EBlankType.BLOCK)
            {
                return $"{resourcePrefix}_StackBlock";
            }
            if (blankType == EBlankType.PREFORM)
            {
                return $"{resourcePrefix}_StackPreform";
            }
            if (blankType == EBlankType.PRINT3D)
            {
                return $"{resourcePrefix}_Stack3DPrinting";
            }

            // Blank types without a stack image give an empty string, so callers must treat empty
            // as "no image".
            return String.Empty;
        }

        /// <summary>
        /// Maps a combined restoration type/design-mode value to a "CaseDetails_" key. The name is
        /// built from a base name, an optional "Multilayer" part, a tooth-type or jaw part and a
        /// size suffix, and an empty string is returned when the value has no image.
        /// </summary>
        public static string GetRestorationElementResource(uint toothNumber, uint lastBridgeToothNumber, SiERestorationTypeDesignModeCombination restorationType, bool isMultilayer, SiEIconSize iconSize = SiEIconSize.SmallIcon)
        {
            string type = string.Empty;
            string resourceBaseName;
            // The multilayer part is only inserted for crown, pontic and default abutment names;
            // the other base names ignore the flag.
            string multilayer = isMultilayer ? "Multilayer" : string.Empty;
            // The uint difference may wrap, but the int cast and Math.Abs restore the distance.
            // For example 14 and 11 give 3, and 11 and 14 wrap to 4294967293, which becomes -3 and
            // then 3. A zero last tooth counts as one tooth.
            int toothCount = lastBridgeToothNumber > 0 ? Math.Abs((int)(toothNumber - lastBridgeToothNumber)) : 1;

            // A real tooth always wins; only for non-tooth numbers is a model type given a jaw
            // name. Other non-tooth types leave the type part empty, e.g. "CaseDetails_Crown26".
            if (SiCOdontogramManager.IsTooth((int)toothNumber))
            {
                type = SiCOdontogramManager.GetToothType(toothNumber).ToString();
            }
            else if (IsModelRestoration(restorationType))
            {
                // E.g. ModelGenFull with number 2 yields "FullJaw", giving
                // "CaseDetails_ModelGenFullJaw26" with small icons.
                type = GetJawName(toothNumber);
            }

            // check in interface types
            switch (restorationType)
            {
                case SiERestorationTypeDesignModeCombination.CrownWaxUp:
                case SiERestorationTypeDesignModeCombination.CrownHigh:
                case SiERestorationTypeDesignModeCombination.CrownCentric:
                case SiERestorationTypeDesignModeCombination.CrownDefault:
                    resourceBaseName = $"Crown{multilayer}{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.PonticChairside:
                case SiERestorationTypeDesignModeCombination.PonticSeparated:
                case SiERestorationTypeDesignModeCombination.PonticInternal:
                case SiERestorationTypeDesignModeCombination.Pontic:
                    resourceBaseName = $"Pontic{multilayer}{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.PonticHigh:
                    // The high pontic uses the framework image and drops the multilayer part even
                    // when the flag is set.
                    resourceBaseName = $"PonticFramework{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.VeneerInternal:
                case SiERestorationTypeDesignModeCombination.VeneerDefault:
                case SiERestorationTypeDesignModeCombination.VeneerChairside:
                case SiERestorationTypeDesignModeCombination.VeneerSeparated:
                    resourceBaseName = $"Veneer{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.InlayCentric:
                case SiERestorationTypeDesignModeCombination.InlayInternal:
                case SiERestorationTypeDesignModeCombination.InlayDefault:
                case SiERestorationTypeDesignModeCombination.InlayChairside:
                    resourceBaseName = $"Inlay{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.AbutmentDefault:
                    resourceBaseName = $"Abutment{multilayer}{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.AbutmentChairside:
                case SiERestorationTypeDesignModeCombination.AbutmentSeparated:
                case SiERestorationTypeDesignModeCombination.AbutmentSplitchair:
                case SiERestorationTypeDesignModeCombination.AbutmentAnatomic:
                    // These abutment variants all share the anatomic abutment image, without the
                    // multilayer part.
                    resourceBaseName = $"AbutmentAnatomic{type}";
                    break;
                // The bar, bridge and guide names below carry no tooth or jaw part, so they are
                // the same for every tooth.
                case SiERestorationTypeDesignModeCombination.BarAbutment:
                    resourceBaseName = "BarAbutment";
                    break;
                case SiERestorationTypeDesignModeCombination.BarRounded:
                case SiERestorationTypeDesignModeCombination.BarRoundedLight:
                    resourceBaseName = "BarRounded";
                    break;
                case SiERestorationTypeDesignModeCombination.BarDolder:
                    resourceBaseName = "BarDolder";
                    break;
                case SiERestorationTypeDesignModeCombination.BarHader:
                    resourceBaseName = "BarHader";
                    break;
                case SiERestorationTypeDesignModeCombination.BarSquared:
                    resourceBaseName = "BarSquared";
                    break;
                // All three of these combinations share one base name.
                case SiERestorationTypeDesignModeCombination.AtlantisAbutment:
                case SiERestorationTypeDesignModeCombination.AtlantisBridgePost:
                case SiERestorationTypeDesignModeCombination.AtlantisCrownAbutment:
                    resourceBaseName = "Atlantis";
                    break;
                case SiERestorationTypeDesignModeCombination.CrownTelescope:
                    resourceBaseName = $"CrownTelescope{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.CrownFramework:
                    resourceBaseName = $"CrownFramework{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.ModelGenUpper:
                case SiERestorationTypeDesignModeCombination.ModelGenFull:
                    resourceBaseName = $"ModelGen{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.MichiganSplintOpen:
                case SiERestorationTypeDesignModeCombination.MichiganSplintChairside:
                case SiERestorationTypeDesignModeCombination.MichiganSplintCentric:
                    resourceBaseName = $"MichiganSplint{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.PartialFramework:
                    resourceBaseName = $"PartialFramework{type}";
                    break;
                case SiERestorationTypeDesignModeCombination.BridgeDefault:
                    resourceBaseName = "Bridge";
                    break;
                case SiERestorationTypeDesignModeCombination.JigConnect:
                case SiERestorationTypeDesignModeCombination.JigConnectSingle:
                    // The count is the distance between the two numbers, so only a distance above
                    // one selects the multi-tooth guide. A distance of one or a zero last tooth
                    // gives the single image.
                    if (toothCount > 1)
                    {
                        resourceBaseName = "CerecGuide";
                    }
                    else
                    {
                        resourceBaseName = "CerecGuideSingle";
                    }
                    break;
                case SiERestorationTypeDesignModeCombination.SurgicalGuide:
                    resourceBaseName = "AtlantisGroup";
                    break;
                default:
                    // Unmapped combinations leave the base name empty, which the check below turns
                    // into an empty result instead of a bare prefix.
                    resourceBaseName = string.Empty;
                    break;
            }


            if (!string.IsNullOrWhiteSpace(resourceBaseName))
            {
                // E.g. CrownDefault, multilayer, with BigIcon gives
                // "CaseDetails_CrownMultilayer{type}80".
                return $"CaseDetails_{resourceBaseName}{GetIconSizeSuffix(iconSize)}";
            }

            return string.Empty;
        }

        /// <summary>
        /// Small icons give "26" and big icons "80"; any other size value gives no suffix, so the
        /// key has no size part.
        /// </summary>
        private static string GetIconSizeSuffix(SiEIconSize useIcons)
        {
            switch (useIcons)
            {
                case SiEIconSize.SmallIcon:
                    return "26";
                case SiEIconSize.BigIcon:
                    return "80";
            }

            return string.Empty;
        }

        /// <summary>
        /// True for the four listed interface types, which are jaw-level rather than tooth-level
        /// restorations.
        /// </summary>
        private static bool IsModelRestoration(EInterfaceRestorationType restorationType)
        {
            return (restorationType == EInterfaceRestorationType.InterfaceRestorationModelGenFinal ||
                    restorationType == EInterfaceRestorationType.InterfaceRestorationModelGen ||
                    restorationType == EInterfaceRestorationType.InterfaceRestorationFunctionalPath ||
                    restorationType == EInterfaceRestorationType.InterfaceRestorationGingivaFinal);
        }

        /// <summary>
        /// Marks the combinations whose number is read as a jaw selector when it is not a tooth.
        /// These are model generation, splints and partial frameworks.
        /// </summary>
        private static bool IsModelRestoration(SiERestorationTypeDesignModeCombination restorationType)
        {
            return (restorationType == SiERestorationTypeDesignModeCombination.ModelGenFull ||
                    restorationType == SiERestorationTypeDesignModeCombination.ModelGenUpper ||
                    restorationType == SiERestorationTypeDesignModeCombination.MichiganSplintOpen ||
                    restorationType == SiERestorationTypeDesignModeCombination.MichiganSplintChairside ||
                    restorationType == SiERestorationTypeDesignModeCombination.PartialFramework ||
                    restorationType == SiERestorationTypeDesignModeCombination.MichiganSplintCentric);
        }

        /// <summary>
        /// Translates jaw selector 0, 1 or 2 into the name part used in keys; other numbers give an
        /// empty part instead of throwing, unlike the ModelGen branch of the first overload.
        /// </summary>
        private static string GetJawName(uint toothNumber)
        {
            switch (toothNumber)
            {
                case 0:
                    return "UpperJaw";
                case 1:
                    return "LowerJaw";
                case 2:
                    return "FullJaw";
                default:
                    return String.Empty;
            }
        }
    }
}
