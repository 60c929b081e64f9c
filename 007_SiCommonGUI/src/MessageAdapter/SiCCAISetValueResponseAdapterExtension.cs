/*
 * Provides a markup extension that binds a dependency property and reports each change of its
 * value as a set-value response message. BindProperty creates an inner expression for the target
 * property, and each new value goes through OnValueChanged. There it is converted by SetValue into
 * one typed slot of the value data, and the slot it chose is stored as the data-type field before
 * the message is posted. An optional format string switches string conversion to String.Format.
 */
namespace SiCommonGUI.MessageAdapter
{
    using System;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Controls;

    using FenraNo.Markup;

    using VelleVan.Consts;

    /// <summary>
    /// The value data object, the data type and the format are read when the binding is made, so
    /// changing them later does not affect expressions that already exist.
    /// </summary>
    public class SiCCAISetValueResponseAdapterExtension : SiCAdapterExtension<DependencyObject, object>
    {
        [ConstructorArgument("valueDataObject")]
        public ECAIValueDataObject ValueDataObject { get; set; }

        public ECAIValueDataTypeFlags ValueDataType { get; set; }

        public String Format { get; set; }

        public SiCCAISetValueResponseAdapterExtension()
        {   
        }

        public SiCCAISetValueResponseAdapterExtension(ECAIValueDataObject valueDataObject)
        {
            this.ValueDataObject = valueDataObject;
        }

        protected override object BindProperty(DependencyObject targetObject, DependencyProperty targetProperty, IServiceProvider serviceProvider)
        {
            // The expression is not stored here; its base constructor receives the target object
            // and property.
            new Expression(targetObject, targetProperty, this.ValueDataObject, this.ValueDataType, this.Format);
            return base.BindProperty(targetObject, targetProperty, serviceProvider);
        }

        class Expression : SiCValueChangedExpression<DependencyObject, Object>
        {
            private ECAIValueDataObject valueDataObject;
            private ECAIValueDataTypeFlags valueDataType;
            private String format;
            private String internalFormat;

            internal Expression(DependencyObject targetObject, DependencyProperty targetProperty, ECAIValueDataObject valueDataObject, ECAIValueDataTypeFlags valueDataType, String format) : base(targetObject, targetProperty)
            {
                this.valueDataObject = valueDataObject;
                this.valueDataType = valueDataType;
                this.format = format;

                // A format containing a '{' followed later by a '}' is used as a full composite
                // format. Anything else is taken as a format specifier for argument 0: "F2"
                // becomes "{0:F2}", while "{0} mm" stays as it is. The check uses the first '}'
                // only, so "}{x" is wrapped. A null or blank format leaves internalFormat null.
                if (!String.IsNullOrWhiteSpace(format))
                {
                    int index = this.format.IndexOf('{');
                    if (index >= 0 && this.format.IndexOf('}') > index)
                    {
                        this.internalFormat = this.format;
                    }
                    else
                    {
                        this.internalFormat = "{0:" + this.format + "}";
                    }
                }
            }

            protected override void OnValueChanged(Object newValue)
            {
                // ValueData must exist before SetValue writes into it. The flag that SetValue
                // returns records which slot was filled; it is None for a null value of
                // undetermined type.
                SiSCAISetValueResponse response = new SiSCAISetValueResponse();
                response.ValueData = new SiSCAIValueData();
                response.eDataObject = this.valueDataObject;
                response.ValueData.uiDataTypes = (UInt32)this.SetValue(response.ValueData, this.valueDataType, newValue);
                new VelleVan.SiCAPIMessageGUICAISetValueResponseLevel3(response).Post();
            }


            /// <summary>
            /// A concrete type flag fills the matching slot and returns that flag; for example
            /// IntegerVal with the string "42" stores iVal = 42. Any other flag, such as None,
            /// picks a slot at run time: a format routes to the string case, and otherwise the
            /// runtime type decides. The recursive call's flag is returned rather than the flag
            /// that was passed in.
            /// </summary>
            private ECAIValueDataTypeFlags SetValue(SiSCAIValueData valueData, ECAIValueDataTypeFlags valueDataType, Object newValue)
            {
                switch (valueDataType)
                {
                    case ECAIValueDataTypeFlags.BooleanVal:
                        valueData.bVal = Convert.ToBoolean(newValue);
                        break;
                    case ECAIValueDataTypeFlags.DoubleVal:
                        valueData.dVal = Convert.ToDouble(newValue);
                        break;
                    case ECAIValueDataTypeFlags.IntegerVal:
                        valueData.iVal = Convert.ToInt32(newValue);
                        break;
                    case ECAIValueDataTypeFlags.StringVal:
                        if (this.internalFormat != null)
                        {
                            valueData.sVal = String.Format(this.internalFormat, newValue);
                        }
                        else
                        {
                            valueData.sVal = Convert.ToString(newValue);
                        }
                        break;
                    case ECAIValueDataTypeFlags.TristateVal:
                        // A null value gives a null tristate; any other value goes through
                        // Convert.ToBoolean.
                        valueData.tsVal = newValue == null ? null : Convert.ToBoolean(newValue);
                        break;
                    default:

                        if (this.internalFormat != null)
                        {
                            return this.SetValue(valueData, ECAIValueDataTypeFlags.StringVal, newValue);
                        } 
                        
                        // A boxed bool also matches Boolean?, so bool values take the tristate
                        // path here.
                        if (newValue is Boolean?)
                        {
                            return this.SetValue(valueData, ECAIValueDataTypeFlags.TristateVal, newValue);
                        }

                        // Whole numbers up to 32 bits and chars become integers, for example
                        // (byte)7 gives iVal = 7. 64-bit integers and all floating types become
                        // doubles, for example 3.5f gives dVal = 3.5. Null gives TypeCode.Empty
                        // and fills no slot. Any remaining type, for example DateTime, is
                        // formatted as a string.
                        switch (Convert.GetTypeCode(newValue))
                        {
                            case TypeCode.Boolean:
                                return this.SetValue(valueData, ECAIValueDataTypeFlags.BooleanVal, newValue);
                            case TypeCode.Char:
                            case TypeCode.SByte:
                            case TypeCode.Byte:
                            case TypeCode.Int16:
                            case TypeCode.UInt16:
                            case TypeCode.Int32:
                            case TypeCode.UInt32:
                                return this.SetValue(valueData, ECAIValueDataTypeFlags.IntegerVal, newValue);
                            case TypeCode.Empty:
                            case TypeCode.DBNull:
                                return ECAIValueDataTypeFlags.None;
                            case TypeCode.Int64:
                            case TypeCode.UInt64:
                            case TypeCode.Single:
                            case TypeCode.Double:
                            case TypeCode.Decimal:
                                return this.SetValue(valueData, ECAIValueDataTypeFlags.DoubleVal, newValue);
                            default:
                                return this.SetValue(valueData, ECAIValueDataTypeFlags.StringVal, newValue);
                        }
                }
                return valueDataType;
            }
        }
    }
}
