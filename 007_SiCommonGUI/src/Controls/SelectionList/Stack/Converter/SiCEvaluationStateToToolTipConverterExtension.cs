/*
 * Maps an evaluation state enum value to a translated tooltip text for XAML bindings, used
 * directly as a markup extension. Only five listed states produce text; everything else yields an
 * empty string, so the tooltip stays blank instead of showing an error.
 */
using SiCAMManagedStructures;
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCEvaluationStateToToolTipConverterExtension : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// .CTOR
        /// </summary>
        public SiCEvaluationStateToToolTipConverterExtension()
        { /* Not needed. */ }

        /// <summary>
        /// Provides this converter as its own value.
        /// </summary>
        /// <param name="serviceProvider">GUI service provider.</param>
        /// <returns>This converter.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning the instance lets XAML use this object itself as the binding's converter
            // without a separate resource declaration.
            return this;
        }

        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Wrong or missing input returns an empty string rather than UnsetValue, so the bound
            // tooltip shows no text instead of falling back.
            if (value == null || !(value is SiEEvaluationState))
            {
                return string.Empty;
            }

            SiEEvaluationState	evaluationState = (SiEEvaluationState)value;
            String				result;
            
            switch (evaluationState)
            {
                case SiEEvaluationState.eDeselectionNotAllowed:
                    result = SiCLanguageManager.TranslateString("IDS_DeselectionNotAllowed", "");
                    break;

                case SiEEvaluationState.eUnsuitable:
                    result = SiCLanguageManager.TranslateString("IDS_EvalState_UnsuitableItem", "");
                    break;

                case SiEEvaluationState.eIndicationUnsuitable:
                    result = SiCLanguageManager.TranslateString("IDS_EvalState_UnsuitableIndication", "");
                    break;

                // Both states that call for another machine share one message.
                case SiEEvaluationState.eOtherMachineRequired:
                case SiEEvaluationState.eAlignmentOnOtherMachineRequired:
                    result = SiCLanguageManager.TranslateString("IDS_EvalState_ChangeMachineType", "");
                    break;

                case SiEEvaluationState.eUnavailableInRegion:
                    result = SiCLanguageManager.TranslateString("IDS_EvalState_UnavailableInRegion", "");
                    break;

                // Any other state, including ones added to the enum later, produces no tooltip
                // text.
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Converting a tooltip back to a state is not supported; UnsetValue leaves the source
            // untouched.
            Object retVal = DependencyProperty.UnsetValue;
            return retVal;
        }
    }
}
