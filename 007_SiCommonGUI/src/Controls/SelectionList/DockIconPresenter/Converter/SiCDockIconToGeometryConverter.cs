/*
 * Turns a dock icon value into a vector Geometry taken from the running application's resources,
 * for use in WPF bindings. The class is a MarkupExtension that returns itself, so XAML can declare
 * the converter inline inside a Binding without a separate resource entry. Convert reads the
 * incoming value's string form as a SiEDockIcon, chooses a resource key for that member and looks
 * it up through Application.Current. ConvertBack always throws, so bindings that use this
 * converter must not push values back to the source.
 */
namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Media;

    using VelleVan.Consts;

    /// <summary>
    ///     Class to convert SiEDockIcon to the icon geometry.
    /// </summary>
    public class SiCDockIconToGeometryConverter : MarkupExtension, System.Windows.Data.IValueConverter
    {
        /// <summary>
        ///     Function for markup extension.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        /// <returns>Instance of <see cref="SiCDockIconToGeometryConverter" />.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The XAML parser has just built this instance, and handing it back makes that same
            // object the binding's IValueConverter. The class has no fields, so nothing carries
            // over from one conversion to the next.
            return this;
        }

        /// <summary>
        ///     Converts enum to geometry. Must be instance of SiEDockIcon
        /// </summary>
        /// <param name="value">SiEDockIcon value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Instance of <see cref="Geometry" /></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts as null and stays null when parsing fails. For example, a null value gives a
            // null string, TryParse returns false, and the binding receives null, so nothing is
            // drawn.
            var geometry = (Geometry)null;
            // A SiEDockIcon instance works because ToString yields its member name, and a plain
            // string holding a member name also parses. A numeric string such as "999" parses as
            // well, even though it names no member, and falls through to the default case.
            if (Enum.TryParse(value?.ToString(), out SiEDockIcon dockIcon))
            {
                // Each case picks a resource key, and the key does not always echo the member
                // name. For example, JawNeutral looks up the UpperJaw resource and TruLine looks
                // up SmileDesign, so check the resource dictionary rather than the enum when
                // changing icons.
                switch (dockIcon)
                {
                    case SiEDockIcon.Archive:
                        // TryFindResource returns null instead of throwing when the key is absent,
                        // and the "as" cast also yields null if the resource is not a Geometry. A
                        // running Application is required, because Application.Current is
                        // dereferenced directly.
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_PatientFile") as Geometry;
                        break;
                    case SiEDockIcon.PatientData:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_EditPatient") as Geometry;
                        break;
                    case SiEDockIcon.LocalPatientDatabaseList:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_LocalPatientDatabase") as Geometry;
                        break;
                    case SiEDockIcon.ActionItems:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_ActionItems") as Geometry;
                        break;
                    case SiEDockIcon.OnlinePlanning:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_Portal") as Geometry;
                        break;
                    case SiEDockIcon.CheckList:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_StartConnectCheckListDialog") as Geometry;
                        break;
                    case SiEDockIcon.Patient3D:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_Patient") as Geometry;
                        break;
                    case SiEDockIcon.NewPatient:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_NewPatient") as Geometry;
                        break;
                    case SiEDockIcon.Plugin:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_Plugin") as Geometry;
                        break;
                    case SiEDockIcon.TruLine:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_SmileDesign") as Geometry;
                        break;
                    case SiEDockIcon.StartScreen:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_StartScreen") as Geometry;
                        break;
                    case SiEDockIcon.ProjectDataBase:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_Database") as Geometry;
                        break;
                    case SiEDockIcon.PendingUploadDataBase:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_PendingUploads") as Geometry;
                        break;
                    case SiEDockIcon.NibServerManager:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_VolumeData") as Geometry;
                        break;
                    case SiEDockIcon.OtherArchive:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_StackArchive") as Geometry;
                        break;
                    case SiEDockIcon.JawNeutral:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_UpperJaw") as Geometry;
                        break;
                    case SiEDockIcon.JawModel:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_LowerJaw") as Geometry;
                        break;
                    // These three members share the placeholder path, which is the same result the
                    // default case gives.
                    case SiEDockIcon.ImplantationLibrary:
                    case SiEDockIcon.ExoPlan:
                    case SiEDockIcon.ExportModels:
                        geometry = Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
                        break;
                    case SiEDockIcon.GapFillingBlock:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_FullJawOcre") as Geometry;
                        break;
                    case SiEDockIcon.NIBlockGingivaBlock:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_ModelJaw_Full") as Geometry;
                        break;
                    case SiEDockIcon.BiogenRefLower:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_BiogenRefLower") as Geometry;
                        break;
                    case SiEDockIcon.BiogenRefUpper:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_BiogenRefUpper") as Geometry;
                        break;
                    case SiEDockIcon.AuxiliaryJawLower:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_AuxiliaryLower") as Geometry;
                        break;
                    case SiEDockIcon.AuxiliaryJawUpper:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_AuxiliaryUpper") as Geometry;
                        break;
                    case SiEDockIcon.GingivaMaskLower:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_GingivaMaskLower") as Geometry;
                        break;
                    case SiEDockIcon.GingivaMaskUpper:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_GingivaMaskUpper") as Geometry;
                        break;
                    case SiEDockIcon.PreOpSegmentationToothLower:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_PreOpLower") as Geometry;
                        break;
                    case SiEDockIcon.PreOpSegmentationToothUpper:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_PreOpUpper") as Geometry;
                        break;
                    // Both mask members also get the placeholder path rather than a dedicated
                    // icon.
                    case SiEDockIcon.ExoPlanMaskLower:
                    case SiEDockIcon.ExoPlanMaskUpper:
                        geometry = Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
                        break;
                    case SiEDockIcon.ScanbodyMatchLower:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_ScanbodyLower") as Geometry;
                        break;
                    case SiEDockIcon.ScanbodyMatchUpper:
                        geometry = Application.Current.TryFindResource("FLAT_ToolbarSelector_ScanbodyUpper") as Geometry;
                        break;
                    // Any member without its own case, including one added to the enum later, ends
                    // up here with the placeholder geometry. Undefined numeric values that still
                    // parsed land here too.
                    default:
                        geometry = Application.Current.TryFindResource("FLAT_DummyPath") as Geometry;
                        break;
                }
            }

            // The result is either a Geometry or null. The targetType, parameter and culture
            // arguments play no part in choosing it.
            return geometry;
        }

        /// <summary>
        ///     Convert back function.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Nothing, conversion back is not supported.</returns>
        /// <exception cref="NotSupportedException">Unused function.</exception>
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Because this always throws, use the converter only in OneWay or OneTime bindings. A
            // TwoWay binding that writes back through it would raise this exception.
            throw new NotSupportedException();
        }
    }
}
