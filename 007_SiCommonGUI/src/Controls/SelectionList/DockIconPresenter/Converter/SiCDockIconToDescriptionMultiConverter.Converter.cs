/*
 * Produces the tooltip or label text for a dock icon from a WPF MultiBinding with two values. An
 * explicit description in the first binding value wins whenever it holds real text. Otherwise the
 * second value is parsed as an SiEDockIcon and mapped to a localized string. Most icons are mapped
 * through SiCLanguageManager.TranslateString, and four are read as string resources from the
 * application's resource dictionaries. The class returns itself as a markup extension, so it can
 * be placed straight into XAML, and it only converts one way.
 */
using VelleVan.Consts;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.DockIconPresenter.Converter
{
    /// <summary>
    /// Multi-value converter that expects its values in a fixed order: index 0 is an optional
    /// free-text description and index 1 is the dock icon identifier, as an enum value or its
    /// string form.
    /// </summary>
    public class SiCDockIconToDescriptionMultiConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Returning the instance itself lets XAML write the converter inline as a markup
        /// extension, with no entry in a resource dictionary; each such use in XAML gets its own
        /// instance.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Gets its result in three steps: it returns the first value's text if present, otherwise
        /// the translated name of the icon in the second value, and otherwise an empty string. A
        /// binding with the wrong number of values gets DependencyProperty.UnsetValue, which WPF
        /// treats as no value produced.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two bound values are required; with one or three the binding receives
            // UnsetValue and falls back to its FallbackValue or the property default, rather than
            // an empty text.
            if (values.Length != 2)
            {
                return DependencyProperty.UnsetValue;
            }

            SiEDockIcon dockIcon;
            // Starts as an empty string, so an icon with no matching case, or a second value that
            // does not parse, ends up as empty text and not as null.
            string ret = string.Empty;

            // An explicit description overrides the icon mapping, but only when it is non-null, is
            // not a value SiSStringTemplates.IsIgnore flags, and is not empty or whitespace. For
            // example, "  " falls through to the icon lookup, while "My scan" is returned as is.
            if (values[0] != null && !SiSStringTemplates.IsIgnore(values[0].ToString()) && !string.IsNullOrWhiteSpace(values[0].ToString()))
            {
                return values[0].ToString();
            }
            else
            {
                // The icon is parsed from the second value's text, so both an SiEDockIcon value
                // and its name as a string work. Enum.TryParse also accepts numeric strings; a
                // number with no matching case below reaches the default branch and leaves the
                // result empty.
                if (Enum.TryParse(values[1].ToString(), out dockIcon))
                {
                    // Each case maps one icon to a resource key. Some keys do not match the enum
                    // name, for example StartConnectCheckList uses
                    // "IDS_Dockbar_StartConnectCheckListDialog" and Camjobactive uses
                    // "IDS_Dockbar_CamActiveJobs". Trash and ShredderTrash use keys without the
                    // Dockbar prefix.
                    switch (dockIcon)
                    {
                        case SiEDockIcon.EditPatient:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_EditPatient");
                            }
                            break;
                        case SiEDockIcon.PatientFile:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_PatientFile");
                            }
                            break;
                        case SiEDockIcon.LocalPatientDatabase:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_LocalPatientDatabase");
                            }
                            break;
                        case SiEDockIcon.ActionItems:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_ActionItems");
                            }
                            break;
                        case SiEDockIcon.Portal:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_Portal");
                            }
                            break;
                        case SiEDockIcon.StartConnectCheckList:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_StartConnectCheckListDialog");
                            }
                            break;
                        case SiEDockIcon.NewPatient:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_NewPatient");
                            }
                            break;
                        case SiEDockIcon.Plugin:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_Plugin");
                            }
                            break;
                        case SiEDockIcon.SmileDesign:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_SmileDesign");
                            }
                            break;
                        case SiEDockIcon.Trash:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Trash");
                            }
                            break;
                        case SiEDockIcon.ShredderTrash:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_ShredderTrash");
                            }
                            break;
                        case SiEDockIcon.UpperJaw:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_UpperJaw");
                            }
                            break;
                        case SiEDockIcon.LowerJaw:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_LowerJaw");
                            }
                            break;
                        case SiEDockIcon.BuccalReg:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_BuccalReg");
                            }
                            break;
                        case SiEDockIcon.BioJaw:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_BioJaw");
                            }
                            break;
                        case SiEDockIcon.FullJaw:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_FullJaw");
                            }
                            break;
                        case SiEDockIcon.FullJawOcre:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_FullJawOcre");
                            }
                            break;
                        case SiEDockIcon.BiogenRefLower:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_BiogenRefLower");
                            }
                            break;
                        case SiEDockIcon.BiogenRefUpper:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_BiogenRefUpper");
                            }
                            break;
                        case SiEDockIcon.AuxiliaryLower:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_AuxiliaryLower");
                            }
                            break;
                        case SiEDockIcon.AuxiliaryUpper:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_AuxiliaryUpper");
                            }
                            break;
                        case SiEDockIcon.GingivaMaskLower:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_GingivaMaskLower");
                            }
                            break;
                        case SiEDockIcon.GingivaMaskUpper:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_GingivaMaskUpper");
                            }
                            break;
                        case SiEDockIcon.PreOpLower:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_PreOpLower");
                            }
                            break;
                        case SiEDockIcon.PreOpUpper:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_PreOpUpper");
                            }
                            break;
                        case SiEDockIcon.BiteLower:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_BiteLower");
                            }
                            break;
                        case SiEDockIcon.BiteUpper:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_BiteUpper");
                            }
                            break;
                        case SiEDockIcon.ScanbodyLower:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_ScanbodyLower");
                            }
                            break;
                        case SiEDockIcon.ScanbodyUpper:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_ScanbodyUpper");
                            }
                            break;
                        case SiEDockIcon.ArticulationReg:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_ArticulationReg");
                            }
                            break;
                        case SiEDockIcon.Database:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_Database");
                            }
                            break;
                        case SiEDockIcon.StartScreen:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_StartScreen");
                            }
                            break;
                        // The three Natural variants reuse the same keys as BuccalReg, LowerJaw
                        // and UpperJaw, but read them with a resource lookup instead of the
                        // language manager. TryFindResource with "as string" gives null when the
                        // key is missing or holds a non-string, so these cases can return null
                        // rather than empty text.
                        case SiEDockIcon.BuccalRegNatural:
                            {
                                ret = Application.Current.TryFindResource("IDS_Dockbar_BuccalReg") as string;
                            }
                            break;
                        case SiEDockIcon.LowerJawNatural:
                            {
                                ret = Application.Current.TryFindResource("IDS_Dockbar_LowerJaw") as string;
                            }
                            break;
                        case SiEDockIcon.UpperJawNatural:
                            {
                                ret = Application.Current.TryFindResource("IDS_Dockbar_UpperJaw") as string;
                            }
                            break;
                        // PendingUploads also comes from the application resources, so it returns
                        // null if "IDS_Dockbar_PendingUploads" is not defined as a string
                        // resource.
                        case SiEDockIcon.PendingUploads:
                            {
                                ret = Application.Current.TryFindResource("IDS_Dockbar_PendingUploads") as string;
                            }
                            break;
                        case SiEDockIcon.VolumeData:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_VolumeData");
                            }
                            break;
                        case SiEDockIcon.StackArchive:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_StackArchive");
                            }
                            break;
                        case SiEDockIcon.DentureBiteRim:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_DentureBiteRim");
                            }
                            break;
                        case SiEDockIcon.Camjobactive:
                            {
                                ret = SiCLanguageManager.TranslateString("IDS_Dockbar_CamActiveJobs");
                            }
                            break;

                        // Icons without a case here, such as Patient (which the image converter
                        // does handle), leave the result empty, so the dock shows no description
                        // for them.
                        default:
                            break;
                    }
                }
            }

            // Returns either a translated string, a looked-up resource string (possibly null), or
            // the initial empty string.
            return ret;
        }

        /// <summary>
        /// The conversion is one-way; a TwoWay or OneWayToSource binding using this converter
        /// throws when WPF tries to push a value back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
