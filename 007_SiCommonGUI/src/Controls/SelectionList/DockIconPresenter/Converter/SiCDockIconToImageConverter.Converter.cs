/*
 * Turns a dock icon identifier into the ImageSource shown for it, through a WPF MultiBinding with
 * two values. The first value names the icon and the second is an optional bool that selects the
 * full or empty trash image. Each icon maps to an ImageBrush resource found through
 * Application.Current, and the brush's ImageSource is returned. Unknown icons get a dummy brush,
 * and a missing brush falls back to a dummy ImageSource. Like the description converter, it acts
 * as its own markup extension and converts one way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter.Converter
{
    /// <summary>
    /// Value order is the reverse of the description converter: index 0 carries the icon and index
    /// 1 carries the stack state.
    /// </summary>
    public class SiCDockIconToImageConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Returning itself lets XAML write the converter inline as a markup extension instead of
        /// declaring it as a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Returns an ImageSource taken from a looked-up ImageBrush, a fallback dummy ImageSource,
        /// or UnsetValue when the value count is wrong or the icon text does not parse.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any count other than two makes WPF treat the binding as having produced no value.
            if (values.Length != 2)
            {
                return DependencyProperty.UnsetValue;
            }

            // UnsetValue stays the result when the icon cannot be parsed, so the binding shows its
            // FallbackValue instead of a broken image.
            object ret = DependencyProperty.UnsetValue;
            ImageBrush imageBrush = null;
            // Defaults to false, so a missing or non-bool second value shows the empty trash
            // image; only a boxed true selects the full one.
            bool lastStackState = false;
            if (values[1] != null && values[1] is bool)
            {
                lastStackState = (bool)values[1];
            }

            // Accepts an SiEDockIcon value or its name as text. A numeric string for a value with
            // no case goes to the default branch and gets the dummy icon.
            if (Enum.TryParse(values[0].ToString(), out SiEDockIcon dockIcon))
            {
                switch (dockIcon)
                {
                    // Most keys follow the pattern "IDI_Dockbar_" plus the icon name plus "45".
                    // The exceptions are StartConnectCheckList, both trash icons, BuccalRegNatural
                    // and Camjobactive.
                    case SiEDockIcon.PatientFile:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_PatientFile45") as ImageBrush;
                        break;
                    case SiEDockIcon.LocalPatientDatabase:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_LocalPatientDatabase45") as ImageBrush;
                        break;
                    case SiEDockIcon.ActionItems:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_ActionItems45") as ImageBrush;
                        break;
                    case SiEDockIcon.Portal:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_Portal45") as ImageBrush;
                        break;
                    case SiEDockIcon.StartConnectCheckList:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_StartConnectCheckListDialog") as ImageBrush;
                        break;
                    case SiEDockIcon.Patient:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_Patient45") as ImageBrush;
                        break;
                    case SiEDockIcon.NewPatient:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_NewPatient45") as ImageBrush;
                        break;
                    case SiEDockIcon.Plugin:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_Plugin45") as ImageBrush;
                        break;
                    case SiEDockIcon.SmileDesign:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_SmileDesign45") as ImageBrush;
                        break;
                    // The only case that reads the second binding value. When the stack state is
                    // true it shows the full trash brush, otherwise the empty one, so the trash
                    // image updates whenever that bound bool changes.
                    case SiEDockIcon.Trash:
                        if (lastStackState)
                        {
                            imageBrush = Application.Current.TryFindResource("IDI_TrashFullBrush") as ImageBrush;
                        }
                        else
                        {
                            imageBrush = Application.Current.TryFindResource("IDI_TrashEmptyBrush") as ImageBrush;
                        }
                        break;
                    // The shredder image does not depend on the stack state.
                    case SiEDockIcon.ShredderTrash:
                        imageBrush = Application.Current.TryFindResource("IDI_ShredderTrashBrush") as ImageBrush;
                        break;
                    case SiEDockIcon.UpperJaw:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_UpperJaw45") as ImageBrush;
                        break;
                    case SiEDockIcon.LowerJaw:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_LowerJaw45") as ImageBrush;
                        break;
                    case SiEDockIcon.BuccalReg:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_BuccalReg45") as ImageBrush;
                        break;
                    case SiEDockIcon.BioJaw:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_BioJaw45") as ImageBrush;
                        break;
                    case SiEDockIcon.FullJaw:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_FullJaw45") as ImageBrush;
                        break;
                    case SiEDockIcon.FullJawOcre:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_FullJawOcre45") as ImageBrush;
                        break;
                    case SiEDockIcon.BiogenRefLower:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_BiogenRefLower45") as ImageBrush;
                        break;
                    case SiEDockIcon.BiogenRefUpper:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_BiogenRefUpper45") as ImageBrush;
                        break;
                    case SiEDockIcon.AuxiliaryLower:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_AuxiliaryLower45") as ImageBrush;
                        break;
                    case SiEDockIcon.AuxiliaryUpper:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_AuxiliaryUpper45") as ImageBrush;
                        break;
                    case SiEDockIcon.GingivaMaskLower:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_GingivaMaskLower45") as ImageBrush;
                        break;
                    case SiEDockIcon.GingivaMaskUpper:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_GingivaMaskUpper45") as ImageBrush;
                        break;
                    case SiEDockIcon.PreOpLower:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_PreOpLower45") as ImageBrush;
                        break;
                    case SiEDockIcon.PreOpUpper:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_PreOpUpper45") as ImageBrush;
                        break;
                    case SiEDockIcon.BiteLower:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_BiteLower45") as ImageBrush;
                        break;
                    case SiEDockIcon.BiteUpper:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_BiteUpper45") as ImageBrush;
                        break;
                    case SiEDockIcon.ScanbodyLower:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_ScanbodyLower45") as ImageBrush;
                        break;
                    case SiEDockIcon.ScanbodyUpper:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_ScanbodyUpper45") as ImageBrush;
                        break;
                    case SiEDockIcon.ArticulationReg:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_ArticulationReg45") as ImageBrush;
                        break;
                    case SiEDockIcon.StartScreen:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_StartScreen45") as ImageBrush;
                        break;
                    // BuccalRegNatural shows the FullJawNatural image; no separate buccal natural
                    // image key is looked up.
                    case SiEDockIcon.BuccalRegNatural:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_FullJawNatural45") as ImageBrush;
                        break;
                    case SiEDockIcon.LowerJawNatural:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_LowerJawNatural45") as ImageBrush;
                        break;
                    case SiEDockIcon.UpperJawNatural:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_UpperJawNatural45") as ImageBrush;
                        break;

                    case SiEDockIcon.Database:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_Database45") as ImageBrush;
                        break;
                    case SiEDockIcon.PendingUploads:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_PendingUploads45") as ImageBrush;
                        break;
                    case SiEDockIcon.VolumeData:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_VolumeData45") as ImageBrush;
                        break;
                    case SiEDockIcon.StackArchive:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_StackArchive45") as ImageBrush;
                        break;
                    case SiEDockIcon.DentureBiteRim:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_DentureBiteRim45") as ImageBrush;
                        break;
                    // Camjobactive uses the generic "IDI_Dockbar_Active45" brush.
                    case SiEDockIcon.Camjobactive:
                        imageBrush = Application.Current.TryFindResource("IDI_Dockbar_Active45") as ImageBrush;
                        break;
                    // Enum values without a case, EditPatient among them, get the dummy icon brush
                    // instead of no image.
                    default:
                        imageBrush = Application.Current.TryFindResource("IDI_DummyIcon45") as ImageBrush;
                        break;
                }

                // The brush is null when its key is missing or the resource is not an ImageBrush.
                // In that case the separate dummy ImageSource resource is used, which can itself
                // be null if that key is also absent.
                if (imageBrush != null)
                {
                    ret = imageBrush.ImageSource;
                }
                else
                {
                    ret = Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45") as ImageSource;
                }
            }

            // Returns the chosen ImageSource, the fallback image (possibly null), or UnsetValue
            // from the early paths.
            return ret;
        }

        /// <summary>
        /// One-way only; pushing a value back through this converter throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
