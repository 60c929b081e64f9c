/*
 * Converts the observable collections behind the stack selection lists into display values chosen
 * by the converter parameter; these cover block companies, materials, blocks, processing modes and
 * shade colors. "Single" and "Selected" yield one name string. "MandatoryIndicatorVisible" yields
 * a bool that is true while nothing is selected. Any other parameter, including null, yields a
 * List<string> of every item's text in collection order. Processing modes go through
 * SiCLanguageManager.TranslateString with the key "IDS_" plus the enum member name, while the
 * other kinds use a name property directly. Unrecognized inputs return
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using SiCommonGUI.ViewModel.Data;


using System.Windows.Markup;

using VelleVan.Consts;

using FenraNo.Manager;
using FenraNo.Collection;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCStackBlockToResourceConverterExtension : MarkupExtension, IValueConverter 
    {
        public SiCStackBlockToResourceConverterExtension()
        {

        }

        /// <summary>
        /// Returning the instance lets XAML use the class directly as both markup extension and
        /// converter.
        /// </summary>
        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            object result = DependencyProperty.UnsetValue;

            // A null value skips every branch and returns UnsetValue.
            if (value != null)
            {
                // Through interface covariance, any SiCObservableCollection of a reference-type
                // view model passes this test. The concrete element type is told apart by the type
                // checks below, in a fixed order.
                if (value is System.Collections.Generic.IEnumerable<Object>)
                {
                    // The parameter is compared with object.Equals, so only a string parameter
                    // with exactly this text matches; a non-string parameter drops to list mode.
                    if (parameter != null && (parameter.Equals("Single") || parameter.Equals("Selected")))
                    {
                        if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel>)
                        {
                            // With several items, or always in "Selected" mode, the loop
                            // overwrites result on each selected item, so the last selected one
                            // wins. If nothing is selected, result stays UnsetValue. Example:
                            // companies A, B, C with B and C selected give "C".
                            if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel>)value).Count > 1
                                || parameter.Equals("Selected"))
                            {
                                foreach (SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel blockcompany in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel>)value)
                                {
                                    if (blockcompany.IsSelected)
                                    {
                                        result = blockcompany.Name;
                                    }
                                }
                            }
                            else if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel>)value).Count == 1 
                                && !parameter.Equals("Selected"))
                            {
                                result = ((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel>)value)[0].Name;
                            }
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialViewModel>)
                        {
                            // Material collections follow the same selection rules as block
                            // companies but read MaterialName.
                            if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialViewModel>)value).Count > 1 
                                || parameter.Equals("Selected"))
                            {
                                foreach (SiCommonGUI.ViewModel.Data.SiCMaterialViewModel material in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialViewModel>)value)
                                {
                                    if (material.IsSelected)
                                    {
                                        result = material.MaterialName;
                                    }
                                }
                            }
                            else if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialViewModel>)value).Count == 1
                                && !parameter.Equals("Selected"))
                            {
                                result = ((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialViewModel>)value)[0].MaterialName;
                            }
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel>)
                        {
                            // Block collections follow the same rules and read the block's Name.
                            if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel>)value).Count > 1
                                || parameter.Equals("Selected")) 
                            {
                                foreach (SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel block in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel>)value)
                                {
                                    if (block.IsSelected)
                                    {
                                        result = block.Name;
                                    }
                                }
                            }
                            else if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel>)value).Count == 1
                                && !parameter.Equals("Selected")) 
                            {
                                result = ((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel>)value)[0].Name;
                            }
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel>)
                        {
                            // Processing collections follow the same rules, but the selected
                            // entry's mode is translated: a member named X looks up "IDS_X".
                            if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel>)value).Count > 1
                                || parameter.Equals("Selected"))
                            {
                                foreach (SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel processing in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel>)value)
                                {
                                    if (processing.IsSelected)
                                    {
                                        EProcessingMode processingMode = processing.ProcessingMode;
                                        result = SiCLanguageManager.TranslateString("IDS_" + processingMode.ToString());
                                    }
                                }
                            }
                            else if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel>)value).Count == 1 
                                && !parameter.Equals("Selected"))
                            {
                                // A lone processing entry is translated even when it is not
                                // selected.
                                EProcessingMode processingMode = ((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel>)value)[0].ProcessingMode;
                                result = SiCLanguageManager.TranslateString("IDS_" + processingMode.ToString());
                            }
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockShadeColorInfoViewModel>)
                        {
                            // Shade color collections follow the same rules and read
                            // ShadeColorName without translation.
                            if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockShadeColorInfoViewModel>)value).Count > 1 
                                || parameter.Equals("Selected"))
                            {
                                foreach (SiCommonGUI.ViewModel.Data.SiCBlockShadeColorInfoViewModel color in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockShadeColorInfoViewModel>)value)
                                {
                                    if (color.IsSelected)
                                    {
                                        result = color.ShadeColorName;
                                    }
                                }
                            }
                            else if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockShadeColorInfoViewModel>)value).Count == 1 
                                && !parameter.Equals("Selected"))
                            {
                                var shadeColorName = ((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockShadeColorInfoViewModel>)value)[0].ShadeColorName;
                                result = shadeColorName;
                            }
                        }
                    }
                    else if (parameter != null && parameter.Equals("MandatoryIndicatorVisible"))
                    {
                        if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel>)
                        {
                            // Any stops at the first selected item, so a single selection anywhere
                            // in the collection is enough to give false.
                            if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel>)value).Any(i => i.IsSelected))
                            {
                                result = false;
                            }
                            else
                            {
                                result = true;
                            }
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialViewModel>)
                        {
                            if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialViewModel>)value).Any(i => i.IsSelected))
                            {
                                result = false;
                            }
                            else
                            {
                                result = true;
                            }
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel>)
                        {
                            if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel>)value).Any(i => i.IsSelected))
                            {
                                result = false;
                            }
                            else
                            {
                                result = true;
                            }
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel>)
                        {
                            if (((SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel>)value).Any(i => i.IsSelected))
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
                            result = false;
                        }
                    }
                    else
                    {
                        // List mode ignores selection and builds a new List<string> on every call,
                        // in the collection's enumeration order.
                        if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel>)
                        {
                            List<string> list = new List<string>();
                            foreach (SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel blockcompany in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockCompanyInfoViewModel>)value)
                            {
                                string item = blockcompany.Name;
                                list.Add(item);
                            }
                            // A new list object on each call means the target receives a fresh
                            // instance whenever the binding updates.
                            result = list;
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialViewModel>)
                        {
                            List<string> list = new List<string>();
                            foreach (SiCommonGUI.ViewModel.Data.SiCMaterialViewModel material in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialViewModel>)value)
                            {
                                string item = material.MaterialName;
                                list.Add(item);
                            }
                            result = list;
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel>)
                        {
                            List<string> list = new List<string>();
                            foreach (SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel block in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockInfoViewModel>)value)
                            {
                                string item = block.Name;
                                list.Add(item);
                            }
                            result = list;
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel>)
                        {
                            List<string> list = new List<string>();
                            foreach (SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel processing in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCMaterialProcessingViewModel>)value)
                            {
                                EProcessingMode processingMode = processing.ProcessingMode;
                                // Each entry is translated on its own; for example, modes X and Y
                                // give the texts for "IDS_X" and "IDS_Y", in that order.
                                string item = SiCLanguageManager.TranslateString("IDS_" + processingMode.ToString());
                                list.Add(item);
                            }
                            result = list;
                        }
                        else if (value is SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockShadeColorInfoViewModel>)
                        {
                            List<string> list = new List<string>();
                            foreach (SiCommonGUI.ViewModel.Data.SiCBlockShadeColorInfoViewModel color in (SiCObservableCollection<SiCommonGUI.ViewModel.Data.SiCBlockShadeColorInfoViewModel>)value)
                            {
                                list.Add(color.ShadeColorName);
                            }
                            // Enumerables of any other element type reach no branch here and
                            // return UnsetValue.
                            result = list;
                        }
                    }
                }
            }
            
            // Non-null values that are not an enumerable of reference types also end here as
            // UnsetValue.
            return result;
        }

        /// <summary>
        /// Returning UnsetValue means a two-way binding through this converter writes nothing back
        /// to its source.
        /// </summary>
        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            object result = DependencyProperty.UnsetValue;

            return result;
        }
    }
}
