/*
 * Holds the editable values of a text-input dialog and checks them as they change: either two
 * dimension numbers (XY and Z) or an eight-character barcode (Factor), chosen by TextType. Update
 * copies an incoming SiSDialogInfo into the dependency properties. Each value change runs a
 * callback that sets IsInputComplete and, once the input is complete, recomputes IsValid through
 * Validate. FillResponseData writes the current values back into a response message and turns
 * decimal commas into dots. The static helpers offer the barcode check, a range check and decoding
 * of a barcode into three blow factors without needing a dialog.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.ViewModel;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Dialog for displaying and editing dimension values
    /// </summary>
    public class SiCDialogTextInputViewModel : DependencyObject, SiIMessageDataContainer<SiSDialogInfo>
    {
        #region Dependency properties

        /// <summary>
        /// short dimension value (which can be edited)
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("XY-Wert")]

        public string XY
        {
            get => (string)GetValue(XYProperty);
            set => SetValue(XYProperty, value);
        }

        /// <summary>
        /// The default is string.Empty, so the string methods used by the validation code and by
        /// FillResponseData have a value to work on before any Update.
        /// </summary>
        public static readonly DependencyProperty XYProperty =
            DependencyProperty.Register("XY", typeof(string), typeof(SiCDialogTextInputViewModel),
                new FrameworkPropertyMetadata(string.Empty, OnXYChanged));

        /// <summary>
        /// Runs after every change of XY. Completeness here needs both XY and Z to be non-empty,
        /// whatever TextType currently is.
        /// </summary>
        private static void OnXYChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = sender as SiCDialogTextInputViewModel;
            if (viewModel != null)
            {
                viewModel.IsInputComplete = !string.IsNullOrEmpty(viewModel.XY) && !string.IsNullOrEmpty(viewModel.Z);
                // While the input is incomplete, IsValid is not touched and keeps whatever value
                // it had last.
                if (viewModel.IsInputComplete)
                {
                    viewModel.IsValid = viewModel.Validate();
                }
            }
        }

        /// <summary>
        /// long dimension value (which can be edited)
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Z-Wert")]

        public string Z
        {
            get => (string)GetValue(ZProperty);
            set => SetValue(ZProperty, value);
        }

        public static readonly DependencyProperty ZProperty =
            DependencyProperty.Register("Z", typeof(string), typeof(SiCDialogTextInputViewModel),
                new FrameworkPropertyMetadata(string.Empty, OnZChanged));

        /// <summary>
        /// Same rule as OnXYChanged, so a change in either field re-evaluates the pair together.
        /// </summary>
        private static void OnZChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = sender as SiCDialogTextInputViewModel;
            if (viewModel != null)
            {
                viewModel.IsInputComplete = !string.IsNullOrEmpty(viewModel.XY) && !string.IsNullOrEmpty(viewModel.Z);
                if (viewModel.IsInputComplete)
                {
                    viewModel.IsValid = viewModel.Validate();
                }
            }
        }

        /// <summary>
        /// Blow factor value (which can be edited)
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Faktor-Wert")]
        public string Factor
        {
            get => (string) GetValue(FactorProperty);
            set => SetValue(FactorProperty, value);
        }

        public static readonly DependencyProperty FactorProperty =
            DependencyProperty.Register("Factor", typeof(string), typeof(SiCDialogTextInputViewModel),
                new FrameworkPropertyMetadata(string.Empty, OnFactorChanged));

        private static void OnFactorChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = sender as SiCDialogTextInputViewModel;
            if (viewModel != null)
            {
                // For the barcode, complete means exactly eight characters, the length
                // ValidateBarcode demands; seven typed characters leave IsInputComplete false and
                // skip validation.
                viewModel.IsInputComplete = !string.IsNullOrEmpty(viewModel.Factor) && viewModel.Factor.Length == 8;
                if (viewModel.IsInputComplete)
                {
                    viewModel.IsValid = viewModel.Validate();
                }
            }
        }

        /// <summary>
        /// Denotes the type of the input dialog
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Auswahl des Eingabe-Dialogs")]

        public SiEDialogTextType TextType
        {
            get => (SiEDialogTextType)GetValue(TextTypeProperty);
            set => SetValue(TextTypeProperty, value);
        }

        /// <summary>
        /// The default is BlowFactor, so a new instance validates Factor until Update sets another
        /// type.
        /// </summary>
        public static readonly DependencyProperty TextTypeProperty =
            DependencyProperty.Register("TextType", typeof(SiEDialogTextType), typeof(SiCDialogTextInputViewModel),
                new FrameworkPropertyMetadata(SiEDialogTextType.BlowFactor));

        /// <summary>
        /// Flags whether the given input is valid
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Zeigt an ob die derzeitige Eingabe gültig ist")]

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        /// <summary>
        /// Starts as true and is only rewritten once an input becomes complete, so an empty dialog
        /// reports valid.
        /// </summary>
        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register("IsValid", typeof(bool), typeof(SiCDialogTextInputViewModel),
                new FrameworkPropertyMetadata(true));


        /// <summary>
        /// Denotes that the input is of appropriate length
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Wird auf true gesetzt, wenn die Texte eine Eingabe von ausreichender Länge enthalten")]

        public bool IsInputComplete
        {
            get => (bool)GetValue(IsInputCompleteProperty);
            set => SetValue(IsInputCompleteProperty, value);
        }

        /// <summary>
        /// Starts false and is set only by the three change callbacks above.
        /// </summary>
        public static readonly DependencyProperty IsInputCompleteProperty =
            DependencyProperty.Register("IsInputComplete", typeof(bool), typeof(SiCDialogTextInputViewModel),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Denotes the dialog descriptor text inside the blank information dialog.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Optionaler Infotext zu Material und Blank")]

        public string BlankInfo
        {
            get => (string) GetValue(BlankInfoProperty);
            set => SetValue(BlankInfoProperty, value);
        }

        public static readonly DependencyProperty BlankInfoProperty =
            DependencyProperty.Register("BlankInfo", typeof(string), typeof(SiCDialogTextInputViewModel),
                new FrameworkPropertyMetadata(string.Empty));

        #endregion

        #region Constructors

        /// <summary>
        /// Standard constructor
        /// </summary>
        public SiCDialogTextInputViewModel()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates the response data fields for the WFA feedback
        /// </summary>
        /// <param name="responseData">The message that receives the input dialog's results</param>
        public void FillResponseData(ref SiSDialogInfo responseData)
        {
            // Creates the text-input part on demand, so a response built without one still
            // receives the values.
            if (responseData.m_textInputInfo == null)
            {
                responseData.m_textInputInfo = new SiSDialogTextInputInfo();
            }
            responseData.m_textInputInfo.eMsgAction = SiEMessageAction.Update;
            // De-escaping of the comma in the user input string
            responseData.m_textInputInfo.m_sXY = XY.Replace(',', '.').TrimEnd('.');
            // Z gets the same treatment as XY: '1,5' becomes '1.5', and '2,' becomes '2.' and then
            // '2'. TrimEnd removes every trailing dot, so '2..' also ends as '2'.
            responseData.m_textInputInfo.m_sZ = Z.Replace(',', '.').TrimEnd('.');
            // Factor and BlankInfo are passed through unchanged.
            responseData.m_textInputInfo.m_sFactor = Factor;
            responseData.m_textInputInfo.m_eTextType = TextType;
            responseData.m_textInputInfo.m_sBlankInfo = BlankInfo;
        }

        /// <summary>
        /// Copies the incoming text-input part into the properties; if the part is missing, nothing
        /// changes. A null field, or one that SiSStringTemplates.IsIgnore flags, keeps its current
        /// value, so a message can change a single field.
        /// </summary>
        public void Update(SiSDialogInfo data)
        {
            SiSDialogTextInputInfo info = data.m_textInputInfo;
            if (info != null)
            {
                // TextType is set first so that the change callbacks fired by the assignments
                // below validate against the new type. Assigning a value equal to the current one
                // raises no change callback, so IsValid is then not recomputed.
                TextType = info.m_eTextType;

                if (null != info.m_sXY && !SiSStringTemplates.IsIgnore(info.m_sXY))
                {
                    XY = info.m_sXY;
                }

                if (null != info.m_sZ && !SiSStringTemplates.IsIgnore(info.m_sZ))
                {
                    Z = info.m_sZ;
                }

                if (null != info.m_sFactor && !SiSStringTemplates.IsIgnore(info.m_sFactor))
                {
                    Factor = info.m_sFactor;
                }

                if (null != info.m_sBlankInfo && !SiSStringTemplates.IsIgnore(info.m_sBlankInfo))
                {
                    BlankInfo = info.m_sBlankInfo;
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Validate the user input parameters
        /// </summary>
        private bool Validate()
        {
            // Any TextType other than Dimension or BlowFactor yields false.
            var isValid = false;
            if (TextType == SiEDialogTextType.Dimension)
            {
                isValid = ValidateDimensions(XY, Z);
            }
            else if (TextType == SiEDialogTextType.BlowFactor)
            {
                isValid = ValidateBarcode(Factor);
            }

            return isValid;
        }

        /// <summary>
        /// Validates the barcode by checking the number sequence and extracting blow factor values
        /// </summary>
        /// <param name="barcode">given barcode string</param>
        /// <returns>flag whether it is valid</returns>
        private bool ValidateBarcode(string barcode)
        {
            var valid = false;
            var checkSum = 0;
            // values is sized to the whole barcode, but index 0 (the '*') is never filled. Indices
            // 1 to length-1 receive the mapped character values.
            var values = new byte[barcode.Length];

            // All Identcodes must start with a '*' and are 8 characters long
            if (barcode.Length == 8 && barcode[0] == '*')
            {
                // Every character after the leading '*' must be one of the mapped characters; any
                // other character returns false at once.
                for (int i = 1; i < barcode.Length; i++)
                {
                    // Maps each code43 character to its value (see table 5-1 on page 5-3 of the scan moduel's manual)
                    int offset;
                    if (barcode[i] >= '0' && barcode[i] <= '9')
                    {
                        offset = -0x30; // '0' = 0 value
                    }
                    else if (barcode[i] >= 'A' && barcode[i] <= 'Z')
                    {
                        offset = -0x37; // 'A' = 10 value 
                    }
                    else if (barcode[i] == '-' || barcode[i] == '.')
                    {
                        offset = -0x9; // '-' = 36, '.' = 37
                    }
                    else if (barcode[i] == ' ')
                    {
                        offset = 0x6; // ' ' = 38
                    }
                    else if (barcode[i] == '$')
                    {
                        offset = 0x3; // '$' = 39
                    }
                    else if (barcode[i] == '/')
                    {
                        offset = -0x7; // '/' = 40
                    }
                    else if (barcode[i] == '+')
                    {
                        offset = -0x2; // '+' = 41
                    }
                    else if (barcode[i] == '%')
                    {
                        offset = 0x5; // '%' = 42
                    }
                    else
                    {
                        return false;
                    }

                    // Adding the offset turns the character code into its table value, e.g. 'B'
                    // (66) - 0x37 = 11.
                    values[i] = (byte)(barcode[i] + offset);

                    // Last byte is the check digit which is not counted to calculate the checksum of 43
                    if (i < barcode.Length - 1)
                    {
                        checkSum += values[i];
                    }
                }

                // Worked example: '*1000001' sums positions 1 to 6 to 1, and 1 % 43 = 1 equals the
                // value of '1' at position 7. The check passes and the zoom characters are checked
                // next.
                if (checkSum % 43 != values[barcode.Length - 1])
                {
                    valid = false;
                }
                else
                {
                    // A correct checksum is not enough: positions 2 to 6 must also hold characters
                    // that the blow-factor decoding accepts.
                    valid = ZoomValuesValid(barcode);
                }
            }

            return valid;
        }

        /// <summary>
        /// Checks the blow factor characters of the barcode
        /// </summary>
        /// <param name="barcode">given barcode string</param>
        private bool ZoomValuesValid(string barcode)
        {
            // Positions 2 to 4 must be decimal digits. Positions 5 and 6 each accept '0' to '7',
            // 'A' to 'F' or '9', so '8' or 'G' there fails. These are the same sets
            // getBlowFactorXYZValues decodes. All checks run and any failure makes the result
            // false. The method needs at least seven characters, and ValidateBarcode only calls it
            // for length 8.
            bool zoomValuesValid = true;

            // Check barcodes for blowFactors
            if (barcode[2] < '0' || barcode[2] > '9' ||
                barcode[3] < '0' || barcode[3] > '9' ||
                barcode[4] < '0' || barcode[4] > '9')
            {
                zoomValuesValid = false;
            }
            if (barcode[5] < '0' || barcode[5] > '7')
            {
                if (barcode[5] < 'A' || barcode[5] > 'F')
                {
                    if (barcode[5] != '9')
                    {
                        zoomValuesValid = false;
                    }
                }
            }
            if (barcode[6] < '0' || barcode[6] > '7')
            {
                if (barcode[6] < 'A' || barcode[6] > 'F')
                {
                    if (barcode[6] != '9')
                    {
                        zoomValuesValid = false;
                    }
                }
            }

            return zoomValuesValid;
        }

        /// <summary>
        /// Dimension validation by parsing to double
        /// </summary>
        /// <param name="xy">relevant dimension value</param>
        /// <param name="z">non-relevant dimension value</param>
        /// <returns>flag whether the given input parameters are valid</returns>
        private bool ValidateDimensions(string xy, string z)
        {
            // Both values must parse and lie in the closed range 1 to 2. Commas become dots and
            // parsing uses the invariant culture, so '1,25' and '1.25' both give 1.25 whatever the
            // UI culture; '2,5' or 'abc' give false. NumberStyles.Float also accepts surrounding
            // whitespace, a sign and an exponent, but no thousands separators.
            var isValid = false;

            double vXY;
            double vZ;

            var unifiedXY = xy.Replace(',', '.');
            var unifiedZ = z.Replace(',', '.');

            if (double.TryParse(unifiedXY, NumberStyles.Float, CultureInfo.InvariantCulture, out vXY) && (vXY >= 1 && vXY <= 2))
            {
                // Z is only parsed once XY has passed.
                if (double.TryParse(unifiedZ, NumberStyles.Float, CultureInfo.InvariantCulture, out vZ) && (vZ >= 1 && vZ <= 2))
                {
                    isValid = true;
                }
            }

            return isValid;
        }
        #endregion

        /// <summary>
        /// Validates the barcode by checking the number sequence and extracting blow factor values
        /// </summary>
        /// <param name="barcode">given barcode string</param>
        /// <returns>flag whether it is valid</returns>
        public static bool ValidateBlowFactorBarcode(string barcode)
        {
            // ValidateBarcode reads no instance state, so a throwaway instance is enough to reach
            // it from static code.
            var viewModel = new SiCDialogTextInputViewModel();
            return viewModel.ValidateBarcode(barcode);
        }

        /// <summary>
        /// Validates the given blow factor XYZ values
        /// </summary>
        public static bool ValidateBlowFactorXYZ(float xy, float z)
        {
            // Same inclusive range of 1 to 2 as ValidateDimensions, for values that are already
            // numbers; (1.0, 2.0) is true and (0.99, 1.5) is false.
            return (xy >= 1 && xy <= 2) && (z >= 1 && z <= 2);
        }

        /// <summary>
        /// get blow factor values from barcode string
        /// </summary>
        public static bool getBlowFactorXYZValues(string blowFactorBarcode, ref float blowFactorX, ref float blowFactorY, ref float blowFactorZ)
        {
            // Decodes positions 1 to 6 of the barcode into three factors. The string must have at
            // least seven characters, and neither the '*' nor the checksum is checked here.
            // Returns false with the outputs untouched when positions 2 to 4 are not digits.
            // Returns false with the outputs already partly written when position 5 or 6 is
            // outside its set.
            char[] c = blowFactorBarcode.ToCharArray();

            if (c[2] < '0' || c[2] > '9' ||
                c[3] < '0' || c[3] > '9' ||
                c[4] < '0' || c[4] > '9')
            {
                return false;
            }

            // The base factor comes from positions 2 to 4: for '*1234567' it is 1 + 0.2 + 0.03 +
            // 0.004 = 1.234. It is shared by all three factors, and Y keeps it unchanged.
            blowFactorX = blowFactorY = blowFactorZ = 1.0f;
            blowFactorX += (c[2] - '0') / 10.0f;
            blowFactorX += (c[3] - '0') / 100.0f;
            blowFactorX += (c[4] - '0') / 1000.0f;
            blowFactorY = blowFactorZ = blowFactorX;

            // set X-Factor
            if (c[5] >= '0' && c[5] <= '7')
            {
                // '0' to '7' add 0 to 7 thousandths; in the example, '5' makes X 1.239.
                int val = c[5] - 0x30;
                blowFactorX += val / 1000.0f;
            }
            else if (c[5] >= 'A' && c[5] <= 'F')
            {
                // Subtracting 'G' maps 'A' to 'F' onto -6 to -1, so these letters lower X by 0.006
                // down to 0.001.
                int val = c[5];
                val -= 'G';
                blowFactorX += val / 1000.0f;
            }
            else if (c[5] == '9')
            {
                // '9' gives -7 thousandths, completing a range from -7 to +7.
                blowFactorX -= 0.007f;
            }
            else
            {
                return false;
            }

            // Z-Faktor
            char cZ = c[1];
            // zFaktor comes from position 1: '1' to '4' give 10 to 40, 'C' to 'F' give -40 to -10,
            // and '5' to '9' give 5 to 9. Any other character, including '0', gives 0.
            int zFaktor = 0;
            if (cZ > '0' && cZ <= '4')
            {
                zFaktor = (cZ - '0') * 10;
            }
            else if (cZ >= 'C' && cZ <= 'F')
            {
                zFaktor = (cZ - 'G') * 10;
            }
            else if (cZ >= '5' && cZ <= '9')
            {
                zFaktor = (cZ - '0');
            }

            // set Z-Factor
            if (c[6] >= '0' && c[6] <= '7')
            {
                int val = c[6] - 0x30;
                // Continuing the example: position 1 '1' gives zFaktor 10 and position 6 '6' adds
                // 6, so Z = 1.234 + 0.016 = 1.250, approximately, as a float.
                blowFactorZ += ((zFaktor + val) / 1000.0f);
            }
            else if (c[6] >= 'A' && c[6] <= 'F')
            {
                int val = c[6];
                val -= 'G';
                // Same letter mapping as for X, added on top of zFaktor.
                blowFactorZ += ((zFaktor + val) / 1000.0f);
            }
            else if (c[6] == '9')
            {
                int val = -7;
                blowFactorZ += ((zFaktor + val) / 1000.0f);
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
