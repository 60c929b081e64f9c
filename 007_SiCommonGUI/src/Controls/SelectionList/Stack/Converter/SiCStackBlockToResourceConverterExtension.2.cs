/*
 * Turns a bound SiCObservableCollection of one of five view-model types into what a selection list
 * shows. The ConverterParameter picks the mode. "Single" or "Selected" yields one display name,
 * and "MandatoryIndicatorVisible" yields a bool saying whether a required-choice marker should
 * show. Any other parameter, or none, yields a list of all display names. Each mode repeats the
 * same logic for each collection type, reading Name, MaterialName or ShadeColorName, or
 * translating the processing mode. Null, anything that is not an IEnumerable<object>, and
 * unmatched cases in the name modes give UnsetValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;
using FenraNo.Collection;
using FenraNo.Manager;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCStackBlockToResourceConverterExtension : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// The public parameterless constructor lets XAML create the extension; because the class
        /// name ends in Extension, markup may also leave out that suffix.
        /// </summary>
        public SiCStackBlockToResourceConverterExtension()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // result is replaced only by a matching branch, and the exact type tests run in a
            // fixed order where the first match wins.
            var result = DependencyProperty.UnsetValue;
            if (value != null && value is IEnumerable<object>)
            {
                // parameter.Equals compares string content when the parameter is a string, as it
                // is when set as text in XAML; a parameter of any other type matches no mode and
                // falls through to the name-list branches.
                if (parameter != null && (parameter.Equals("Single") || parameter.Equals("Selected")))
                {
                    if (value is SiCObservableCollection<SiCBlockCompanyInfoViewModel>)
                    {
                        // "Single" with more than one item, or "Selected" with any count, scans
                        // for IsSelected. If several items are selected the last one wins, because
                        // each hit overwrites result. If none is selected, result stays
                        // UnsetValue; for example, items A, B (selected) and C (selected) give C's
                        // name.
                        if (((SiCObservableCollection<SiCBlockCompanyInfoViewModel>)value).Count > 1 || parameter.Equals("Selected"))
                        {
                            foreach (var item in ((SiCObservableCollection<SiCBlockCompanyInfoViewModel>)value))
                            {
                                if (item.IsSelected == true)
                                {
                                    result = item.Name;
                                }
                            }
                        }
                        else if (((SiCObservableCollection<SiCBlockCompanyInfoViewModel>)value).Count == 1 && !parameter.Equals("Selected"))
                        {
                            result = ((SiCObservableCollection<SiCBlockCompanyInfoViewModel>)value)[0].Name;
                        }
                    }
                    else if (value is SiCObservableCollection<SiCMaterialViewModel>)
                    {
                        // Materials follow the same Single/Selected rules as above but read
                        // MaterialName.
                        if (((SiCObservableCollection<SiCMaterialViewModel>)value).Count > 1 || parameter.Equals("Selected"))
                        {
                            foreach (var item in ((SiCObservableCollection<SiCMaterialViewModel>)value))
                            {
                                if (item.IsSelected == true)
                                {
                                    result = item.MaterialName;
                                }
                            }
                        }
                        else if (((SiCObservableCollection<SiCMaterialViewModel>)value).Count == 1 && !parameter.Equals("Selected"))
                        {
                            result = ((SiCObservableCollection<SiCMaterialViewModel>)value)[0].MaterialName;
                        }
                    }
                    else if (value is SiCObservableCollection<SiCBlockInfoViewModel>)
                    {
                        if (((SiCObservableCollection<SiCBlockInfoViewModel>)value).Count > 1 || parameter.Equals("Selected"))
                        {
                            foreach (var item in ((SiCObservableCollection<SiCBlockInfoViewModel>)value))
                            {
                                if (item.IsSelected == true)
                                {
                                    result = item.Name;
                                }
                            }
                        }
                        else if (((SiCObservableCollection<SiCBlockInfoViewModel>)value).Count == 1 && !parameter.Equals("Selected"))
                        {
                            result = ((SiCObservableCollection<SiCBlockInfoViewModel>)value)[0].Name;
                        }
                    }
                    else if (value is SiCObservableCollection<SiCMaterialProcessingViewModel>)
                    {
                        if (((SiCObservableCollection<SiCMaterialProcessingViewModel>)value).Count > 1 || parameter.Equals("Selected"))
                        {
                            foreach (var item in ((SiCObservableCollection<SiCMaterialProcessingViewModel>)value))
                            {
                                if (item.IsSelected == true)
                                {
                                    EProcessingMode mode = item.ProcessingMode;
                                    // Processing modes store no name, so the text comes from
                                    // SiCLanguageManager using a key of "IDS_" followed by the
                                    // enum member's name.
                                    result = SiCLanguageManager.TranslateString("IDS_" + mode, "");
                                }
                            }
                        }
                        else if (((SiCObservableCollection<SiCMaterialProcessingViewModel>)value).Count == 1 && !parameter.Equals("Selected"))
                        {
                            EProcessingMode mode = ((SiCObservableCollection<SiCMaterialProcessingViewModel>)value)[0].ProcessingMode;
                            result = SiCLanguageManager.TranslateString("IDS_" + mode, "");
                        }
                    }
                    else if (value is SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)
                    {
                        // Shade colors follow the same rules and read ShadeColorName; they appear
                        // only in the name modes, not in the mandatory-indicator check.
                        if (((SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)value).Count > 1 || parameter.Equals("Selected"))
                        {
                            foreach (var item in ((SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)value))
                            {
                                if (item.IsSelected == true)
                                {
                                    result = item.ShadeColorName;
                                }
                            }
                        }
                        else if (((SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)value).Count == 1 && !parameter.Equals("Selected"))
                        {
                            var name = ((SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)value)[0].ShadeColorName;
                            result = name;
                        }
                    }
                }
                else if (parameter != null && parameter.Equals("MandatoryIndicatorVisible"))
                {
                    if (value is SiCObservableCollection<SiCBlockCompanyInfoViewModel>)
                    {
                        // The marker is requested (true) while nothing is selected and hidden
                        // (false) once any item is selected; an empty collection therefore gives
                        // true, because Any finds nothing.
                        if (((SiCObservableCollection<SiCBlockCompanyInfoViewModel>)value).Any(i => i.IsSelected))
                        {
                            result = false;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    else if (value is SiCObservableCollection<SiCMaterialViewModel>)
                    {
                        if (((SiCObservableCollection<SiCMaterialViewModel>)value).Any(i => i.IsSelected))
                        {
                            result = false;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    else if (value is SiCObservableCollection<SiCBlockInfoViewModel>)
                    {
                        if (((SiCObservableCollection<SiCBlockInfoViewModel>)value).Any(i => i.IsSelected))
                        {
                            result = false;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    else if (value is SiCObservableCollection<SiCMaterialProcessingViewModel>)
                    {
                        if (((SiCObservableCollection<SiCMaterialProcessingViewModel>)value).Any(i => i.IsSelected))
                        {
                            result = false;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        // Any other IEnumerable<object>, including a shade-color collection, gives
                        // false here, so no marker is requested for it.
                        result = false;
                    }
                }
                else if (value is SiCObservableCollection<SiCBlockCompanyInfoViewModel>)
                {
                    // With no recognised mode, the whole collection becomes a List<string> of
                    // display names in collection order, with one entry per item; an empty
                    // collection yields an empty list.
                    List<string> names = new List<string>();
                    foreach (var item in (SiCObservableCollection<SiCBlockCompanyInfoViewModel>)value)
                    {
                        string name = item.Name;
                        names.Add(name);
                    }

                    result = names;
                }
                else if (value is SiCObservableCollection<SiCMaterialViewModel>)
                {
                    List<string> names = new List<string>();
                    foreach (var item in (SiCObservableCollection<SiCMaterialViewModel>)value)
                    {
                        string name = item.MaterialName;
                        names.Add(name);
                    }

                    result = names;
                }
                else if (value is SiCObservableCollection<SiCBlockInfoViewModel>)
                {
                    List<string> names = new List<string>();
                    foreach (var item in (SiCObservableCollection<SiCBlockInfoViewModel>)value)
                    {
                        string name = item.Name;
                        names.Add(name);
                    }

                    result = names;
                }
                else if (value is SiCObservableCollection<SiCMaterialProcessingViewModel>)
                {
                    List<string> names = new List<string>();
                    foreach (var item in (SiCObservableCollection<SiCMaterialProcessingViewModel>)value)
                    {
                        EProcessingMode mode = item.ProcessingMode;
                        // Each mode is translated the same way as in the single-name branch, so
                        // the list holds translated text and may contain repeated entries.
                        string name = SiCLanguageManager.TranslateString("IDS_" + mode, "");
                        names.Add(name);
                    }

                    result = names;
                }
                else if (value is SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)
                {
                    List<string> names = new List<string>();
                    foreach (var item in (SiCObservableCollection<SiCBlockShadeColorInfoViewModel>)value)
                    {
                        names.Add(item.ShadeColorName);
                    }

                    result = names;
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning UnsetValue tells the binding engine that no value was produced, so a
            // two-way binding leaves the source unchanged instead of throwing.
            var result = DependencyProperty.UnsetValue;
            return result;
        }
    }
}
