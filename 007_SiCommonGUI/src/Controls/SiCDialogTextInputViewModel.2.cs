/*
 * Holds the values of a text-input dialog as WPF dependency properties and judges them, either as
 * two dimension values, XY and Z, or as one eight-character Factor code, as chosen by TextType.
 * Update copies incoming dialog data into the properties. Each change to XY, Z or Factor runs a
 * static changed callback that recomputes IsInputComplete and, once input is complete, IsValid
 * through Validate. FillResponseData writes the current values back into a response. TextType has
 * to be set before the text values, because Validate branches on it.
 */
namespace SiCommonGUI.Controls
{
    using VelleVan.Consts;
    using SiCommonGUI.ViewModel;
    using System.ComponentModel;
    using System.Windows;

    public class SiCDialogTextInputViewModel : DependencyObject, SiIMessageDataContainer<VelleVan.Consts.SiSDialogInfo>
    {
        public static readonly DependencyProperty XYProperty = DependencyProperty.Register("XY", typeof(string), typeof(SiCDialogTextInputViewModel),
            new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnXYChanged)));

        public static readonly DependencyProperty ZProperty = DependencyProperty.Register("Z", typeof(string), typeof(SiCDialogTextInputViewModel),
            new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnZChanged)));

        public static readonly DependencyProperty FactorProperty = DependencyProperty.Register("Factor", typeof(string), typeof(SiCDialogTextInputViewModel),
            new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnFactorChanged)));

        /// <summary>
        /// Defaults to Barcode, so until Update supplies a type, Validate checks Factor even when
        /// the change came from XY or Z.
        /// </summary>
        public static readonly DependencyProperty TextTypeProperty = DependencyProperty.Register("TextType", typeof(VelleVan.Consts.SiEDialogTextType), typeof(SiCDialogTextInputViewModel),
            new FrameworkPropertyMetadata(SiEDialogTextType.Barcode));

        public static readonly DependencyProperty BlankInfoProperty = DependencyProperty.Register("BlankInfo", typeof(string), typeof(SiCDialogTextInputViewModel),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Starts true and is rewritten only when input is complete, so while input is incomplete
        /// it keeps whatever value it last had.
        /// </summary>
        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register("IsValid", typeof(bool), typeof(SiCDialogTextInputViewModel),
            new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty IsInputCompleteProperty = DependencyProperty.Register("IsInputComplete", typeof(bool), typeof(SiCDialogTextInputViewModel),
            new FrameworkPropertyMetadata(false));

        [Browsable(true), Category("Evvovik"), Description("XY-Wert")]
        public string XY
        {
            get
            {
                return (string)this.GetValue(XYProperty);
            }

            set
            {
                this.SetValue(XYProperty, value);
            }
        }

        private static void OnXYChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by all instances, so the sender is cast back to
            // reach the view model that changed.
            SiCDialogTextInputViewModel vm = sender as SiCDialogTextInputViewModel;
            if (vm != null)
            {
                // Complete means both dimension texts are non-empty. This overwrites any
                // completeness set from Factor, so IsInputComplete reflects the field group that
                // changed last.
                vm.IsInputComplete = !string.IsNullOrEmpty(vm.XY) && !string.IsNullOrEmpty(vm.Z);
                if (vm.IsInputComplete)
                {
                    // Validate picks its rule by TextType, not by which field changed, so with
                    // TextType Barcode an XY change validates Factor.
                    vm.IsValid = vm.Validate();
                }
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Z-Wert")]
        public string Z
        {
            get
            {
                return (string)this.GetValue(ZProperty);
            }

            set
            {
                this.SetValue(ZProperty, value);
            }
        }

        private static void OnZChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SiCDialogTextInputViewModel vm = sender as SiCDialogTextInputViewModel;
            if (vm != null)
            {
                // Same rule as for XY, so changing either dimension re-evaluates both.
                vm.IsInputComplete = !string.IsNullOrEmpty(vm.XY) && !string.IsNullOrEmpty(vm.Z);
                if (vm.IsInputComplete)
                {
                    vm.IsValid = vm.Validate();
                }
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Faktor-Wert")]
        public string Factor
        {
            get
            {
                return (string)this.GetValue(FactorProperty);
            }

            set
            {
                this.SetValue(FactorProperty, value);
            }
        }

        private static void OnFactorChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SiCDialogTextInputViewModel vm = sender as SiCDialogTextInputViewModel;
            if (vm != null)
            {
                // Factor counts as complete only at exactly eight characters, the length
                // ValidateBarcode requires. A seven- or nine-character entry leaves IsValid
                // untouched.
                vm.IsInputComplete = !string.IsNullOrEmpty(vm.Factor) && vm.Factor.Length == 8;
                if (vm.IsInputComplete)
                {
                    vm.IsValid = vm.Validate();
                }
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Auswahl des Eingabe-Dialogs")]
        public SiEDialogTextType TextType
        {
            get
            {
                return (SiEDialogTextType)this.GetValue(TextTypeProperty);
            }

            set
            {
                this.SetValue(TextTypeProperty, value);
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Optionaler Infotext zu Material und Blank")]
        public string BlankInfo
        {
            get
            {
                return (string)this.GetValue(BlankInfoProperty);
            }

            set
            {
                this.SetValue(BlankInfoProperty, value);
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Zeigt an ob die derzeitige Eingabe gültig ist")]
        public bool IsValid
        {
            get
            {
                return (bool)this.GetValue(IsValidProperty);
            }

            set
            {
                this.SetValue(IsValidProperty, value);
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Wird auf true gesetzt, wenn die Texte eine Eingabe von ausreichender Länge enthalten")]
        public bool IsInputComplete
        {
            get
            {
                return (bool)this.GetValue(IsInputCompleteProperty);
            }

            set
            {
                this.SetValue(IsInputCompleteProperty, value);
            }
        }

        /// <summary>
        /// Writes all five input values into the response's text-input info, creating that info
        /// first if it is absent. The response is passed by ref, so the changes land in the
        /// caller's variable.
        /// </summary>
        public void FillResponseData(ref SiSDialogInfo responseData)
        {
            if (responseData.m_textInputInfo == null)
            {
                responseData.m_textInputInfo = new SiSDialogTextInputInfo();
            }

            responseData.m_textInputInfo.eMsgAction = SiEMessageAction.eModified;
            responseData.m_textInputInfo.m_sXY = this.XY;
            responseData.m_textInputInfo.m_sZ = this.Z;
            responseData.m_textInputInfo.m_sFactor = this.Factor;
            responseData.m_textInputInfo.m_eTextType = this.TextType;
            responseData.m_textInputInfo.m_sBlankInfo = this.BlankInfo;
        }

        public void Update(VelleVan.Consts.SiSDialogInfo data)
        {
            SiSDialogTextInputInfo info = data.m_textInputInfo;
            if (info != null)
            {
                // TextType is set first because each text assignment below fires a changed
                // callback that validates by TextType. Reversing the order would validate against
                // the previous type.
                this.TextType = info.m_eTextType;

                // Null or ignore-marked values leave the current property unchanged, so a partial
                // update keeps earlier input.
                if (info.m_sXY != null && !SiSStringTemplates.IsIgnore(info.m_sXY))
                {
                    this.XY = info.m_sXY;
                }

                if (info.m_sZ != null && !SiSStringTemplates.IsIgnore(info.m_sZ))
                {
                    this.Z = info.m_sZ;
                }

                if (info.m_sFactor != null && !SiSStringTemplates.IsIgnore(info.m_sFactor))
                {
                    this.Factor = info.m_sFactor;
                }

                if (info.m_sBlankInfo != null && !SiSStringTemplates.IsIgnore(info.m_sBlankInfo))
                {
                    this.BlankInfo = info.m_sBlankInfo;
                }
            }
        }

        /// <summary>
        /// Returns false for any TextType other than Dimensions or Barcode.
        /// </summary>
        private bool Validate()
        {
            bool result = false;
            if (this.TextType == SiEDialogTextType.Dimensions)
            {
                result = this.ValidateDimensions(this.XY, this.Z);
            }
            else if (this.TextType == SiEDialogTextType.Barcode)
            {
                result = this.ValidateBarcode(this.Factor);
            }

            return result;
        }

        /// <summary>
        /// Accepts an eight-character string that starts with '*'. The characters at positions 1 to
        /// 6 are mapped to values, and their sum modulo 43 must equal the value of the last
        /// character; ZoomValuesValid is then checked. The mapping is: digits 0-9, letters A-Z
        /// 10-35, '-' 36, '.' 37, space 38, '$' 39, '/' 40, '+' 41, '%' 42. Any other character
        /// returns false at once.
        /// </summary>
        private bool ValidateBarcode(string barcode)
        {
            bool result = false;
            int sum = 0;
            // Sized to the input, so index 0 stays unused and the loop fills indices 1 to
            // Length-1.
            byte[] value = new byte[barcode.Length];

            if (barcode.Length == 8 && barcode[0] == '*')
            {
                for (int i = 1; i < barcode.Length; i++)
                {
                    int incValue = 0;
                    if (barcode[i] >= '0' && barcode[i] <= '9')
                    {
                        incValue = -48;
                    }
                    else if (barcode[i] >= 'A' && barcode[i] <= 'Z')
                    {
                        incValue = -55;
                    }
                    else if (barcode[i] == '-' || barcode[i] == '.')
                    {
                        incValue = -9;
                    }
                    else if (barcode[i] == ' ')
                    {
                        incValue = 6;
                    }
                    else if (barcode[i] == '$')
                    {
                        incValue = 3;
                    }
                    else if (barcode[i] == '/')
                    {
                        incValue = -7;
                    }
                    else if (barcode[i] == '+')
                    {
                        incValue = -2;
                    }
                    else if (barcode[i] == '%')
                    {
                        incValue = 5;
                    }
                    else
                    {
                        return false;
                    }

                    // Each offset brings the character code down to its value, for example 'A'
                    // (65) - 55 = 10 and '%' (37) + 5 = 42.
                    value[i] = (byte)(barcode[i] + incValue);
                    // The last character is the check value and is left out of the sum.
                    if (i < barcode.Length - 1)
                    {
                        sum = sum + value[i];
                    }
                }

                // Example: "*A12300G" sums A=10 and 1, 2, 3, 0, 0 to 16, and 16 % 43 = 16 equals G
                // (71 - 55), so the checksum passes.
                if (sum % 43 != value[barcode.Length - 1])
                {
                    result = false;
                }
                else
                {
                    result = this.ZoomValuesValid(barcode);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks character ranges on a string already known to be eight characters long. Positions
        /// 2 to 4 must be digits, and positions 5 and 6 must each be 0-7, A-F or 9, so '8' and G-Z
        /// fail there; positions 1 and 7 are not checked. Every rule is evaluated, and any failure
        /// leaves the result false. For "*A12300G", 1, 2 and 3 are digits and both zeros lie in
        /// 0-7, so it is valid.
        /// </summary>
        private bool ZoomValuesValid(string barcode)
        {
            bool result = true;

            if (barcode[2] < '0' || barcode[2] > '9' ||
                barcode[3] < '0' || barcode[3] > '9' ||
                barcode[4] < '0' || barcode[4] > '9')
            {
                result = false;
            }

            if (barcode[5] < '0' || barcode[5] > '7')
            {
                if (barcode[5] < 'A' || barcode[5] > 'F')
                {
                    if (barcode[5] != '9')
                    {
                        result = false;
                    }
                }
            }

            if (barcode[6] < '0' || barcode[6] > '7')
            {
                if (barcode[6] < 'A' || barcode[6] > 'F')
                {
                    if (barcode[6] != '9')
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Both texts must parse as numbers in the closed range 1.0 to 2.0, so "2" passes while
        /// "2.01" or a non-number fails. Parsing uses the current culture, so the accepted decimal
        /// separator follows it.
        /// </summary>
        private bool ValidateDimensions(string xy, string z)
        {
            bool result = false;
            double dimensionXY = 0;
            double dimensionZ = 0;
            if (double.TryParse(xy, out dimensionXY) &&
                dimensionXY >= 1.0 && dimensionXY <= 2.0 &&
                double.TryParse(z, out dimensionZ) &&
                dimensionZ >= 1.0 && dimensionZ <= 2.0)
            {
                result = true;
            }

            return result;
        }
    }
}
