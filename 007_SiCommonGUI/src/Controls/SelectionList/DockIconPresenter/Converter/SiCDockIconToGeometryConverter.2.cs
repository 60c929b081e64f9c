/*
 * Two WPF converters turn a dock icon value into what the dock shows for it. The geometry
 * converter parses the value's string form as an SiEDockIcon and looks up a matching Geometry in
 * the application resources. The description multi-converter takes two bound values: usable text
 * in the first is returned unchanged, and otherwise the second is parsed as SiEDockIcon and mapped
 * to a translated label. Both derive from MarkupExtension and return themselves, so XAML can use
 * them inline without declaring them as resources, and both convert in one direction only.
 */
using VelleVan.Consts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using System.Globalization;
using FenraNo.Controls;
using System;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter.Converter
{
    /// <summary>
    /// Produces the icon shape for a dock entry. The result is null when the input does not parse
    /// as an SiEDockIcon, when the resource key is not found, or when the resource found is not a
    /// Geometry.
    /// </summary>
    public class SiCDockIconToGeometryConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Returning the same instance lets an inline markup use in XAML act as the converter
        /// object itself, with no resource dictionary entry needed.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts as null so that an input that fails to parse skips the switch and returns
            // null, leaving the bound target with no geometry.
            Geometry geometry = null;
            // The value must be non-null because ToString is called on it. Enum.TryParse accepts a
            // member name, matched case-sensitively here, or a numeric string. For example, the
            // enum value PLUGIN gives "PLUGIN" and parses back to PLUGIN, while "999" parses even
            // if no member has that number and then falls to the default branch.
            if (Enum.TryParse(value.ToString(), out SiEDockIcon obj))
            {
                // Each branch casts with 'as'. A key that exists but holds something other than a
                // Geometry therefore yields null instead of throwing. TryFindResource also returns
                // null for a missing key.
                switch (obj)
                {
                    case SiEDockIcon.PATIENT_FILE:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_PatientFile") as Geometry;
                        break;
                    case SiEDockIcon.SQLITE_PATIENT_DATABASE:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_LocalPatientDatabase") as Geometry;
                        break;
                    case SiEDockIcon.ACTION_ITEMS:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_ActionItems") as Geometry;
                        break;
                    case SiEDockIcon.PORTAL_HOME:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_Portal") as Geometry;
                        break;
                    case SiEDockIcon.CONNECT_CHECKLIST:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_StartConnectCheckListDialog") as Geometry;
                        break;
                    case SiEDockIcon.PATIENT_DATA:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_Patient") as Geometry;
                        break;
                    case SiEDockIcon.NEW_PATIENT:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_NewPatient") as Geometry;
                        break;
                    case SiEDockIcon.PLUGIN:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_Plugin") as Geometry;
                        break;
                    case SiEDockIcon.SMILE_DESIGN:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_SmileDesign") as Geometry;
                        break;
                    case SiEDockIcon.START_SCREEN:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_StartScreen") as Geometry;
                        break;
                    case SiEDockIcon.RESTORE_DATABASE_VIEW:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_Database") as Geometry;
                        break;
                    case SiEDockIcon.PENDING_UPLOADS:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_PendingUploads") as Geometry;
                        break;
                    case SiEDockIcon.VOLUME_DATA:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_VolumeData") as Geometry;
                        break;
                    case SiEDockIcon.ARCHIVE_DATABASE_VIEW:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_StackArchive") as Geometry;
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_UPPER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_UpperJaw") as Geometry;
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_LOWER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_LowerJaw") as Geometry;
                        break;
                    case SiEDockIcon.ARTICULATION_SUBDOCUMENT:
                        // ARTICULATION_SUBDOCUMENT, RESTORE_SUBDOCUMENT_SI2D,
                        // RESTORE_SUBDOCUMENT_FULL_JAW and both BITE_SUBDOCUMENT values resolve to
                        // the same placeholder key as the default branch. As a result, they show
                        // the same shape as any unlisted icon.
                        geometry = Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_SI2D:
                        geometry = Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_FULL_JAW:
                        geometry = Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_FULL_JAW_OCRE:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_FullJawOcre") as Geometry;
                        break;
                    case SiEDockIcon.MODEL_SUBDOCUMENT_FULL_JAW:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_ModelJaw_Full") as Geometry;
                        break;
                    case SiEDockIcon.REFERENCE_OBJECT_LOWER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_BiogenRefLower") as Geometry;
                        break;
                    case SiEDockIcon.REFERENCE_OBJECT_UPPER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_BiogenRefUpper") as Geometry;
                        break;
                    case SiEDockIcon.GINGIVA_MASK_LOWER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_GingivaMaskLower") as Geometry;
                        break;
                    case SiEDockIcon.GINGIVA_MASK_UPPER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_GingivaMaskUpper") as Geometry;
                        break;
                    case SiEDockIcon.PREOP_OBJECT_LOWER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_PreOpLower") as Geometry;
                        break;
                    case SiEDockIcon.PREOP_OBJECT_UPPER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_PreOpUpper") as Geometry;
                        break;
                    case SiEDockIcon.BITE_SUBDOCUMENT_LOWER:
                        geometry = Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
                        break;
                    case SiEDockIcon.BITE_SUBDOCUMENT_UPPER:
                        geometry = Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
                        break;
                    case SiEDockIcon.SCANBODY_LOWER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_ScanbodyLower") as Geometry;
                        break;
                    case SiEDockIcon.SCANBODY_UPPER:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_ScanbodyUpper") as Geometry;
                        break;
                    // Covers every parsed value without its own case, such as TRASH and SHREDDER,
                    // which do have descriptions in the converter below, and undefined numeric
                    // values like 999.
                    default:
                        geometry = Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
                        break;
                }
            }
            return geometry;
        }

        /// <summary>
        /// Only one-way conversion is supported. A binding that pushes a value back from the target
        /// reaches this method and throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Produces the tooltip or label text for a dock entry. An explicit text supplied in the first
    /// binding slot takes priority over the standard label for the icon given in the second slot.
    /// </summary>
    public class SiCDockIconToDescriptionMultiConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Same pattern as the geometry converter: the markup extension yields itself, so XAML can
        /// use it inline.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two bound values are expected. With any other count, UnsetValue makes WPF
            // use the binding's FallbackValue or the target property's default instead of a
            // string.
            if (values.Length != 2)
            {
                return DependencyProperty.UnsetValue;
            }
            // The empty default means an unparsable icon, or an icon with no case below, yields an
            // empty string rather than null. Only the resource-based cases further down can yield
            // null.
            string content = string.Empty;

            // The null test comes first so that ToString is never called on null. The first value
            // wins only if it is non-null, not flagged by SiSStringTemplates.IsIgnore, and not
            // empty or whitespace. For example, "Scan 1" is returned as-is, while "" or "   "
            // falls through to the icon lookup.
            if (values[0] != null && !SiSStringTemplates.IsIgnore(values[0].ToString()) && !string.IsNullOrWhiteSpace(values[0].ToString()))
            {
                return values[0].ToString();
            }
            // The second value must be non-null because ToString is called on it. It parses by
            // name or number in the same way as the geometry converter's input.
            if (Enum.TryParse(values[1].ToString(), out SiEDockIcon icon))
            {

                // Most cases pass a fixed string ID to SiCLanguageManager.TranslateString. The
                // resulting text therefore follows the language manager's current translation
                // rather than being fixed at compile time.
                switch (icon)
                {
                    case SiEDockIcon.PATIENT_FILE:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_PatientFile");
                        break;
                    case SiEDockIcon.SQLITE_PATIENT_DATABASE:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_LocalPatientDatabase");
                        break;
                    case SiEDockIcon.ACTION_ITEMS:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_ActionItems");
                        break;
                    case SiEDockIcon.PORTAL_HOME:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_Portal");
                        break;
                    case SiEDockIcon.CONNECT_CHECKLIST:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_StartConnectCheckListDialog");
                        break;
                    case SiEDockIcon.NEW_PATIENT:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_NewPatient");
                        break;
                    case SiEDockIcon.PLUGIN:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_Plugin");
                        break;
                    case SiEDockIcon.SMILE_DESIGN:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_SmileDesign");
                        break;
                    // TRASH and SHREDDER get labels here, but the geometry converter has no case
                    // for them, so their shape comes from the placeholder resource.
                    case SiEDockIcon.TRASH:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Trash");
                        break;
                    case SiEDockIcon.SHREDDER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ShredderTrash");
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_UPPER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_UpperJaw");
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_LOWER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_LowerJaw");
                        break;
                    case SiEDockIcon.ARTICULATION_SUBDOCUMENT:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_BuccalReg");
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_SI2D:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_BioJaw");
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_FULL_JAW:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_FullJaw");
                        break;
                    case SiEDockIcon.RESTORE_SUBDOCUMENT_FULL_JAW_OCRE:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_FullJawOcre");
                        break;
                    case SiEDockIcon.REFERENCE_OBJECT_LOWER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_BiogenRefLower");
                        break;
                    case SiEDockIcon.REFERENCE_OBJECT_UPPER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_BiogenRefUpper");
                        break;
                    case SiEDockIcon.GINGIVA_MASK_LOWER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_GingivaMaskLower");
                        break;
                    case SiEDockIcon.GINGIVA_MASK_UPPER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_GingivaMaskUpper");
                        break;
                    case SiEDockIcon.PREOP_OBJECT_LOWER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_PreOpLower");
                        break;
                    case SiEDockIcon.PREOP_OBJECT_UPPER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_PreOpUpper");
                        break;
                    case SiEDockIcon.BITE_SUBDOCUMENT_LOWER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_BiteLower");
                        break;
                    case SiEDockIcon.BITE_SUBDOCUMENT_UPPER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_BiteUpper");
                        break;
                    case SiEDockIcon.SCANBODY_LOWER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_ScanbodyLower");
                        break;
                    case SiEDockIcon.SCANBODY_UPPER:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_ScanbodyUpper");
                        break;
                    case SiEDockIcon.ARTICULATION_NEW_SUBDOCUMENT:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_ArticulationReg");
                        break;
                    case SiEDockIcon.RESTORE_DATABASE_VIEW:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_Database");
                        break;
                    case SiEDockIcon.START_SCREEN:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_StartScreen");
                        break;
                    // These four cases, which include PENDING_UPLOADS, read the key directly from
                    // the application resources instead of the language manager. If the key is
                    // missing or not a string, the 'as' cast gives null, so these are the only
                    // paths that can return null. The full-jaw model entry reads the same key that
                    // ARTICULATION_SUBDOCUMENT translates.
                    case SiEDockIcon.MODEL_SUBDOCUMENT_FULL_JAW:
                        content = Application.Current.TryFindResource("IDS_Dockbar_BuccalReg") as string;
                        break;
                    case SiEDockIcon.MODEL_SUBDOCUMENT_LOWER:
                        content = Application.Current.TryFindResource("IDS_Dockbar_LowerJaw") as string;
                        break;
                    case SiEDockIcon.MODEL_SUBDOCUMENT_UPPER:
                        content = Application.Current.TryFindResource("IDS_Dockbar_UpperJaw") as string;
                        break;
                    case SiEDockIcon.PENDING_UPLOADS:
                        content = Application.Current.TryFindResource("IDS_Dockbar_PendingUploads") as string;
                        break;
                    case SiEDockIcon.VOLUME_DATA:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_VolumeData");
                        break;
                    case SiEDockIcon.ARCHIVE_DATABASE_VIEW:
                        content = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_Dockbar_StackArchive");
                        break;
                    // The empty default applies, for example, to PATIENT_DATA. That icon has a
                    // geometry above but no case here, so its label is empty unless the first slot
                    // supplies text.
                    default:
                        break;
                }
            }

            return content;
        }

        /// <summary>
        /// Only one-way conversion is supported, so writing back through the binding throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
