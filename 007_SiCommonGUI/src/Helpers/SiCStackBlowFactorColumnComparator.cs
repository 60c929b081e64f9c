/*
 * Supplies sort strings for a blow factor column of SiCStackBlockInfoViewModel rows. For each row
 * the block list is run through the IsRonde converter: when it yields true the BlowFactorX value
 * is used, when false the BlowFactorBarcode value, and when it yields anything other than a bool
 * the entry stays null, which makes Compare treat the pair as equal.
 */
using SiCommonGUI.Controls.SelectionList.Stack.Converter;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Globalization;

namespace SiCommonGUI.Helpers
{
    public class SiCStackBlowFactorColumnComparator : SiCCustomColumnAlphanumComparator
    {
        public SiCStackBlowFactorColumnComparator()
        {
            // Turns on whole-string comparison in Compare, so the values are ordered as text, not
            // by numeric chunks; for example 10 sorts before 9 because the character 1 comes
            // before 9.
            UseOnlyStringCompare = true;
        }

        protected override string[] GetSourceStrings(object x, object y)
        {
            string[] retVal = new string[2];
            // Initialize all the members to avoid NullPointerExceptions
            if (x == null |
                y == null)
            {
                return retVal;
            }

            // Both have to be SiCStackBlockInfoViewModel
            SiCStackBlockInfoViewModel objX = x as SiCStackBlockInfoViewModel;
            SiCStackBlockInfoViewModel objY = y as SiCStackBlockInfoViewModel;

            if (objX == null |
                objY == null)
            {
                return retVal;
            }

            SiCStackBlockListToIsRondeConverterExtension converter = new SiCStackBlockListToIsRondeConverterExtension();

            object isRonde = converter.Convert(objX.BlockList, null, null, CultureInfo.CurrentCulture);
            if (isRonde.GetType() == typeof(bool))
            {
                if ((bool)isRonde)
                {
                    // Convert.ToString formats the value with the current culture.
                    retVal[0] = Convert.ToString(objX.BlowFactorX);
                }
                else
                {
                    retVal[0] = Convert.ToString(objX.BlowFactorBarcode);
                }
            }

            isRonde = converter.Convert(objY.BlockList, null, null, CultureInfo.CurrentCulture);
            if (isRonde.GetType() == typeof(bool))
            {
                if ((bool)isRonde)
                {
                    retVal[1] = Convert.ToString(objY.BlowFactorX);
                }
                else
                {
                    retVal[1] = Convert.ToString(objY.BlowFactorBarcode);
                }
            }

            return retVal;
        }
    }
}
