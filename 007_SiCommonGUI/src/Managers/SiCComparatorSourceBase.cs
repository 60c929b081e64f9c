/*
 * Base for comparers that sort rows by the value of a named property rather than by the rows
 * themselves. Derived comparers override Compare, call GetSourceObjects to turn the two rows into
 * the two values to compare, and then compare those values. The base Compare reports every pair as
 * equal. Values are read through reflection using the inherited PropertyName, and
 * CheckNullGetProperty does each lookup.
 */
using System;
using FenraNo;
using FenraNo.Data;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Managers
{
    public abstract class SiCComparatorSourceBase : SiCComparatorBase
    {
        public override int Compare(object x, object y)
        {
            return 0;
        }

        /// <summary>
        /// When PropertyName is empty, or when a lookup throws, the original pair is returned
        /// unchanged and derived comparers compare the rows themselves. A side whose source is null
        /// or has no such property yields null in its slot.
        /// </summary>
        protected override object[] GetSourceObjects(object x, object y)
        {
            object xObject = null;
            object yObject = null;

            if (string.IsNullOrEmpty(PropertyName))
            {
                return new object[] { x, y };
            }

            try
            {
                if (x is SiCGroup<string, SiCPatientViewModel> xSiCGroup)
                {
                    CheckNullGetProperty(xSiCGroup, ref xObject);
                }
                else if (x is SiCPatientViewModel xPatient)
                {
                    CheckNullGetProperty(xPatient, ref xObject);
                }
                else if(PropertyName == "DateOfBirth" && x is SiCActionItemViewModel xItem)
                {
                    // For DateOfBirth on an action item, the value is read from its PatientInfo
                    // object rather than from the item itself.
                    CheckNullGetProperty(xItem.PatientInfo, ref xObject);
                }
                else
                {
                    // Any other row is cast to an action item; if the cast fails, the source is
                    // null and xObject stays null.
                    CheckNullGetProperty(x as SiCActionItemViewModel, ref xObject);
                }

                if (y is SiCGroup<string, SiCPatientViewModel> ySiCGroup)
                {
                    CheckNullGetProperty(ySiCGroup, ref yObject);
                }
                else if (y is SiCPatientViewModel xPatient)
                {
                    CheckNullGetProperty(xPatient, ref yObject);
                }
                else if (PropertyName == "DateOfBirth" && y is SiCActionItemViewModel yItem)
                {
                    CheckNullGetProperty(yItem.PatientInfo, ref yObject);
                }
                else
                {
                    CheckNullGetProperty(y as SiCActionItemViewModel, ref yObject);
                }

                return new object[] { xObject, yObject };
            }
            catch (Exception)
            {
                // Any exception from reflection or a property getter is swallowed, and the raw
                // pair is returned instead.
                return new object[] { x, y };
            }
        }

        /// <summary>
        /// Checks if the propertySource Object is null. Otherwise it tries to extract the matching property via reflection
        /// </summary>
        /// <param name="propertySource"></param>
        /// <param name="propertyDestination"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void CheckNullGetProperty(object propertySource, ref object propertyDestination)
        {
            // Leaves propertyDestination untouched when the source is null or has no public
            // property of that name, so the caller's initial null remains.
            if (propertySource != null)
            {
                var pi = propertySource.GetType().GetProperty(PropertyName);
                if (pi != null)
                {
                    propertyDestination = pi.GetValue(propertySource, null);
                }
            }
        }
    }
}
