/*
 * Turns a dock icon identifier plus a fill flag into an ImageSource for a WPF multi-binding.
 * Convert parses the first bound value into an SiEDockIcon, chooses an application resource key
 * for it in one switch, looks up an ImageBrush under that key and returns the brush's ImageSource.
 * A missing or wrong-typed brush falls back to a separate ImageSource resource. The class is also
 * a markup extension that returns itself, so XAML can create it inline without a resource entry.
 * It keeps no state between calls, so a single instance can serve any number of bindings.
 */
using VelleVan.Consts;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter.Converter
{
    /// <summary>
    /// Holds no fields, so each inline XAML use gets a fresh instance and none of them shares data.
    /// </summary>
    public class SiCDockIconToImageConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Returning the instance itself lets a binding write the converter as an inline markup
        /// extension instead of referencing a keyed resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Expects values[0] to be the icon and values[1] the fill flag; the targetType, parameter
        /// and culture arguments are ignored.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other number of bound values yields UnsetValue, so the target property falls
            // back to its default or FallbackValue instead of getting a wrong image.
            if (values.Length != 2)
            {
                return DependencyProperty.UnsetValue;
            }

            // Stays UnsetValue unless the first value parses into the enum.
            object retVal = DependencyProperty.UnsetValue;
            ImageBrush imgResource;

            // The flag defaults to false when the second value is null or not a bool, for example
            // while that binding has not resolved yet; only the Trash case reads it.
            bool isFull = false;
            if (values[1] != null && values[1] is bool)
            {
                isFull = (bool)values[1];
            }

            VelleVan.Consts.SiEDockIcon iconType;
            // The value goes through ToString, so a bound enum value, its name as a string or a
            // numeric string all parse. A numeric string such as "9999" parses even if it matches
            // no named member and then reaches the default case. Text that does not parse skips
            // the whole lookup and leaves UnsetValue.
            if (Enum.TryParse(values[0].ToString(), out iconType))
            {
                // Every case looks the key up in the application-wide resources, so the brush must
                // be defined there or in a merged dictionary. TryFindResource gives null for a
                // missing key, and the "as" cast gives null for a resource that is not an
                // ImageBrush.
                switch (iconType)
                {
                    case (SiEDockIcon.PatientFile45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_PatientFile45") as ImageBrush;
                        break;

                    case (SiEDockIcon.LocalPatientDatabase45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_LocalPatientDatabase45") as ImageBrush;
                        break;

                    case (SiEDockIcon.ActionItems45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_ActionItems45") as ImageBrush;
                        break;

                    case (SiEDockIcon.Portal45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_Portal45") as ImageBrush;
                        break;

                    case (SiEDockIcon.ConnectCheckList):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_StartConnectCheckListDialog") as ImageBrush;
                        break;

                    case (SiEDockIcon.Patient45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_Patient45") as ImageBrush;
                        break;

                    case (SiEDockIcon.NewPatient45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_NewPatient45") as ImageBrush;
                        break;

                    case (SiEDockIcon.Plugin45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_Plugin45") as ImageBrush;
                        break;

                    case (SiEDockIcon.SmileDesign45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_SmileDesign45") as ImageBrush;
                        break;

                    // Trash is the only icon whose image depends on the second value. For example,
                    // values of {Trash, true} select IDI_TrashFullBrush, while {Trash, false} or
                    // {Trash, null} select IDI_TrashEmptyBrush.
                    case (SiEDockIcon.Trash):
                        if (isFull)
                        {
                            imgResource = Application.Current.TryFindResource("IDI_TrashFullBrush") as ImageBrush;
                        }
                        else
                        {
                            imgResource = Application.Current.TryFindResource("IDI_TrashEmptyBrush") as ImageBrush;
                        }
                        break;

                    case (SiEDockIcon.Shredder):
                        imgResource = Application.Current.TryFindResource("IDI_ShredderTrashBrush") as ImageBrush;
                        break;

                    case (SiEDockIcon.UpperJaw45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_UpperJaw45") as ImageBrush;
                        break;

                    case (SiEDockIcon.LowerJaw45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_LowerJaw45") as ImageBrush;
                        break;

                    case (SiEDockIcon.BuccalReg45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_BuccalReg45") as ImageBrush;
                        break;

                    case (SiEDockIcon.BioJaw45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_BioJaw45") as ImageBrush;
                        break;

                    case (SiEDockIcon.FullJaw45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_FullJaw45") as ImageBrush;
                        break;

                    case (SiEDockIcon.FullJawOcre45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_FullJawOcre45") as ImageBrush;
                        break;

                    case (SiEDockIcon.BiogenReferenceLower45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_BiogenRefLower45") as ImageBrush;
                        break;

                    case (SiEDockIcon.BiogenReferenceUpper45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_BiogenRefUpper45") as ImageBrush;
                        break;

                    case (SiEDockIcon.GingivaMaskLower45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_GingivaMaskLower45") as ImageBrush;
                        break;

                    case (SiEDockIcon.GingivaMaskUpper45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_GingivaMaskUpper45") as ImageBrush;
                        break;

                    case (SiEDockIcon.PreOpLower45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_PreOpLower45") as ImageBrush;
                        break;

                    case (SiEDockIcon.PreOpUpper45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_PreOpUpper45") as ImageBrush;
                        break;

                    case (SiEDockIcon.BiteLower45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_BiteLower45") as ImageBrush;
                        break;

                    case (SiEDockIcon.BiteUpper45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_BiteUpper45") as ImageBrush;
                        break;

                    case (SiEDockIcon.ScanbodyLower45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_ScanbodyLower45") as ImageBrush;
                        break;

                    case (SiEDockIcon.ScanbodyUpper45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_ScanbodyUpper45") as ImageBrush;
                        break;

                    case (SiEDockIcon.ArticulationReg45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_ArticulationReg45") as ImageBrush;
                        break;

                    case (SiEDockIcon.StartScreen45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_StartScreen45") as ImageBrush;
                        break;

                    case (SiEDockIcon.FullJawNatural45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_FullJawNatural45") as ImageBrush;
                        break;

                    case (SiEDockIcon.LowerJawNatural45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_LowerJawNatural45") as ImageBrush;
                        break;

                    case (SiEDockIcon.UpperJawNatural45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_UpperJawNatural45") as ImageBrush;
                        break;

                    case (SiEDockIcon.Database45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_Database45") as ImageBrush;
                        break;

                    case (SiEDockIcon.PendingUploads45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_PendingUploads45") as ImageBrush;
                        break;

                    case (SiEDockIcon.VolumeData45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_VolumeData45") as ImageBrush;
                        break;

                    case (SiEDockIcon.StackArchive45):
                        imgResource = Application.Current.TryFindResource("IDI_Dockbar_StackArchive45") as ImageBrush;
                        break;

                    // Covers every enum member without its own case above, so any parsed value
                    // still gets a placeholder brush rather than no image.
                    default:
                        imgResource = Application.Current.TryFindResource("IDI_DummyIcon45") as ImageBrush;
                        break;
                }

                // The brush only wraps the image, and the binding target receives its ImageSource,
                // not the brush itself.
                if (imgResource != null)
                {
                    retVal = imgResource.ImageSource;

                }
                else
                {

                    // This fallback key holds an ImageSource directly, not a brush. If it is
                    // missing too, the result is null rather than UnsetValue, so the target shows
                    // no image instead of using its FallbackValue.
                    retVal = Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45") as ImageSource;
                }
            }

            // The result is one of three things: UnsetValue for a wrong value count or unparsable
            // input, an ImageSource on success, or null when both the selected brush and the
            // fallback are missing.
            return retVal;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only one-way use is supported; a TwoWay or OneWayToSource binding that writes back
            // through this converter gets this exception.
            throw new NotSupportedException();
        }
    }
}
